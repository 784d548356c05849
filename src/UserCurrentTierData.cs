/*
 * Holds the player's state for the current PvP base tier and coordinates its four upgrade tracks
 * (carrier, shield, destroyer, economy) with the shared UI. The constructor finds the current tier
 * and the next tier's cost in the tier list, builds one upgrade data object per track from the
 * saved profile, and sums their threat ratings and levels. SetUIComponents must then attach
 * buttons, display groups, animation data and callbacks before any UI method runs.
 * currentSelectedUpgradeType is the central state: an upgrade type selects a track, while LEVELUP
 * and LEVELMAXED drive the tier transition. That transition resets the profile's levels and fires
 * newLevelEventTrigger once through LevelUpChanged.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;


public class UserCurrentTierData{

	// Variable of player base level object
	public UpgradeTierData playerTierdata;

	/// <summary>
	/// Player and maximum threat rating summed over the four tracks; only the player sum is
	/// recomputed by UpdatePlayerTotalTRnLevels.
	/// </summary>
	public int totalTierplayerthreatrating;
	public int totalTierthreatrating;

	// Total number of tier exist
	public int totalTiercount;

	// Active player tier index
	public int playerTierindex;

	/// <summary>
	/// The maximum sum is fixed at construction, while the player sum is refreshed on every Update.
	/// </summary>
	private int totalUpgradelevels;
	private int totalPlayerupgradedlevels;

	// Different resource object
	public PlayerCarrierUpgradeData playerCarrierupgradedata;
	public PlayerShieldUpgradeData playerShiledUpgradedata;
	public PlayerDestroyerUpgradeData playerDestroyerupgradedata;
	public PlayerEconomyUpgradeData playerEconomyupgradedata;

	public PVPUpgradeUIDisplayGroup objUIdisplaygroup;
	public PVPUpgradeUICommonGroup objUICommongroup;

	// Event currency holder for next tier
	public CurrencyHolder nextTierCost;
	public TimerAndSkip nextTimeSkip;

	// Call back event when new tier get activated.
	public System.Action newLevelEventTrigger;

	/// <summary>
	/// Kept so UIAnimationManager can ask which track's animation is currently shown.
	/// </summary>
	private BaseUIAnimationData UIanimationData;
    /// <summary>
    /// Clears references first, then scans the tier list. totalTiercount must be set before the
    /// loop, because NextPossibleTierIndex reads it. The list must contain playertierindex, since
    /// the lines below dereference playerTierdata; IsTierExist can check that beforehand.
    /// </summary>
    public UserCurrentTierData(List<UpgradeTierData> tierlist,int playertierindex,Timeobject.TimeOverDelegate upgradeCompleteCallback,System.Action levelTransitionAction = null)
    {

		DeleteObjects ();

		totalTiercount = tierlist.Count;
		this.playerTierindex = playertierindex;
		foreach (UpgradeTierData traverser in tierlist) {

			if (traverser.TierIndex == playertierindex) {

				playerTierdata = traverser;
			} 
			else if(traverser.TierIndex == this.NextPossibleTierIndex){

				nextTierCost = traverser.Cost;
				nextTimeSkip = traverser.SkipTimer;

			}
		}
		

		playerCarrierupgradedata = new PlayerCarrierUpgradeData  ( playerTierdata.CarrierUpgradeLevels,PlayerProfile.m_carrierUpgrade,upgradeCompleteCallback);
		playerShiledUpgradedata = new PlayerShieldUpgradeData (playerTierdata.ShieldUpgradeLevels, PlayerProfile.m_shieldUpgradeData,upgradeCompleteCallback);
		playerDestroyerupgradedata = new PlayerDestroyerUpgradeData (playerTierdata.DestroyerUpgradeLevels, PlayerProfile.m_destroyerUpgrade,upgradeCompleteCallback);
		playerEconomyupgradedata = new PlayerEconomyUpgradeData (playerTierdata.EconomyUpgradeLevels, PlayerProfile.m_economyUpgrade,upgradeCompleteCallback);

		// Maximum and player threat ratings, plus maximum and reached levels, are the plain sums
		// of the four tracks.
		totalTierthreatrating = playerCarrierupgradedata.totalthreatrating + playerShiledUpgradedata.totalthreatrating +  playerDestroyerupgradedata.totalthreatrating +  playerEconomyupgradedata.totalthreatrating ;
		totalTierplayerthreatrating = playerCarrierupgradedata.playerthreatrating +  playerShiledUpgradedata.playerthreatrating +  playerDestroyerupgradedata.playerthreatrating   +  playerEconomyupgradedata.playerthreatrating;

		totalUpgradelevels = playerCarrierupgradedata.maxUpgradelevel + playerShiledUpgradedata.maxUpgradelevel + playerDestroyerupgradedata.maxUpgradelevel + playerEconomyupgradedata.maxUpgradelevel;
		totalPlayerupgradedlevels = playerCarrierupgradedata.playerUpgradelevel + playerShiledUpgradedata.playerUpgradelevel + playerDestroyerupgradedata.playerUpgradelevel + playerEconomyupgradedata.playerUpgradelevel;

    }

	/// <summary>
	/// Reads and writes the profile held by the global manager, which is the source of every
	/// track's saved record.
	/// </summary>
	private PlayerProfile PlayerProfile{

		get{return SingletonManager<GlobalManager>.Get.m_playerProfile;}
		set{ SingletonManager<GlobalManager>.Get.m_playerProfile = value;}
	}

	// Get next tier Index
	public int NextPossibleTierIndex{

		get { 

			if ((playerTierindex + 1) > totalTiercount) {

				return playerTierindex;
			}
			return playerTierindex + 1;		}
	}

	/// <summary>
	/// Restarts each track's upgrade timer and the display group's coroutines, then refreshes the
	/// buttons against the current selection.
	/// </summary>
	public void RestartPendingUpgradeCoroutines(MonoBehaviour mono)
	{
		playerCarrierupgradedata.UpdateUpgradeTimer (mono);
		playerShiledUpgradedata.UpdateUpgradeTimer (mono);
		playerDestroyerupgradedata.UpdateUpgradeTimer (mono);
		playerEconomyupgradedata.UpdateUpgradeTimer (mono);
		objUIdisplaygroup.StartPendingUpgradeCoroutines (mono);
		CheckButtonDeselected ();
	}

	/// <summary>
	/// An empty key is a no-op. Otherwise the key is saved to the profile before the display group
	/// starts the timer, with the total time looked up through the carrier data.
	/// </summary>
	public void SetLevelUpgradePendingTimer(string Registrykey,Timeobject.TimeOverDelegate upgradeCompleteCallback){

		if (string.IsNullOrEmpty (Registrykey)) {
			return;
		}

		SingletonManager<GlobalManager>.Get.m_playerProfile.m_pendingUpgradeLevelkey = Registrykey;
		SingletonManager<GlobalManager>.Get.m_playerProfile.SavePvpData ();

		objUIdisplaygroup.SetPendingUpgradeTimer (Registrykey, playerCarrierupgradedata.GetPendingTotalTime(Registrykey),upgradeCompleteCallback);
	}
	private void DeleteObjects(){

		playerTierdata = null;
		objUIdisplaygroup = null;
		objUICommongroup = null;
		playerCarrierupgradedata = null;
		playerShiledUpgradedata = null;
		playerDestroyerupgradedata = null;
		playerEconomyupgradedata = null;
	}
	/// <summary>
	/// Destroys the slot images of all four buttons, so the next refresh recreates them.
	/// </summary>
	public void ResetUI(){
		playerCarrierupgradedata.objUIbutton.Reset();
		playerShiledUpgradedata.objUIbutton.Reset();
		playerDestroyerupgradedata.objUIbutton.Reset();
		playerEconomyupgradedata.objUIbutton.Reset();
	}

	/// <summary>
	/// Each track receives the selected track's data, which is null while the selection is LEVELUP
	/// or LEVELMAXED.
	/// </summary>
	public void CheckButtonDeselected(){
		playerCarrierupgradedata.Update(GetPVPSelectedUpgradeObject());
		playerShiledUpgradedata.Update(GetPVPSelectedUpgradeObject());
		playerDestroyerupgradedata.Update(GetPVPSelectedUpgradeObject());
		playerEconomyupgradedata.Update(GetPVPSelectedUpgradeObject());
	}

	/// <summary>
	/// Returns the first button of the given type, or null when none matches.
	/// </summary>
	private PVPUpgradeUIButton GetUIButtonObject(List<PVPUpgradeUIButton> mbtnList,BASECURRENTUPGRADE _type){

		foreach (PVPUpgradeUIButton traverse in mbtnList) {

			if(traverse.upgradeType == _type)
				return traverse;
		}

		return null;
	}

	/// <summary>
	/// Order matters here. Buttons must be assigned before SetUIAnimationData writes into them, and
	/// the display group must be initialised and shared before InitUIComponents and Update.
	/// UpdatedLevel and LevelUpEvent are stored only at the end, so the Update(true) call uses
	/// whatever state callback was set earlier, if any. The pending timer is resumed from the key
	/// saved in the profile.
	/// </summary>
	public void SetUIComponents(List<PVPUpgradeUIButton> mbtnlist,PVPUpgradeUIDisplayGroup objUIdisplaygroup,PVPUpgradeUICommonGroup objUICommongroup,Timeobject.TimeOverDelegate upgradeCompleteCallback,System.Action<BASECURRENTUPGRADE,bool> updatestate,System.Action<int> LevelUpEvent,UIManager uimanageref,BaseUIAnimationData animationData){
		playerCarrierupgradedata.objUIbutton = GetUIButtonObject(mbtnlist,BASECURRENTUPGRADE.CARRIER);
		playerShiledUpgradedata.objUIbutton = GetUIButtonObject(mbtnlist,BASECURRENTUPGRADE.SHIELD);
		playerDestroyerupgradedata.objUIbutton = GetUIButtonObject(mbtnlist,BASECURRENTUPGRADE.DESTROYER);
		playerEconomyupgradedata.objUIbutton = GetUIButtonObject(mbtnlist,BASECURRENTUPGRADE.ECONOMY);
		this.objUIdisplaygroup = objUIdisplaygroup;
		this.objUICommongroup = objUICommongroup;
		this.objUIdisplaygroup.Init (uimanageref);
		SetUIAnimationData (animationData);

		playerCarrierupgradedata.objUIdisplaygroup = playerShiledUpgradedata.objUIdisplaygroup = playerDestroyerupgradedata.objUIdisplaygroup = playerEconomyupgradedata.objUIdisplaygroup = this.objUIdisplaygroup;
		InitUIComponents ();
		Update (true);
		SetLevelUpgradePendingTimer (SingletonManager<GlobalManager>.Get.m_playerProfile.m_pendingUpgradeLevelkey, upgradeCompleteCallback);
		UpdatedLevel = updatestate;
		this.LevelUpEvent = LevelUpEvent;
	}

	/// <summary>
	/// Gives each track's button its own animation interface and the display group its level-up
	/// animation, matching by track name.
	/// </summary>
	public void SetUIAnimationData(BaseUIAnimationData animationData){
		UIanimationData = animationData;
		playerCarrierupgradedata.objUIbutton.UIanimation = animationData.carrierUIanimationdata;
		playerShiledUpgradedata.objUIbutton.UIanimation = animationData.shieldshipUIanimationdata;
		playerDestroyerupgradedata.objUIbutton.UIanimation = animationData.destoryershipUIanimationdata;
		playerEconomyupgradedata.objUIbutton.UIanimation = animationData.economyUIanimationdata;
		objUIdisplaygroup.levelUpanimationObj = animationData.levelUpUIanimationdata;
	}

	private BASECURRENTUPGRADE currentSelectedUpgradeType;

	/// <summary>
	/// upgradeType is passed by ref because the level-up branch may replace it with the state
	/// returned by SetLevelUp, writing it to both the caller and the field. A non-null
	/// newLevelEventTrigger means a tier change is still pending, so the level-up screen is not
	/// rebuilt.
	/// </summary>
	public void GoTOUpgrade(ref BASECURRENTUPGRADE upgradeType,System.Action<string> callPopup = null){
		currentSelectedUpgradeType = upgradeType;

		PlayerPVPUpgradeData entryData = GetPVPUpgradeObject (upgradeType);

		UIAnimationManager (entryData, currentSelectedUpgradeType);

		if (entryData != null) {
			string strData = entryData.UpdateUI ();
		} else if(upgradeType == BASECURRENTUPGRADE.LEVELUP) {
			
			if(IsCurrentTierMaxed() && newLevelEventTrigger == null)
				currentSelectedUpgradeType = upgradeType = objUIdisplaygroup.SetLevelUp(playerTierindex,totalTiercount);
			else
				objUIdisplaygroup.Update(null);	
		}
		else if(upgradeType == BASECURRENTUPGRADE.LEVELMAXED) {
			objUIdisplaygroup.SetLevelMaxed (playerTierindex);
		}else
			objUIdisplaygroup.Update(null);
		
	}

	private System.Action<BASECURRENTUPGRADE,bool> UpdatedLevel;
	private System.Action<int> LevelUpEvent;

	/// <summary>
	/// Buttons start interactable only while the current tier still has upgrades left.
	/// </summary>
	public void InitUIComponents(){
		bool interaction = !IsCurrentTierMaxed ();
		playerCarrierupgradedata.InitUI (interaction);
		playerShiledUpgradedata.InitUI (interaction);
		playerDestroyerupgradedata.InitUI (interaction);
		playerEconomyupgradedata.InitUI (interaction);
		objUICommongroup.Update (this);
	}

	/// <summary>
	/// For a track, the shown animation exits first and the new entry plays as its completion
	/// callback, with buttons disabled in the meantime. Selecting the already shown track only logs
	/// an error. For LEVELUP and the types after it, the shown animation exits before the level-up
	/// object is activated.
	/// </summary>
	public void UIAnimationManager(PlayerPVPUpgradeData entryData,BASECURRENTUPGRADE currenttype){

		if (entryData != null) {

			BaseUIAnimationInterface lastEntry = UIanimationData.GetCurrentEntryUpgradeInterface();

			if (lastEntry != null) {
				if (lastEntry == entryData.objUIbutton.UIanimation) {
					Debug.LogError ("**************SAME UPGRADE TYPE ************");
				} else {
					PVPUpgradeUIButton.SetButtonInteractionEvent (false);
					lastEntry.ExitAnimation (GetPvPUpgradeData (lastEntry).currentBasePVPupgradedata, entryData.EntryAnimation);
				}
			} else {
				PVPUpgradeUIButton.SetButtonInteractionEvent (false);
				entryData.EntryAnimation ();
			}
		} else if (currenttype >= BASECURRENTUPGRADE.LEVELUP) {
			BaseUIAnimationInterface lastEntry = UIanimationData.GetCurrentEntryUpgradeInterface();
			if (lastEntry != null) {
				lastEntry.ExitAnimation (null, LevelUpStateAfterExitAnimation);
			}else
				LevelUpStateAfterExitAnimation();
		}
	}

	/// <summary>
	/// Reverse lookup by reference: finds the track whose button owns the given animation
	/// interface, or null.
	/// </summary>
	public PlayerPVPUpgradeData GetPvPUpgradeData(BaseUIAnimationInterface interfacedata){
		if (playerCarrierupgradedata.objUIbutton.UIanimation == interfacedata)
			return playerCarrierupgradedata;
		if (playerShiledUpgradedata.objUIbutton.UIanimation == interfacedata)
			return playerShiledUpgradedata;
		if (playerDestroyerupgradedata.objUIbutton.UIanimation == interfacedata)
			return playerDestroyerupgradedata;
		if (playerEconomyupgradedata.objUIbutton.UIanimation == interfacedata)
			return playerEconomyupgradedata;
		return null;
	}

	public void UpdateLoop(){
	}

	/// <summary>
	/// Returns null for any non-track type; callers treat null as the level-up states.
	/// </summary>
	public PlayerPVPUpgradeData GetPVPUpgradeObject(BASECURRENTUPGRADE _type){

		switch(_type){

		case BASECURRENTUPGRADE.CARRIER:
			return playerCarrierupgradedata;
		case BASECURRENTUPGRADE.SHIELD:
			return playerShiledUpgradedata;
		case BASECURRENTUPGRADE.DESTROYER:
			return playerDestroyerupgradedata;
		case BASECURRENTUPGRADE.ECONOMY:
			return playerEconomyupgradedata;
		}
		return null;
	}

	public PlayerPVPUpgradeData GetPVPSelectedUpgradeObject(){
		return GetPVPUpgradeObject (currentSelectedUpgradeType);
	}
		
	/// <summary>
	/// The popup receives the selected track's pending time string, and it is not called when the
	/// type is not a track.
	/// </summary>
	public void NextUpgrade(BASECURRENTUPGRADE upgrade,System.Action<BASECURRENTUPGRADE,bool> updatedlevelcallback,System.Action<string> callPopup){
		currentSelectedUpgradeType = upgrade;
		UpdatedLevel = updatedlevelcallback;
		if(GetPVPSelectedUpgradeObject() != null)
		callPopup(GetPVPSelectedUpgradeObject().pendingUpgradetimestring);
	}

	/// <summary>
	/// For the tier change the popup receives the saved pending level key instead of a time string.
	/// </summary>
	public void NextLevelUp(System.Action<int> mCreateNextLevel,System.Action<string> callPopup){
		currentSelectedUpgradeType = BASECURRENTUPGRADE.LEVELUP;
		this.LevelUpEvent = mCreateNextLevel;

		callPopup(SingletonManager<GlobalManager>.Get.m_playerProfile.m_pendingUpgradeLevelkey);
	}

	/// <summary>
	/// Passes the tier index saved by the controller to LevelUpEvent; it is subscribed to
	/// newLevelEventTrigger by UpgradeNextUpgradeLevel.
	/// </summary>
	public void UpdateToNextLevel()
	{
		if(LevelUpEvent != null)
			LevelUpEvent (PlayerBaseUIController._Instance.GetSavedTierIndex ());
	}
	public bool IsLevelUp(){
		return currentSelectedUpgradeType == BASECURRENTUPGRADE.LEVELUP ? true : false;
	}

	public bool IsLevelMaxed(){
		return currentSelectedUpgradeType == BASECURRENTUPGRADE.LEVELMAXED? true : false;
	}

	/// <summary>
	/// With 3 tiers, index 3 or above counts as maxed.
	/// </summary>
	public bool CheckLevelMaxed(){
		return playerTierindex >= totalTiercount ? true : false;
	}

	public bool IsTierMaxed(int tierindex){
		return tierindex >= totalTiercount ? true : false;
	}
	/// <summary>
	/// Player totals are recomputed first so that UpdateState and the common group see current
	/// values.
	/// </summary>
	public void Update(bool CheckAndUpdateLevel = false){

		UpdatePlayerTotalTRnLevels ();

		if (CheckAndUpdateLevel) {
			UpdateState ();
		}
		objUICommongroup.Update (this);
	}

	// Change the button interaction and different menu based on the state
	public void UpdateState(){
		
		// Once all four tracks are maxed, any selection is forced to LEVELUP. LEVELUP becomes
		// LEVELMAXED on the last tier and is then reported through UpdatedLevel.
		if (currentSelectedUpgradeType != BASECURRENTUPGRADE.LEVELUP) {
			currentSelectedUpgradeType = IsCurrentTierMaxed () ? BASECURRENTUPGRADE.LEVELUP : currentSelectedUpgradeType;
		}


		if (currentSelectedUpgradeType == BASECURRENTUPGRADE.LEVELUP) {
			
			currentSelectedUpgradeType = CheckLevelMaxed () ? BASECURRENTUPGRADE.LEVELMAXED : currentSelectedUpgradeType;

			SetLevelUpState ();
		}
		// Buttons stay interactable only for track types, which are ordered before LEVELUP. For
		// example, with all tracks maxed on tier 2 of 4 the state becomes LEVELUP and every button
		// is disabled.
		SetButtonsInteractable (currentSelectedUpgradeType < BASECURRENTUPGRADE.LEVELUP);
	}

	public void SetLevelUpState(){
		if(UpdatedLevel != null)
			UpdatedLevel(currentSelectedUpgradeType, false);
	}

	/// <summary>
	/// Used as the completion callback of exit animations, so the level-up object appears only
	/// after the previous track has left.
	/// </summary>
	public void LevelUpStateAfterExitAnimation(){
		objUIdisplaygroup.levelUpanimationObj.SetObjectActive(true);
	}

	public void SetButtonsInteractable(bool interaction){
		playerCarrierupgradedata.objUIbutton.SetButtonInteraction (interaction);
		playerShiledUpgradedata.objUIbutton.SetButtonInteraction (interaction);
		playerDestroyerupgradedata.objUIbutton.SetButtonInteraction (interaction);
		playerEconomyupgradedata.objUIbutton.SetButtonInteraction (interaction);
	}
	public int CurrentUpgradeType(){
		return (int)currentSelectedUpgradeType;
	}
	/// <summary>
	/// For a track, advances its level and recomputes the state. For a tier change, stores the next
	/// index, zeroes the profile levels and subscribes UpdateToNextLevel to fire later from
	/// LevelUpChanged. Each call before LevelUpChanged adds another subscription.
	/// </summary>
	public void UpgradeNextUpgradeLevel()
	{
		if (!IsLevelUp ()) {
			PlayerPVPUpgradeData obj =  GetPVPSelectedUpgradeObject ();
			if (obj != null) {
				obj.Update ();
				Update (true);
			}
		} else {
			PlayerBaseUIController._Instance.SetTierIndex (NextPossibleTierIndex);
			ResetNewTierPlayerUpgradeLevels ();
			newLevelEventTrigger += UpdateToNextLevel;
			objUIdisplaygroup.RemovePendingUpgrade ();
			objUIdisplaygroup.Update(null);
		}
	}


	/// <summary>
	/// Same as the overload above, but the track comes from the int cast rather than the current
	/// selection.
	/// </summary>
	public void UpgradeNextUpgradeLevel(int type)
	{
		if (!IsLevelUp ()) {
			PlayerPVPUpgradeData obj =  GetPVPUpgradeObject ((BASECURRENTUPGRADE)type);
			if (obj != null) {
				obj.Update ();
				Update (true);
			}
		} else {
			PlayerBaseUIController._Instance.SetTierIndex (NextPossibleTierIndex);
			ResetNewTierPlayerUpgradeLevels ();
			newLevelEventTrigger += UpdateToNextLevel;
			objUIdisplaygroup.RemovePendingUpgrade ();
			objUIdisplaygroup.Update(null);
		}
	}

	/// <summary>
	/// Fires the pending tier change once, then clears it, so GoTOUpgrade may rebuild the level-up
	/// screen again.
	/// </summary>
	public void LevelUpChanged(){
		
		if (newLevelEventTrigger != null) {
			newLevelEventTrigger ();
			newLevelEventTrigger = null;
		}
	}


	/// <summary>
	/// For a track, buttons are disabled while its event animation plays, and the animation
	/// re-enables them through the shared callback. In the level states the state is simply
	/// re-evaluated.
	/// </summary>
	public void AfterPopUpCloseAnimations(){
		PlayerPVPUpgradeData obj = GetPVPUpgradeObject (currentSelectedUpgradeType);
		if (obj != null) {
				PVPUpgradeUIButton.SetUpgradeButtonInteraction (false);
				obj.objUIbutton.UIanimation.EventAnimation (obj, PlayerBaseUIController._Instance,PVPUpgradeUIButton.SetUpgradeButtonInteraction);
		} else {
			Update (true);
		}
	}
	/// <summary>
	/// The popup appears only in the LEVELMAXED state.
	/// </summary>
	public void LevelMaxedPopUp(){
		if (currentSelectedUpgradeType == BASECURRENTUPGRADE.LEVELMAXED) {
			OKPopup okpopup = (OKPopup)PopupController.Instance.ActivatePopup ("OkPopup", null);
			okpopup.SetPopUpInformation (ScriptLocalization.Get("key_pvpbase_maxed_popup_title"),ScriptLocalization.Get("key_pvpbase_maxed_popup_body"), PopupController.Instance.DeactivatePopup, ScriptLocalization.Get("key_ok"), string.Empty);
		}
	}

	// Reset player tier available upgrade levels
	public void ResetNewTierPlayerUpgradeLevels(){
		// Zeroes all four saved levels, clears the carrier, shield and destroyer upgrade keys and
		// the pending level key, then saves the profile.
		SingletonManager<GlobalManager>.Get.m_playerProfile.m_carrierUpgrade.m_upgradeLevel = 0;
		SingletonManager<GlobalManager>.Get.m_playerProfile.m_carrierUpgrade.m_upgradeKey = string.Empty;
		SingletonManager<GlobalManager>.Get.m_playerProfile.m_shieldUpgradeData.m_upgradeLevel = 0;
		SingletonManager<GlobalManager>.Get.m_playerProfile.m_shieldUpgradeData.m_upgradeKey = string.Empty;
		SingletonManager<GlobalManager>.Get.m_playerProfile.m_destroyerUpgrade.m_upgradeLevel = 0;
		SingletonManager<GlobalManager>.Get.m_playerProfile.m_destroyerUpgrade.m_upgradeKey = string.Empty;
		SingletonManager<GlobalManager>.Get.m_playerProfile.m_economyUpgrade.m_upgradeLevel = 0;
		SingletonManager<GlobalManager>.Get.m_playerProfile.m_pendingUpgradeLevelkey = null;
		SingletonManager<GlobalManager>.Get.m_playerProfile.SavePvpData();

	}
	/// <summary>
	/// Linear search by TierIndex; returns false for an empty list.
	/// </summary>
	public static bool IsTierExist(List<UpgradeTierData> tierlist,int playertierindex){
		
		foreach (UpgradeTierData traverser in tierlist) {
			
			if (traverser.TierIndex == playertierindex) {
				
				return true;
			}
		}
		return false;
	}

    public void UpdatePlayerTotalTRnLevels()
    {

		totalTierplayerthreatrating = playerCarrierupgradedata.playerthreatrating + playerShiledUpgradedata.playerthreatrating + playerDestroyerupgradedata.playerthreatrating + playerEconomyupgradedata.playerthreatrating ;

		totalPlayerupgradedlevels = playerCarrierupgradedata.playerUpgradelevel + playerShiledUpgradedata.playerUpgradelevel + playerDestroyerupgradedata.playerUpgradelevel + playerEconomyupgradedata.playerUpgradelevel;
    }

    /// <summary>
    /// With a player rating of 30 of 120, the ratio is 0.25.
    /// </summary>
    public float GetPlayerCurrentTierTRRatio()
    {
        return (float)totalTierplayerthreatrating / (float)totalTierthreatrating;
    }

    /// <summary>
    /// Clamped to 1, so 6 of 12 levels gives 0.5 and 13 of 12 gives 1.
    /// </summary>
    public float GetPlayerCurrentUpgradeLevelRatio()
    {
        if (totalPlayerupgradedlevels >= totalUpgradelevels)
            return 1;
        

        return (float)totalPlayerupgradedlevels / (float)totalUpgradelevels;
    }

	public bool IsPlayerAllUpgradeMaxed(){
		return totalPlayerupgradedlevels >= totalUpgradelevels;

	}

	/// <summary>
	/// True only when every track reports itself maxed and the summed levels have reached the
	/// maximum.
	/// </summary>
	public bool IsCurrentTierMaxed()
	{
        bool isMaxedOut = (playerCarrierupgradedata.isMaxoutUpgrade && playerShiledUpgradedata.isMaxoutUpgrade && playerDestroyerupgradedata.isMaxoutUpgrade && playerEconomyupgradedata.isMaxoutUpgrade);
        bool isMaxedUpgraded = GetPlayerCurrentUpgradeLevelRatio() >= 1 ? true : false;
        return (isMaxedOut && isMaxedUpgraded);

    }

	/// <summary>
	/// Uses the carrier record's tier index to pick the tier for all four tracks. It then adds up
	/// each track's threat rating for the level saved in the profile, without building any upgrade
	/// data objects.
	/// </summary>
	public static int TotalUserBaseTR(List<UpgradeTierData> tierlist,PlayerProfile userprofile){

		UpgradeTierData playerTierdata = null;


		int index = userprofile.m_carrierUpgrade.m_tierIndex;

		foreach (UpgradeTierData traverser in tierlist) {
			
			if (traverser.TierIndex == index) {
				
				playerTierdata = traverser;
				break;
			} 

		}
		int remaining = 0;
		remaining = PlayerCarrierUpgradeData.GetCarrierUpgradeThreatRating (playerTierdata.CarrierUpgradeLevels,userprofile.m_carrierUpgrade.m_upgradeLevel);

		remaining += PlayerShieldUpgradeData.GetShieldUpgradeThreatRating (playerTierdata.ShieldUpgradeLevels, userprofile.m_shieldUpgradeData.m_upgradeLevel);

		remaining += PlayerDestroyerUpgradeData.GetDestroyerUpgradeThreatRating (playerTierdata.DestroyerUpgradeLevels, userprofile.m_destroyerUpgrade.m_upgradeLevel);

		remaining += PlayerEconomyUpgradeData.GetEconomyUpgradeThreatRating (playerTierdata.EconomyUpgradeLevels, userprofile.m_economyUpgrade.m_upgradeLevel);

		return remaining;
	}
	
}
