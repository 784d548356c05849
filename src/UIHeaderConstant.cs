using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;

/// <summary>
/// Header bar showing the player's name, level, XP fill and currencies, plus the global navigation
/// and back-arrow toggle.
/// </summary>
public class UIHeaderConstant : BaseUIController
{
	#region public fields
	/// <summary>
	/// Default player pic.
	/// </summary>
	public Texture2D m_defaultPlayerPic;
	/// <summary>
	/// The m_img player xp progression.
	/// </summary>
	public Image m_imgPlayerXpProgression;
	/// <summary>
	/// The m_imgplayer profileimg.
	/// </summary>
	public RawImage m_imgplayerProfileimg;
	/// <summary>
	/// The m_txt player name.
	/// </summary>
	public Text m_txtPlayerName;
	/// <summary>
	/// The m_player level value.
	/// </summary>
	public Text m_txtPlayerLevelValue;

	private CounterIncrementDecrement m_intelCounterAnim;

	public Text m_lblMaxedForVault;


	#region Player Currency Info
	/// <summary>
	/// The m_player grind currency.
	/// </summary>
	public Text m_playerGrindCurrency;
	/// <summary>
	/// The m_player primiun currency.
	/// </summary>
	public Text m_playerPremiunCurrency;
	/// <summary>
	/// The m_player intel.
	/// </summary>
	public Text m_playerIntel;
	#endregion

	/// <summary>
	/// The m_img G lobal navigation.
	/// </summary>
	public Image m_imgGLobalNavigation;
	/// <summary>
	/// The m_img back arrow.
	/// </summary>
	public Image m_imgBackArrow;
	/// <summary>
	/// The m_img alert.
	/// </summary>
	public Image m_imgAlert;

	public GameObject globalNavigationObj;
	public GameObject headerObj;
	#endregion

	public override void OnEnable ()
	{
		base.OnEnable ();
		// This subscription follows enable and disable. The two subscriptions made in Start are
		// removed only in OnDestroy, so those keep firing while the header is disabled.
		MessageManagerScript.RefreshPlayerProfileEventList += SetAllUIInfo;
		// During the FTUE the navigation button is disabled and drawn at half alpha. Nothing in
		// this class enables it again.
		if (TutorialManager.Get != null && TutorialManager.Get.CurrentState () < TutorialManager.TutorialState.FTUE_DONE) {
			globalNavigationObj.GetComponent<Button> ().interactable = false;
			Color _tempCol = m_imgGLobalNavigation.color;
			_tempCol.a = 0.5f;
			m_imgGLobalNavigation.color = _tempCol;
		}
	}

	/// <summary>
	/// Start call.
	/// </summary>
	public override void Start ()
	{
		base.Start ();
		m_intelCounterAnim = m_playerIntel.GetComponent<CounterIncrementDecrement> ();
		m_imgGLobalNavigation.gameObject.SetActive (true);
		m_imgBackArrow.gameObject.SetActive (false);

		MessageManagerScript.IntellCollectButtonClickEvent += IntelCollectButtonEventFromHomeScreen;
		MessageManagerScript.UIHeaderShowHideStateEvent += SetHeaderShowState;
	}

	void OnDisable(){
		MessageManagerScript.RefreshPlayerProfileEventList -= SetAllUIInfo;
	}

	void OnDestroy(){
		MessageManagerScript.IntellCollectButtonClickEvent -= IntelCollectButtonEventFromHomeScreen;
		MessageManagerScript.RefreshPlayerProfileEventList -= SetAllUIInfo;
		MessageManagerScript.UIHeaderShowHideStateEvent -= SetHeaderShowState;
	}

	/// <summary>
	/// Update call.
	/// </summary>
	void Update ()
	{
		base.Update ();
	}

