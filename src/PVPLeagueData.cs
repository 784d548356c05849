/*
 * Turns one server league record into the prize, milestone, rule and popup data the PVP league
 * screens read, and answers reward lookups by rank or VP. Both constructors go through
 * ProcessLeagueData, which first sets currentSelectedleague and then calls SetCustomDataconfig,
 * because that method reads the custom config from that field. Milestone progress is kept in
 * PlayerPrefs between sessions. PVPLeagueDisplayGroup shows the event type and a countdown from
 * AsyncController's current league data. The remaining serializable classes give the JSON shapes
 * that the reward content is deserialized into.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using RG_Async;
using DG.Tweening;
using UnityEngine.UI;
using Utils;
using System;
using I2.Loc;
using static TypeInfoScript;
using System.Extension;
public class PVPLeagueData
{

	/// <summary>
	/// Number of days GetRewardExpiryTimeInDays returns when the first custom config has no
	/// "RewardExpiryTimeInDays" entry.
	/// </summary>
	const int RewardExpiryTimeInDaysconst=30;
	public List<PVPLeaguePrizeReward> prizeContainer;
	public List<PVPLeagueMilestoneReward> milestoneContainer;
	public List<PVPLeagueRule> rulesContianer;
	public PVPLeaguePopUpData eventStartPopUpdata;
	public RG_League currentSelectedleague;
	public PVPLeagueCustomConfig customConfigdata;
	/// <summary>
	/// Only the list constructor sets this to true, and only when some league was selected; the
	/// single-league constructor sets it to false.
	/// </summary>
	public bool isNeweleague;
	private UIManager _uiManager;
	public PVPLeagueData(RG_League currentLeague)
	{

		this.ProcessLeagueData (currentLeague);
		isNeweleague =false;
	}

	/// <summary>
	/// Scans the leagues in order and skips any whose first reward config lacks "content". A global
	/// event is processed and ends the scan. Otherwise LIFE_TIME_VP and GLOBAL_EVENT_VP leagues are
	/// processed without stopping, so each later match replaces currentSelectedleague. Example: [A
	/// LIFE_TIME_VP, B global, C LIFE_TIME_VP] processes A, then B, and never reaches C.
	/// </summary>
	public PVPLeagueData(List<RG_League> notfilteredleaguesList)
	{
		foreach (RG_League le in notfilteredleaguesList)
		{
			if(IsValidLeague(le))
			{
				if(IsGlobalEvent(le))
				{
					this.ProcessLeagueData (le);
					break; //only one global event allow
				}
				string type = GetEligiblityType (le);
				if (type != null) {
					switch (type) {
					case "LIFE_TIME_VP":
						this.ProcessLeagueData (le);
						break;
					case "GLOBAL_EVENT_VP":
						this.ProcessLeagueData (le);
						break;
					// These types are matched but never selected, and any other type string also
					// falls through with nothing done.
					case "VEHICLE":
						break;
					case "WEAPON":
						break;
					case "CURRENCY":
						break;

					}
				}
			}
		}
		// currentSelectedleague is assigned only by ProcessLeagueData, so a non-null value means
		// at least one league qualified.
		if (currentSelectedleague != null) {
			isNeweleague = true ;
		}

	}

	/// <summary>
	/// The "content" value is itself JSON text. Its POPUP, PRIZES, MILESTONEREWARDS and RULES
	/// sections are each deserialized again from their ToString text, and the last three hold their
	/// list under "Array". A section that is absent leaves its field unchanged.
	/// </summary>
	void  ProcessLeagueData(RG_League currentLeague)
	{
		this.currentSelectedleague=currentLeague;
		string val=null  ;
		if(currentSelectedleague.rewardConfigs!=null&&currentSelectedleague.rewardConfigs.Count>0)
		{

			if(currentSelectedleague.rewardConfigs[0].data.ContainsKey("content"))
			{
				Dictionary<string,object> dummypair=null;
				Dictionary<string,object> prizepair=null;
				string contents = currentSelectedleague.rewardConfigs [0].data ["content"].ToString ();
				dummypair=JsonConvert.DeserializeObject<Dictionary<string, object>>(contents);
				if (dummypair.ContainsKey ("POPUP")) {
					this.eventStartPopUpdata = JsonConvert.DeserializeObject<PVPLeaguePopUpData> (dummypair ["POPUP"].ToString ());
					Debug.LogError("eventStartPopUpdata:"+eventStartPopUpdata.Text);
					// Only URL-type popup icons start a texture fetch through
					// RG_AsyncMultiplayer.Instance; other item types are left as they are.
					foreach(PVPRewardItem item in eventStartPopUpdata.iconString)
					{
						if(item.ItemType==PVPRewardType.URL)
						{
							Debug.LogError("eventStartPopUpdata.URL:"+item.ItemKey);
							item.FetchURLTexture (RG_AsyncMultiplayer.Instance);
						}
					}
				}
				if (dummypair.ContainsKey ("PRIZES")) {
					

					prizepair=JsonConvert.DeserializeObject<Dictionary<string, object>>(dummypair ["PRIZES"].ToString());
					if(prizepair.ContainsKey("Array"))
					{
						prizeContainer = JsonConvert.DeserializeObject<List<PVPLeaguePrizeReward>>(prizepair["Array"].ToString());


					}
				}
				if (dummypair.ContainsKey ("MILESTONEREWARDS")) {


					prizepair=JsonConvert.DeserializeObject<Dictionary<string, object>>(dummypair ["MILESTONEREWARDS"].ToString());
					if(prizepair.ContainsKey("Array"))
					{
						milestoneContainer = JsonConvert.DeserializeObject<List<PVPLeagueMilestoneReward>>(prizepair["Array"].ToString());
					}
				}
				if(dummypair.ContainsKey("RULES"))
				{

					prizepair=JsonConvert.DeserializeObject<Dictionary<string, object>>(dummypair ["RULES"].ToString());
					if(prizepair.ContainsKey("Array"))
					{
						rulesContianer = JsonConvert.DeserializeObject<List<PVPLeagueRule>>(prizepair["Array"].ToString());
					}
					// Rule icons get the same treatment: each URL item starts its texture fetch
					// here.
					foreach(PVPLeagueRule rule in rulesContianer)
					{
						foreach(PVPRewardItem item in rule.iconString)
						{	
						
							if(item.ItemType==PVPRewardType.URL)
							{
								item.FetchURLTexture (RG_AsyncMultiplayer.Instance);
							}
						}
					}

				}

			}
			// Runs whenever any reward config exists, even one without "content". If rewardConfigs
			// is empty, customConfigdata stays unset.
			SetCustomDataconfig ();
		}
	}

	/// <summary>
	/// Builds a fresh config from the first custom config, and any missing or empty key keeps its
	/// default. Enum names go through case-sensitive Enum.Parse and numbers through int.Parse, both
	/// of which throw on text that does not match.
	/// </summary>
	void SetCustomDataconfig()
	{
		if (currentSelectedleague != null) {
			customConfigdata = new PVPLeagueCustomConfig ();
			string val = GetCurrentSelectedLeagueCustomData ("EventType");
			if (!string.IsNullOrEmpty (val)) {
				customConfigdata.EventType = (EVENT_TYPE)Enum.Parse (typeof(EVENT_TYPE), val);
			}
			val = GetCurrentSelectedLeagueCustomData ("EligiblityType");
			if (!string.IsNullOrEmpty (val)) {
				customConfigdata.EligiblityType = (LEAGUE_ELIGIBLITY_TYPE)Enum.Parse (typeof(LEAGUE_ELIGIBLITY_TYPE), val);
			}

			val = GetCurrentSelectedLeagueCustomData ("LeagueType");
			if (!string.IsNullOrEmpty (val)) {
				customConfigdata.LeagueType =(LEAGUE_TYPE) Enum.Parse (typeof(LEAGUE_TYPE), val);
			}

			val = GetCurrentSelectedLeagueCustomData ("EligibilityKey");
			if (!string.IsNullOrEmpty (val)) {
				customConfigdata.EligibilityKey =val;
			}
			val = GetCurrentSelectedLeagueCustomData ("EligiblityCurrencyType");
			if (!string.IsNullOrEmpty (val)) {
				customConfigdata.EligiblityCurrencyType =int.Parse(val);
			}

			val = GetCurrentSelectedLeagueCustomData ("EligibilityAmount");
			if (!string.IsNullOrEmpty (val)) {
				customConfigdata.EligibilityAmount =  int.Parse(val);
			}
			val = GetCurrentSelectedLeagueCustomData ("RewardExpiryTimeInDays");
			if (!string.IsNullOrEmpty (val)) {
				customConfigdata.RewardExpiryTimeInDays =  int.Parse(val);
			}
		}

	}
	public string GetEventName()
	{
		return currentSelectedleague.name;
	}
	/// <summary>
	/// Looks only at the first custom config and returns the value's ToString text, or null when
	/// the league, the list or the key is missing.
	/// </summary>
	public string GetCurrentSelectedLeagueCustomData(string key)
	{
	
		if(currentSelectedleague!=null&&currentSelectedleague.customConfigs!=null&&currentSelectedleague.customConfigs.Count>0)
		{

			if(currentSelectedleague.customConfigs[0].data.ContainsKey(key))
				return currentSelectedleague.customConfigs[0].data[key].ToString();
			else
				return null;
		}
		return null;
	}
	/// <summary>
	/// These PlayerPrefs keys do not include any league id, so every league reads and writes the
	/// same stored values.
	/// </summary>
	public void SetLastGivenMileStoneRewardVPindex(int index)
	{

		PlayerPrefs.SetInt("GIVENMILESTONEREWARDVPindex",index);
		PlayerPrefs.Save();
	}

	public void SetMileStoneRewardVP(int vp)
	{

		PlayerPrefs.SetInt("GIVENMILESTONEREWARDVP",vp);
		PlayerPrefs.Save();
	}
	public int GetMileStoneRewardVP()
	{
		// With no default given, PlayerPrefs.GetInt returns 0 when the key is unset.
		return PlayerPrefs.GetInt("GIVENMILESTONEREWARDVP");
	}
	public int GetLastGivenMileStoneRewardVPindex()
	{
		return PlayerPrefs.GetInt("GIVENMILESTONEREWARDVPindex",0);
	}
	/// <summary>
	/// Reads the last entry's MileStoneVP, which is the highest value only if the list is sorted by
	/// ascending VP.
	/// </summary>
	public int GetMaxMileStoneVP()
	{
		return milestoneContainer[ milestoneContainer.Count-1].MileStoneVP;
	}

	bool IsValidLeague(RG_League le)
	{
		if(le.rewardConfigs!=null&&le.rewardConfigs.Count>0)
		{
			
				
			if(le.rewardConfigs[0].data.ContainsKey("content"))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Results come back through RG_AsyncMultiplayer rather than as a return value. The request
	/// uses the first leaderboard config id and the league id.
	/// </summary>
	public void GetTopNearleaderboard(int count,int higher,int lower)
	{
		RG_AsyncMultiplayer.Instance.GetNearByGameScores (currentSelectedleague.leaderboardConfigs [0].id, count, higher, lower, currentSelectedleague.id);
	}
	public void GetMyScore()
	{
		RG_AsyncMultiplayer.Instance.GetMyGameScores (currentSelectedleague.leaderboardConfigs [0].id, "FORMILESTONEREWARD");
	}
	/// <summary>
	/// Chooses an icon loader by item type; an unknown type is logged and then loaded as a
	/// consumable.
	/// </summary>
	public Sprite SetItemImages(RewardItem _item){
		switch (_item.ItemType) {
		case eItemType.Consumable:
			return 	SetupConsumable(_item);
		case eItemType.Currency:
			return 	SetupCurrency(_item);
		case eItemType.Vehicle:
			return 	SetupVehicle(_item);
		case eItemType.Weapon:
			return 	SetUpWeapon(_item);
		
		default:Debug.LogError("Invalid Item Found : "+_item.ItemKey);
			return 	SetupConsumable(_item);

		}

	}


	public Sprite SetupConsumable(PackItem _item)
	{   
		// The path ends in the consumable's type name in lower case. For example, a type printing
		// "Nitro" loads "UIIcons/ConsumableIcon/nitro".
		return  UtilityClass.Load<Sprite>("UIIcons/ConsumableIcon/" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(_item.ItemKey).MyType.ToString().ToLower());

	   
	}
	public Sprite   SetupVehicle(PackItem _item){
		
			return UtilityClass.Load<Sprite>("UIIcons/VehiclesIcon/" +SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_item.ItemKey).IconName);
	}
	public  Sprite  SetUpWeapon(PackItem _item)
	{
	  return UtilityClass.Load<Sprite>("UIIcons/WeaponsIcon/" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_item.ItemKey).IconName);
	
}
	public Sprite   SetupCurrency(RewardItem _item)
	{

		// Finds the UIManager object by name on every call, then parses the item key into
		// eCurrencyType, ignoring case.
		_uiManager=GameObject.Find ("UIManager").GetComponent<UIManager> ();
		return _uiManager.GetCurrencyIcon ((eCurrencyType)System.Enum.Parse(typeof(eCurrencyType),_item.ItemKey,true));
	}

	/// <summary>
	/// True only when the first custom config's EventType text is exactly "GLOBAL_EVENT"; the
	/// parameterless overload applies the same test to currentSelectedleague.
	/// </summary>
	public bool IsGlobalEvent(RG_League leg)
	{
		if(leg!=null&&leg.customConfigs!=null&&leg.customConfigs.Count>0)
		{

			if(leg.customConfigs[0].data.ContainsKey("EventType"))

			{
				string val= leg.customConfigs[0].data["EventType"].ToString();
				Debug.LogError("**************EVENT TYPE :"+val);
				return val=="GLOBAL_EVENT";
			}

		}
		return false;

	}
	public bool IsGlobalEvent()
	{
		if(currentSelectedleague!=null&&currentSelectedleague.customConfigs!=null&&currentSelectedleague.customConfigs.Count>0)
		{

			if(currentSelectedleague.customConfigs[0].data.ContainsKey("EventType"))

				return currentSelectedleague.customConfigs[0].data["EventType"].ToString()=="GLOBAL_EVENT";
		}
		return false;

	}
	public string GetEligiblityType(RG_League leg)
	{
		if(leg!=null&&leg.customConfigs!=null&&leg.customConfigs.Count>0)
		{

			if(leg.customConfigs[0].data.ContainsKey("EligiblityType"))
			{
				return leg.customConfigs[0].data["EligiblityType"].ToString();
			}
		}
		return null;

	}
	/// <summary>
	/// Returns the first tier, in list order, whose startRank..endRank range contains the rank,
	/// with both ends included. Example: with tiers 1-1 and 2-10, rank 5 passes 5&gt;2 &amp;&amp;
	/// 5&lt;10 and gets the second tier, and rank 10 matches its endRank. Returns null when no tier
	/// matches; GetUserReward below returns the whole tier instead.
	/// </summary>
	public List<PVPRewardItem> GetUserRewardItem(int userrank)
	{
		foreach(PVPLeaguePrizeReward prize in prizeContainer)
		{
			if(prize.startRank==userrank)
				return prize.RewardArray;
			if(prize.endRank==userrank)
				return prize.RewardArray;
			if(userrank>prize.startRank&&userrank<prize.endRank)
				return prize.RewardArray;
		}
		return null;
	}
	public PVPLeaguePrizeReward GetUserReward(int userrank)
	{
		foreach(PVPLeaguePrizeReward prize in prizeContainer)
		{
			if(prize.startRank==userrank)
				return prize;
			if(prize.endRank==userrank)
				return prize;
			if(userrank>prize.startRank&&userrank<prize.endRank)
				return prize;
		}
		return null;
	}
	/// <summary>
	/// Returns the first milestone, in list order, whose index is above the stored last-given index
	/// and whose MileStoneVP is at most currentVP. Example: stored index 1, milestones
	/// (1,100),(2,250),(3,500) and VP 300 give index 2. The caller must store that index through
	/// SetLastGivenMileStoneRewardVPindex before the next milestone can be returned.
	/// </summary>
	public PVPLeagueMilestoneReward GetUserMileStoneRewardItem(int currentVP)
	{
		foreach(PVPLeagueMilestoneReward prize in milestoneContainer)
		{
			if(prize.index>GetLastGivenMileStoneRewardVPindex())
			{
				if(currentVP>=prize.MileStoneVP)
					return prize;
			}
		}
		return null;
	}
	public int GetRewardExpiryTimeInDays()
	{
		if(currentSelectedleague!=null&&currentSelectedleague.customConfigs!=null&&currentSelectedleague.customConfigs.Count>0)
		{

			if(currentSelectedleague.customConfigs[0].data.ContainsKey("RewardExpiryTimeInDays"))

				return  int.Parse(currentSelectedleague.customConfigs[0].data["RewardExpiryTimeInDays"].ToString());
		}
		return RewardExpiryTimeInDaysconst;
	}
	/// <summary>
	/// Plain integer parts with no zero padding: 93784 seconds becomes "1:2:3:4".
	/// </summary>
	public string GetLeagueRemainingTime()
	{
		TimeSpan time = TimeSpan.FromSeconds (currentSelectedleague.timeRemaining);
		return time.Days+ ":"+ time.Hours+ ":"+ time.Minutes+":" +time.Seconds;
	}

	/// <summary>
	/// When the key is absent the lookup yields null, and Enum.Parse then throws.
	/// </summary>
	public static EVENT_TYPE GetEventType(RG_League league)
	{
		return (EVENT_TYPE)Enum.Parse (typeof(EVENT_TYPE),GetCurrentSelectedLeagueCustomData(league,"EventType"));
	}
	public static LEAGUE_TYPE GetLeagueType(RG_League league)
	{
		return (LEAGUE_TYPE)Enum.Parse (typeof(LEAGUE_TYPE),GetCurrentSelectedLeagueCustomData(league,"LeagueType"));
	}
	public static  string GetCurrentSelectedLeagueCustomData(RG_League league,string key)
	{

		if(league!=null&&league.customConfigs!=null&&league.customConfigs.Count>0)
		{
			if(league.customConfigs[0].data.ContainsKey(key))
				return league.customConfigs[0].data[key].ToString();
			else
				return null;
		}
		return null;
	}
	public void SendLeagueRGA(string panelname)
	{
		RGAEvent evt = new RGAEvent();
		evt.EventName = "Live_Event_Menu";
		evt.Param_0 = panelname;
		evt.Param_1 = GetRGAEventString();
		evt.SendEvent();
	}

	/// <summary>
	/// Built from AsyncController's current league data, not from this instance, as "&lt;league
	/// name&gt;_&lt;event type name&gt;", with "_&lt;league type name&gt;" added for LEAGUE_EVENT.
	/// It is empty when there is no current data.
	/// </summary>
	string GetRGAEventString()
	{
		string param1=string.Empty;
		if(AsyncController.Instance.Currentleaguedata!=null)
		{
				param1=AsyncController.Instance.Currentleaguedata.currentSelectedleague.name+"_"+AsyncController.Instance.Currentleaguedata.customConfigdata.GetEventTypeName();
				if(AsyncController.Instance.Currentleaguedata.customConfigdata.EventType==EVENT_TYPE.LEAGUE_EVENT)
				{
					 param1 +="_"+AsyncController.Instance.Currentleaguedata.customConfigdata.GetLeagueTypeName();
				}
		}
		return param1;
	}

}


[System.Serializable]
public class PVPLeagueDisplayGroup
{
	public GameObject container;
	public Image icon;
	public Text eventtypeTxt;
	public Text timer;
	public DOTweenAnimation animation;
	/// <summary>
	/// Shows the container only when data exists and the player may see leagues. Only the two known
	/// event types set the text and sprite, so any other type keeps the previous ones. The tween
	/// then restarts if one is assigned.
	/// </summary>
	public void SetValues(PVPLeagueData leaguedata)
	{
		
		if(leaguedata!=null && AsyncController.Instance.IsPlayerCanSeeLeague)
		{
			Sprite  eventtypesprite=null;
			
			switch(leaguedata.customConfigdata.EventType)
			{
			case EVENT_TYPE.GLOBAL_EVENT:
				eventtypeTxt.text=ScriptLocalization.Get("key_GLOBAL_EVENT", false);
				eventtypesprite = UtilityClass.Load<Sprite>("UIIcons/PVP/global_event");

				icon.sprite = eventtypesprite;
				break;
			case EVENT_TYPE.LEAGUE_EVENT:
				eventtypeTxt.text=ScriptLocalization.Get("key_LEAGUE_EVENT", false);
				eventtypesprite = UtilityClass.Load<Sprite>("UIIcons/PVP/League_event");
				icon.sprite = eventtypesprite;

				break;
				
			}
			container.SetActive(true);

			if(animation!=null)
			{
				animation.DORestart(false);
			}
			
		}
		else
		{
			container.SetActive(false);
		}
	}
	/// <summary>
	/// Coroutine that refreshes the label once a second from AsyncController's current league, not
	/// from the passed one. It ends on the tick after the text becomes "Event Ends", which happens
	/// once timeRemaining is no longer positive.
	/// </summary>
	public IEnumerator SetTimer(PVPLeagueData leaguedata)
	{
		if(leaguedata!=null && timer!=null&&AsyncController.Instance.IsPlayerCanSeeLeague)
		{
			while (timer.text != "Event Ends") 
			{



				double timeRemaining = AsyncController.Instance.Currentleaguedata.currentSelectedleague.timeRemaining;
				timer.text =timeRemaining > 0
					? timeRemaining.ToTime() : "Event Ends";
				
                yield return new WaitForSeconds(1f);

			}
		}
	}

}
/// <summary>
/// Shape of each MILESTONEREWARDS "Array" entry; index is compared against the stored last-given
/// index.
/// </summary>
[System.Serializable]
public class PVPLeagueMilestoneReward
{
	public int index;
	public int MileStoneVP;
	public string rewardName;
	public List<PVPRewardItem> RewardArray;
	
}
[System.Serializable]
public class PVPLeaguePopUpData
{
	public string Text;
	public List<PVPRewardItem> iconString;
	
}
/// <summary>
/// Shape of each PRIZES "Array" entry; startRank and endRank are both inclusive in the rank
/// lookups.
/// </summary>
[System.Serializable]
public class PVPLeaguePrizeReward
{
	public int index;
	public int startRank;
	public int endRank;
	public string rewardName;
	public List<PVPRewardItem> RewardArray;
	
}
[System.Serializable]
public class PVPLeagueRule
{
	public string titleText;
	public string bodyText ;
	public List<PVPRewardItem> iconString;
}

/// <summary>
/// Holds a reward type string, its league reward data and a league VP value that defaults to 0.
/// </summary>
public class LeagueReward
{
	public string RewardType;
	public RG_LeagueRewardData data;
	public int currentleagueVP;
	public LeagueReward(string rewardtype,RG_LeagueRewardData data,int cvp=0)
	{
		RewardType=rewardtype;
		this.data=data;
		currentleagueVP=cvp;

	}
}
