/*
 * Builds the league milestone track once in Awake from the current league data. It reads the
 * user's milestone VP and the maximum VP, then makes a separator colour and an EventItem listing
 * the rewards for each milestone. OnEnable sends a "Milestones" league event on every enable.
 * Nothing is built or sent when no league data exists.
 */
using I2.Loc;
using ZalreLia.Utilities;
using RG_Async;
using System.Collections.Generic;
using System.Extension;
using System.Linq;
using UnityEngine;

public class PVPLeagueMilestoneScreen : MonoBehaviour
{
	[SerializeField]
	private List<SeperatorItem> seperators = new List<SeperatorItem>();
	[System.Serializable]
	class SeperatorItem
	{
		[SerializeField]
		Color barColor = Color.white;
		public SeperatorItem(Color barColor)
		{
			this.barColor = barColor;
		}
	}

	public Color incompleteColor = Color.white;
	public Color completedColor = Color.white;
	public List<EventItem> prizes;
	public int userVP;
	public int maxVP;

	/// <summary>
	/// Shows the localized label followed by userVP/maxVP in white, e.g. 250/500.
	/// </summary>
	string progressStatus { get { return ScriptLocalization.Get("Key_LeagueVP") + " " + SingletonManager<ColorManager>.Get.SetColor(Color.white, userVP + "/" + maxVP); } }

	void Awake()
	{
		if (AsyncController.Instance.Currentleaguedata != null)
		{
			prizes = new List<EventItem>();
			userVP = AsyncController.Instance.Currentleaguedata.GetMileStoneRewardVP();
			maxVP = AsyncController.Instance.Currentleaguedata.GetMaxMileStoneVP();
			if (AsyncController.Instance.Currentleaguedata.milestoneContainer.isNotNull())
			{
				seperators = new List<SeperatorItem>();
				foreach (PVPLeagueMilestoneReward milestoneObj in AsyncController.Instance.Currentleaguedata.milestoneContainer)
				{
					// A milestone counts as completed at or above its VP. With 250 VP, a 200
					// milestone gets completedColor and a 300 one gets incompleteColor.
					seperators.Add(new SeperatorItem(userVP >= milestoneObj.MileStoneVP ? completedColor : incompleteColor));
					var itemObj = new EventItem();
					itemObj.headerTitle = ScriptLocalization.Get("Key_LeagueVP") + " " + SingletonManager<ColorManager>.Get.SetColor(Color.white, milestoneObj.MileStoneVP.ToString());
					itemObj.targetVP = milestoneObj.MileStoneVP;
					itemObj.showStatus = true;
					// A single reward supplies the title and subtitle and has its amount blanked.
					// Several rewards use the milestone's rewardName and an empty subtitle.
					if (milestoneObj.RewardArray.Any())
					{
						itemObj.tailerTitle = milestoneObj.RewardArray.Count == 1 ? PVPLeagueScreen.GetTitle(milestoneObj.RewardArray[0]) : milestoneObj.rewardName;
						itemObj.headerSubTitle = milestoneObj.RewardArray.Count == 1 ? PVPLeagueScreen.GetSubTitle(milestoneObj.RewardArray[0]) : string.Empty;
					}
					var list = new List<EventSubItem>();
					foreach (var item in milestoneObj.RewardArray)
					{
						var _new = new EventSubItem(item);
						if (milestoneObj.RewardArray.Count == 1)
						{
							_new.amount = string.Empty;
						}
						list.Add(_new);
					}
					itemObj.subItems = list;
					prizes.Add(itemObj);
				}
			}
			else
			{
				Debug.Log("Prize : Null");
			}

		}
	}
	void OnEnable()
	{
		if (AsyncController.Instance.Currentleaguedata != null)
			AsyncController.Instance.Currentleaguedata.SendLeagueRGA("Milestones");
	}
}