	/// <summary>
	/// On global navigation button click.
	/// </summary>
	public void GlobalNavigationBtnClicked ()
	{
		if (TutorialManager.Get != null) {
			if(!GlobalManager.Get.m_playerProfile.PlayerData.IsBaseVisited){
				// Visiting the base advances the tutorial only while the base is unvisited and the
				// tutorial sits on one of these four S7 messages.
				if (TutorialManager.Get.CurrentState () == TutorialManager.TutorialState.S7_SHOW_CARRIER_MSG ||
					TutorialManager.Get.CurrentState () == TutorialManager.TutorialState.S7_SHOW_DESTROYER_MSG||
					TutorialManager.Get.CurrentState () == TutorialManager.TutorialState.S7_SHOW_ECONOMY_MSG||
					TutorialManager.Get.CurrentState () == TutorialManager.TutorialState.S7_SHOW_SHIELD_MSG){
					TutorialManager.Get.SetNextState ();
				}
			}
			// The visited flag is saved locally and pushed to the game data so it survives a
			// restart.
			if (TutorialManager.Get.IsFtueBaseVisitComplete ()) {
				GlobalManager.Get.m_playerProfile.PlayerData.IsBaseVisited = true;
				GlobalManager.Get.m_playerProfile.SavePlayerFTUEState ();
				AsyncController.Instance.UpdatePlayerGameData ();
			}
			if (GlobalManager.Get.m_playerProfile.PlayerData.IsPvpFtueVisited
			   && GlobalManager.Get.m_playerProfile.PlayerData.IsCarrierVisited
			   && GlobalManager.Get.m_playerProfile.PlayerData.IsDestroyerVisited
			   && GlobalManager.Get.m_playerProfile.PlayerData.IsShieldVisited
			   && GlobalManager.Get.m_playerProfile.PlayerData.IsEconomyVisited) {
				// The tutorial is ended only once every listed area has been visited.
				TutorialManager.Get.Suicide ();
			}
		}
		// The navigation icon showing means forward navigation, which clears the popup history
		// before opening. Otherwise the back arrow is showing and the top popup is closed.
		if (m_imgGLobalNavigation.IsActive ()) {
			PopupController.Instance.popUpHistory.Clear ();
			PopupController.Instance.ActivatePopup ("GlobalNavigationPopup", null, SlideFrom.RIGHTSIDE);
		} else {
			PopupController.Instance.DeactivatePopup ();
		}
		AudioController.Instance.PlayUISound ("button_click");
		AudioController.Instance.PlayUISound ("transition_short");
	}

	/// <summary>
	/// Sets all UI info.
	/// </summary>
	public override void SetAllUIInfo ()
	{
		base.SetAllUIInfo ();
		if (m_playerGrindCurrency) {
			m_playerGrindCurrency.text = GetPlayerGrindCurrency ().ToUnit (2f);
		}
		if (m_playerPremiunCurrency) {
			m_playerPremiunCurrency.text = GetPlayerPremiumCurrency ().ToUnit (2f);
		}
		if (m_playerIntel) {
			m_playerIntel.text = GetPlayerIntel ().ToUnit(2f);
		}
		if (m_uiManagerRef.IsPlayerMaxIntelLimitReached ()) {
			if (m_lblMaxedForVault) {
				m_lblMaxedForVault.enabled = true;
			}
		} else {
			if (m_lblMaxedForVault) {
				m_lblMaxedForVault.enabled = false;
			}
		}
		SetProfileInfo ();
	}

	/// <summary>
	/// Sets the profile info.
	/// </summary>
	private void SetProfileInfo ()
	{
		if (m_txtPlayerName) {
			m_txtPlayerName.text = AsyncController.Instance.M_Name;
		}
		if (m_txtPlayerLevelValue) {
			// Level 0 is displayed as 1.
			m_txtPlayerLevelValue.text = GlobalManager.Get.m_playerProfile.PlayerData.Level == 0 ? "1":GlobalManager.Get.m_playerProfile.PlayerData.Level.ToString();
		}
		#region Player Profile Pic
		m_imgplayerProfileimg.texture = m_defaultPlayerPic;

		#endregion
		// Fill is the fraction of XP earned within the current level. With XP for level-1 at 100,
		// for level at 300 and XPAmount 200, the fill is (200-100)*(1/200) = 0.5. Zero XP always
		// gives an empty bar.
		var _currentLevelXP = GlobalManager.Get.m_dataWarehouse.PlayerDataManager.GetXPForLevel (GlobalManager.Get.m_playerProfile.PlayerData.Level - 1);
		var _requiredXpToComplete = GlobalManager.Get.m_dataWarehouse.PlayerDataManager.GetXPForLevel (GlobalManager.Get.m_playerProfile.PlayerData.Level) - _currentLevelXP;
		m_imgPlayerXpProgression.fillAmount = GlobalManager.Get.m_playerProfile.PlayerData.XPAmount == 0 ? 0 :(GlobalManager.Get.m_playerProfile.PlayerData.XPAmount - _currentLevelXP) * (1.0f/_requiredXpToComplete);
	}

	/// <summary>
	/// Gets the name of the player.
	/// </summary>
	/// <returns>The player name.</returns>
	string GetPlayerName(){
		return GlobalManager.Get.m_playerProfile.PlayerName;
	}
	/// <summary>
	/// Gets the player level.
	/// </summary>
	/// <returns>The player level.</returns>
	int GetPlayerLevel(){
		return GlobalManager.Get.m_playerProfile.PlayerData.Level;
	}

	/// <summary>
	/// Gets the player xp.
	/// </summary>
	/// <returns>The player xp.</returns>
	int GetPlayerXP(){
		return GlobalManager.Get.m_playerProfile.PlayerData.XPAmount;
	}

