/*
 * Rebuilds the league prize list on every enable from the current league's prize container, making
 * one EventItem per rank band with its rewards as sub-items. It then sends a "Prizes" league
 * event. Nothing happens when no league data exists.
 */
using I2.Loc;
using ZalreLia.Utilities;
using RG_Async;
using System.Collections.Generic;
using System.Extension;
using System.Linq;
using UnityEngine;

public class PVPLeaguePrizeScreen : MonoBehaviour
{
	public List<EventItem> prizes;

	void OnEnable()
	{
		if (AsyncController.Instance.Currentleaguedata != null)
		{
			prizes = new List<EventItem>();
			if (AsyncController.Instance.Currentleaguedata.prizeContainer.isNotNull())
			{
				foreach (PVPLeaguePrizeReward rewardObj in AsyncController.Instance.Currentleaguedata.prizeContainer)
				{
					var itemObj = new EventItem();
					// A reward name containing "+" is shown as it is. Otherwise the header is the
					// localized rank word plus the range: start 4 and end 10 gives "4 - 10", and
					// equal ends give a single rank.
					itemObj.headerTitle = rewardObj.rewardName.Contains("+") ? rewardObj.rewardName : 
						ScriptLocalization.Get("Key_Rank") + " " + (rewardObj.endRank != rewardObj.startRank ? rewardObj.startRank + " - " + rewardObj.endRank : rewardObj.startRank.ToString());
					if (rewardObj.RewardArray.Any())
					{
						itemObj.tailerTitle = rewardObj.RewardArray.Count == 1 ? PVPLeagueScreen.GetTitle(rewardObj.RewardArray[0]) :
							rewardObj.rewardName;
						itemObj.headerSubTitle = rewardObj.RewardArray.Count == 1 ?
							PVPLeagueScreen.GetSubTitle(rewardObj.RewardArray[0]) : string.Empty;
					}

					var list = new List<EventSubItem>();
					foreach (var item in rewardObj.RewardArray)
					{
						var _new = new EventSubItem(item);
						if (rewardObj.RewardArray.Count == 1)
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
			AsyncController.Instance.Currentleaguedata.SendLeagueRGA("Prizes");
		}
	}
}