	/// <summary>
	/// Gets the player grind currency.
	/// </summary>
	/// <returns>The player grind currency.</returns>
	int GetPlayerGrindCurrency(){
		return GlobalManager.Get.m_playerProfile.Wallet.GrindCurrency;
	}
	/// <summary>
	/// Gets the player premium currency.
	/// </summary>
	/// <returns>The player premium currency.</returns>
	int GetPlayerPremiumCurrency(){
		return GlobalManager.Get.m_playerProfile.Wallet.PremiumCurrecny;
	}

	/// <summary>
	/// Gets the player intel.
	/// </summary>
	/// <returns>The player intel.</returns>
	int GetPlayerIntel(){
		return GlobalManager.Get.m_playerProfile.Wallet.IntelCurrency;
	}

	/// <summary>
	/// Intels the collect button event from home screen.
	/// </summary>
	private void IntelCollectButtonEventFromHomeScreen()
	{
		IntelCollectedAnimation();
	}

	/// <summary>
	/// Intels the collected animation.
	/// </summary>
	private void IntelCollectedAnimation()
	{
		int newCollectedValue = 0;
		int numberToAdd=0;

		newCollectedValue = GetPlayerIntel();

		if (GlobalManager.Get.m_playerProfile.m_uncollectedIntel+GlobalManager.Get.m_playerProfile.Wallet.IntelCurrency >= 
			GlobalManager.Get.m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor (GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).VaultCapacity) {
			// Intel + (capacity - Intel) equals the vault capacity, so the target total is capped
			// there. With intel 80, uncollected 50 and capacity 100, the target is 100. With 30
			// and 20, the sum 50 is used below.
			numberToAdd = GlobalManager.Get.m_playerProfile.Wallet.IntelCurrency + (GlobalManager.Get.m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor (GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).VaultCapacity - GlobalManager.Get.m_playerProfile.Wallet.IntelCurrency);
		} else {
			numberToAdd = Convert.ToInt32 (GlobalManager.Get.m_playerProfile.m_uncollectedIntel + GlobalManager.Get.m_playerProfile.Wallet.IntelCurrency);
		}

		// numberToAdd is passed as the final total, and the difference is what the counter climbs
		// by.
		StartCoroutine(NumberAnimation(m_playerIntel,newCollectedValue,numberToAdd, numberToAdd - newCollectedValue,0.5f));
	}



	/// <summary>
	/// Ons the update global navigation.
	/// </summary>
	/// <param name="val">If set to <c>true</c> value.</param>
	public void OnUpdateGlobalNavigation(bool val){
		if (val) {
			m_imgBackArrow.gameObject.SetActive (true);
			m_imgGLobalNavigation.gameObject.SetActive (false);
		} else {
			m_imgBackArrow.gameObject.SetActive (false);
			m_imgGLobalNavigation.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Toggles the alert button on if new mission arrives.
	/// </summary>
	/// <param name="_onOrOffValue">If set to <c>true</c> on or off value.</param>
	public void ToggleAlert(bool _onOrOffValue){
		m_imgAlert.enabled = _onOrOffValue;
	}

	/// <summary>
	/// Ons the grind go to i a p.
	/// </summary>
	public void GoToIAP(){
		AudioController.Instance.PlayUISound ("button_click");
		GlobalManager.Get.SendRGAIAPEntry (GlobalManager.Get.EntryScreenforIapRGA);
		SmartIAPPopup popRef = (SmartIAPPopup)PopupController.Instance.ActivatePopup ("SmartIAPPopup",null,SlideFrom.RIGHTSIDE);
		popRef.SetPopupInfo();
	}

	public void SetHeaderShowState(bool globalnavigator,bool hud){
		globalNavigationObj.SetActive (globalnavigator);
		headerObj.SetActive (hud);
	}

	/// <summary>
	/// Counts the number shown in the text up from the start amount to the amount.
	/// </summary>
	/// <param name="textcomp">Text to update.</param>
	/// <param name="startAmt">Start amount.</param>
	/// <param name="amount">Final amount.</param>
	/// <param name="difference">Difference between both amounts.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="completeCallback">Called when the count is done.</param>
	private IEnumerator NumberAnimation(Text textcomp, int startAmt, int amount, int difference, float duration, Action completeCallback = null)
	{
		// Step is difference divided by the frames in duration. A difference of 300 over 0.5 s at
		// 60 fps gives 30 frames and a step of 10. The step is at least 1, and when startAmt
		// already reaches amount, only the final text is set.
		while (startAmt < amount) {
			int numberofupdates = Mathf.RoundToInt (duration / Time.deltaTime);
			int step = Mathf.RoundToInt (difference / numberofupdates);
			int incrementdelta = step <= 0 ? 1 : step;
			startAmt += incrementdelta;
			textcomp.text = startAmt.ToString ();
			yield return null;
		}
		// The last step can overshoot, so the exact final amount is written after the loop.
		textcomp.text = amount.ToString ();
		if (completeCallback != null) {
			completeCallback ();
		}
	}
}
