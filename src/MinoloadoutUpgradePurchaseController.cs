/*
 * Runs the purchase panel for one weapon upgrade slot. MessageManagerScript events supply the
 * selected upgrade, and the UpgradeStateChanged setter then switches the panel between cost
 * buttons, a skip timer slider, and an info text. Grind purchases with a timer record a pending
 * upgrade, and Update draws its progress on the slider. Premium purchases and grind purchases with
 * no timer apply the upgrade at once, and the skip button spends premium currency to end a pending
 * timer. m_uiManagerRef and m_weaponLoadOutForUpgrades are used without null checks, so they must
 * be assigned before any handler runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class MinoloadoutUpgradePurchaseController : MonoBehaviour {

	/// <summary>
	/// Backing field for UpgradeStateChanged; writing it directly would skip the panel redraw.
	/// </summary>
	private UpgradeState m_upgradeStateForPurchasePanelInfo;

	public Slider m_SkipSlider;

	public Text m_upgradePropName;
	public Image m_upgradeIcon;
	public Text m_upgradeAmount;
	public Text m_infoPanelTxt;

	[HideInInspector]
	public WeaponLoadout m_weaponLoadOutForUpgrades;

	private eUprgradableProps m_WeaponPropertyType;

	private UpgradeContainer m_upgradeData;

	/// <summary>
	/// Every assignment, even of the same state, calls SetCurrencyContainers, so m_upgradeData,
	/// m_WeaponPropertyType and m_RegtimerKey must already hold the current upgrade when this is
	/// set.
	/// </summary>
	public UpgradeState UpgradeStateChanged {
		get { return m_upgradeStateForPurchasePanelInfo; }
		set {
			m_upgradeStateForPurchasePanelInfo = value;
			SetCurrencyContainers ();
		}
	}


	public CurrencyContainer m_grindCurrencycontainer;
	public CurrencyContainer m_premiumCurrencycontainer;
	public CurrencyContainer m_skipCurrencycontainer;

	public GameObject m_infoTextBoxPanel;

	public GameObject m_topPanel;
	public GameObject m_grindCurrencycontainerParent;
	public GameObject m_premiumCurrencycontainerParent;
	public GameObject m_skipCurrencycontainerParent;

	[HideInInspector]
	public UIManager m_uiManagerRef;

	/// <summary>
	/// Handlers are attached here and detached in OnDisable, so the panel reacts to messages only
	/// while it is enabled.
	/// </summary>
	void OnEnable() {
		MessageManagerScript.RefreshPurchaseInfo += OnWeaponUpgradeCompleteViaGrind;
		MessageManagerScript.RefreshWeaponUpgradePruchaseInfoPanel += OnWeaponUpgradeClick;
		MessageManagerScript.RefreshToUnlockUpgrades += Initialize;
	}

	/// <summary>
	/// Puts the panel in its idle state: the top panel and all currency parents are hidden and only
	/// the info text shows, either the maxed text or a prompt to pick an upgrade.
	/// </summary>
	public void Initialize () {
		m_topPanel.SetActive (false);
		m_infoTextBoxPanel.SetActive (true);

		m_grindCurrencycontainerParent.SetActive (false);
		m_premiumCurrencycontainerParent.SetActive (false);
		m_skipCurrencycontainerParent.SetActive (false);

		if(m_uiManagerRef.CheckForMaxedUpgrade(m_weaponLoadOutForUpgrades))
		m_infoPanelTxt.text = ScriptLocalization.Get("key_miniloadoutPurchaseInfo_maxed");
		else m_infoPanelTxt.text = ScriptLocalization.Get("key_miniloadoutPurchaseInfo_selectUpgrade");
	}

	#region  TimeDependent Functionalities
	/// <summary>
	/// An empty key means no timer is being tracked; Update and the Pending case both test for
	/// this.
	/// </summary>
	private string m_RegtimerKey = "";
	private bool m_timerActivated = false;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		if(!string.IsNullOrEmpty (m_RegtimerKey)) {
			// Slider shows the elapsed fraction of the timer, for example a 600 second timer with
			// 150 seconds left gives 1 - 150/600 = 0.75.
			m_SkipSlider.value = 1f - (AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds (m_RegtimerKey) / m_upgradeData.TimerAndSkip.TimeInSeconds);
		}

	}
	#endregion



	/// <summary>
	/// A maxed upgrade falls back to the idle layout; otherwise the timer key, data and property
	/// type are stored before the state is assigned, because the setter reads them.
	/// </summary>
	void OnWeaponUpgradeClick ( MiniloadOutPurchasePanelInfo _purchasePanelInfo) {
		if(_purchasePanelInfo.m_upgradeStatus == UpgradeState.Maxed) {
			Initialize ();
		}else {
			m_topPanel.SetActive (true);
			// An empty key here stops Update from moving the slider.
			m_RegtimerKey = _purchasePanelInfo.m_registerTimerKey;

			m_upgradeData = _purchasePanelInfo.m_upgradeData;
			m_WeaponPropertyType = _purchasePanelInfo.m_typeOgUpgrade;
			// Label is the upgrade name followed by ": value" wrapped in the green colour.
			m_upgradePropName.text = m_uiManagerRef.GetUpgradeName (_purchasePanelInfo.m_typeOgUpgrade) + " " + SingletonManager <ColorManager>.Get.SetColor (SingletonManager <ColorManager>.Get.Green_Color , ": " + _purchasePanelInfo.m_upgradeData.UpgradeDisplayValue.ToString ());
			m_upgradeIcon.sprite = m_uiManagerRef.GetUpgradePopertyIcon (_purchasePanelInfo.m_typeOgUpgrade);
			UpgradeStateChanged = _purchasePanelInfo.m_upgradeStatus;
		}
	}


	private void SetCurrencyContainers () {

		switch(UpgradeStateChanged) {
		case UpgradeState.Available:

			m_infoTextBoxPanel.SetActive (false);
			m_grindCurrencycontainerParent.SetActive (true);
			m_premiumCurrencycontainerParent.SetActive (true);
			m_skipCurrencycontainerParent.SetActive (false);

			m_grindCurrencycontainer.transform.parent.gameObject.SetActive (true);
			m_premiumCurrencycontainer.transform.parent.gameObject.SetActive (true);
			m_SkipSlider.transform.parent.gameObject.SetActive (false);
			
			// Both buttons price the same Cost, but each parent's CurrencyPriority list picks the
			// currency, so the grind and premium buttons can show different currencies for one
			// upgrade.
			CurrencyItem tempgrindCurency = m_uiManagerRef.GetCurrencyItem (m_upgradeData.Cost, m_grindCurrencycontainer.transform.parent.GetComponent<CurrencyPriority>().LstCurrencyPriority);
			m_grindCurrencycontainer.ShowCurrency (tempgrindCurency.type, tempgrindCurency.value, true);

			CurrencyItem tempPremiumCurency =  m_uiManagerRef.GetCurrencyItem (m_upgradeData.Cost, m_premiumCurrencycontainer.transform.parent.GetComponent<CurrencyPriority>().LstCurrencyPriority);
			m_premiumCurrencycontainer.ShowCurrency (tempPremiumCurency.type,tempPremiumCurency.value, true);
			break;

		case UpgradeState.NotAvailable:
			m_infoPanelTxt.text = ScriptLocalization.Get("key_miniloadoutPurchaseInfo_notAvailable");
			m_infoTextBoxPanel.SetActive (true);

			m_grindCurrencycontainerParent.SetActive (false);
			m_premiumCurrencycontainerParent.SetActive (false);
			m_skipCurrencycontainerParent.SetActive (false);
			break;

		case UpgradeState.Completed:

			m_infoPanelTxt.text = ScriptLocalization.Get("key_miniloadoutPurchaseInfo_completed");
			m_infoTextBoxPanel.SetActive (true);
			m_grindCurrencycontainerParent.SetActive (false);
			m_premiumCurrencycontainerParent.SetActive (false);
			m_skipCurrencycontainerParent.SetActive (false);
			break;

		case UpgradeState.Pending:

			// The skip layout appears only when the loadout holds a non-empty pending entry at
			// this property's index; if not, the panels are left as they were.
			if(!string.IsNullOrEmpty (m_weaponLoadOutForUpgrades.PendingWeaponUpgrades.AllUpgrades [(int)m_WeaponPropertyType]))
			{
				m_infoTextBoxPanel.SetActive (false);
				m_grindCurrencycontainerParent.SetActive (true);
				m_premiumCurrencycontainerParent.SetActive (true);
				m_skipCurrencycontainerParent.SetActive (true);

				m_grindCurrencycontainer.transform.parent.gameObject.SetActive (false);
				m_premiumCurrencycontainer.transform.parent.gameObject.SetActive (false);
				m_SkipSlider.transform.parent.gameObject.SetActive (true);

				// The skip price comes from the seconds remaining at the moment the state is set
				// and is not recomputed in Update.
				if(!string.IsNullOrEmpty (m_RegtimerKey))
				m_skipCurrencycontainer.ShowCurrency (eCurrencyType.PREMIUM, m_uiManagerRef.GetSkipTimerCost (AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds (m_RegtimerKey)), false);
			}
			break;

		case UpgradeState.Maxed:

			m_infoPanelTxt.text = ScriptLocalization.Get ("key_miniloadoutPurchaseInfo_maxed");
			m_infoTextBoxPanel.SetActive (true);
			m_grindCurrencycontainerParent.SetActive (false);
			m_premiumCurrencycontainerParent.SetActive (false);
			m_skipCurrencycontainerParent.SetActive (false);

			break;
		}
	}




	void OnDisable() {

		MessageManagerScript.RefreshToUnlockUpgrades -= Initialize;
		MessageManagerScript.RefreshPurchaseInfo -= OnWeaponUpgradeCompleteViaGrind;
		MessageManagerScript.RefreshWeaponUpgradePruchaseInfoPanel -= OnWeaponUpgradeClick;
	}


	/// <summary>
	/// If the player cannot afford the skip, the popup gets this method as its callback so it can
	/// be retried. On success the currency is spent, the timer is removed, the pending key becomes
	/// the applied upgrade and the panel shows Completed.
	/// </summary>
	public void OnSkipTimerBtnclicked () {

		AudioController.Instance.PlayUISound ("button_click");
		CurrencyItem tempercurrency = m_skipCurrencycontainer.GetCurrencyItem ();
		if (!SingletonManager <GlobalManager>.Get.m_playerProfile.CanBuy (tempercurrency)) {
			PopupController.Instance.ActivateInsufficientCurrencyPopup (tempercurrency, OnSkipTimerBtnclicked);
		} else {
			SingletonManager <GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase (tempercurrency);
			// Read from the pending list before the calls below, because the same value is passed
			// both to the removal of the pending key and to setting the applied key.
			string propertyValue = m_weaponLoadOutForUpgrades.PendingWeaponUpgrades.AllUpgrades [(int)m_WeaponPropertyType];

			AsyncController.Instance.m_timeManager.RemoveTimerForKey (m_RegtimerKey);
			SingletonManager <GlobalManager>.Get.m_playerProfile.RemovePendingUpgradeKeyForWeapon (m_weaponLoadOutForUpgrades.WeaponKey, propertyValue, m_WeaponPropertyType);
			SingletonManager <GlobalManager>.Get.m_playerProfile.SetUpgradeKeyForWeapon (m_weaponLoadOutForUpgrades.WeaponKey, propertyValue, m_WeaponPropertyType);

			m_uiManagerRef.toshowWeaponScanlines = true;

			UpgradeStateChanged = UpgradeState.Completed;

			if(m_upgradeData != null) {


				MessageManagerScript.OnUpgradeStateChange (m_upgradeData.Key);
			}
			MessageManagerScript.OnRefreshWeaponUpgradePowerInfoPanel (string.Empty);
			MessageManagerScript.WeaponVehicleUpgradeComplete ();
			// Stage number is the upgrade index plus 2, so index 0 is reported as stage "2".
			SendRGAAssetWeaponUpgrade (m_upgradeData.Index + 2, false, tempercurrency);
		}
	}

	/// <summary>
	/// Advances the tutorial if it is waiting on the purchase popup and otherwise clears its
	/// prompts. The grind cost is then charged, and the upgrade either starts a timer or is applied
	/// at once, depending on TimeInSeconds.
	/// </summary>
	public void OnPurchaseViaGrindRegisterTimer () {

		if (SingletonManager <TutorialManager>.Get != null)
		{
			if (SingletonManager <TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S5_PURCHASE_POPUP)
			{
				SingletonManager <TutorialManager>.Get.SetNextState();
			}
			else
			{
				SingletonManager <TutorialManager>.Get.ClearCTAs();
			}
		}

		AudioController.Instance.PlayUISound("purchased");
		CurrencyItem tempercurrency = m_grindCurrencycontainer.GetCurrencyItem ();
		if (!SingletonManager <GlobalManager>.Get.m_playerProfile.CanBuy (tempercurrency)) {
			PopupController.Instance.ActivateInsufficientCurrencyPopup (tempercurrency, OnPurchaseViaGrindRegisterTimer);
		} else {
			SingletonManager <GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase (tempercurrency);
			if(m_upgradeData != null) {
				// Comma-joined weapon key, upgrade key and property name, passed on with the timer
				// registration message.
				string upgradeExtraInfoForTimer = m_weaponLoadOutForUpgrades.WeaponKey + "," + m_upgradeData.Key + "," + m_WeaponPropertyType.ToString ();

				if(m_upgradeData.TimerAndSkip.TimeInSeconds > 0) {
					// The key stored here and the one registered below are built from the same
					// string, so Update, the Pending case and the skip button all find this timer.
					m_RegtimerKey = LocalPushNotificationManager.Type.Weapon.ToString() + "|" + upgradeExtraInfoForTimer;
					SingletonManager <GlobalManager>.Get.m_playerProfile.SetPendingUpgradeKeyForWeapon (m_weaponLoadOutForUpgrades.WeaponKey, m_upgradeData.Key, m_WeaponPropertyType);
					// When the timer ends, the time manager is given
					// m_uiManagerRef.WeaponUpgradeComplete to call.
					AsyncController.Instance.m_timeManager.RegisterTimeEvent (LocalPushNotificationManager.Type.Weapon.ToString() + "|" + upgradeExtraInfoForTimer, m_uiManagerRef.WeaponUpgradeComplete, TimerManager.eUnitType.SECONDS, (float)m_upgradeData.TimerAndSkip.TimeInSeconds, false);
					MessageManagerScript.OnWeaponUpgradeTimerRegistered (m_upgradeData.Key, upgradeExtraInfoForTimer);

					UpgradeStateChanged = UpgradeState.Pending;
				}else {
					// No timer, so the upgrade is applied straight away and the same completion
					// messages as a premium purchase are sent.
					SingletonManager <GlobalManager>.Get.m_playerProfile.SetUpgradeKeyForWeapon (m_weaponLoadOutForUpgrades.WeaponKey, m_upgradeData.Key, m_WeaponPropertyType);

					m_uiManagerRef.toshowWeaponScanlines = true;
					MessageManagerScript.OnUpgradeStateChange (m_upgradeData.Key);
					UpgradeStateChanged = UpgradeState.Completed;
					MessageManagerScript.OnRefreshWeaponUpgradePowerInfoPanel (string.Empty);
					MessageManagerScript.WeaponVehicleUpgradeComplete ();
				}

			}

			SendRGAAssetWeaponUpgrade (m_upgradeData.Index + 2, true, tempercurrency);

		}
	}

	/// <summary>
	/// Handles RefreshPurchaseInfo: marks the upgrade Completed and broadcasts the same refresh and
	/// completion messages as the purchase paths.
	/// </summary>
	void OnWeaponUpgradeCompleteViaGrind() {
		UpgradeStateChanged = UpgradeState.Completed;
		MessageManagerScript.OnRefreshWeaponUpgradePowerInfoPanel (string.Empty);
		MessageManagerScript.WeaponVehicleUpgradeComplete ();
	}

	/// <summary>
	/// Premium purchase never starts a timer; once the cost is charged, the upgrade key is set and
	/// the panel goes straight to Completed.
	/// </summary>
	public void OnPurchaseViaPremium () {

		if (SingletonManager <TutorialManager>.Get != null)
		{
			if (SingletonManager <TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S5_PURCHASE_POPUP)
			{
				SingletonManager <TutorialManager>.Get.SetNextState();
			}
			else
			{
				SingletonManager <TutorialManager>.Get.ClearCTAs();
			}
		}

		AudioController.Instance.PlayUISound("purchased");
		CurrencyItem tempercurrency = m_premiumCurrencycontainer.GetCurrencyItem ();
		if (!SingletonManager <GlobalManager>.Get.m_playerProfile.CanBuy (tempercurrency)) {
			PopupController.Instance.ActivateInsufficientCurrencyPopup (tempercurrency, OnPurchaseViaPremium);
		} else {
			SingletonManager <GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase (tempercurrency);

			if(m_upgradeData != null) {
				SingletonManager <GlobalManager>.Get.m_playerProfile.SetUpgradeKeyForWeapon (m_weaponLoadOutForUpgrades.WeaponKey, m_upgradeData.Key, m_WeaponPropertyType);
				UpgradeStateChanged = UpgradeState.Completed;
				MessageManagerScript.OnUpgradeStateChange (m_upgradeData.Key);
				MessageManagerScript.OnRefreshWeaponUpgradePowerInfoPanel (string.Empty);
				MessageManagerScript.WeaponVehicleUpgradeComplete ();
			}
			SendRGAAssetWeaponUpgrade (m_upgradeData.Index + 2, true, tempercurrency);
		}
	}

	/*
	 * Upgrade, class type, upgrade name, upgrade level, speedup (yes/no), weapon’s power rating, player level, farthest mission complete (boss), farthest mission complete (win mission), upgrade menu source (“miniloadout” or “mastery”)
	 * */
	private void SendRGAAssetWeaponUpgrade ( int stageno , bool skiptimer, CurrencyItem item ) {
		// Fields follow the list above: Param_4 is "SkipTimer" when skiptimer is true and the
		// literal text "null" otherwise.
		RGAEvent newEvent = new RGAEvent ();
		newEvent.EventName = "Asset_Upgrade";
		newEvent.Param_0 = "Weapon";
		newEvent.Param_1 = m_weaponLoadOutForUpgrades.WeaponKey;
		newEvent.Param_2 = m_WeaponPropertyType.ToString ();
		newEvent.Param_3 = string.Empty + stageno;
		newEvent.Param_4 = skiptimer ? "SkipTimer" : "null";
		// Power rating is looked up for the weapon with the loadout's current upgrade set.
		newEvent.Param_5 = string.Empty + SingletonManager <GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade (m_weaponLoadOutForUpgrades.WeaponKey, m_weaponLoadOutForUpgrades.WeaponUpgrades.AllUpgrades).ThreatRating;
		newEvent.Param_6 =string.Empty + (SingletonManager <GlobalManager>.Get.m_playerProfile.PlayerData.Level);
		newEvent.Param_7 = SingletonManager <GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
		newEvent.Param_8 = SingletonManager <GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
		newEvent.Param_9 = "MiniLoadOut";
		newEvent.Param_10 = "Sink";

		// Grind, intel and premium map to currency IDs "1", "2" and "3"; any other type leaves the
		// currency fields unset.
		switch(item.type) {
		case eCurrencyType.GRIND:
			newEvent.currencyID = "1";
			newEvent.currencyAmount = string.Empty + item.value;
			newEvent.accountBalance = string.Empty + SingletonManager <GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency;
			break;

		case eCurrencyType.INTEL:
			newEvent.currencyID = "2";
			newEvent.currencyAmount = string.Empty + item.value;
			newEvent.accountBalance = string.Empty + SingletonManager <GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
			break;

		case eCurrencyType.PREMIUM:
			newEvent.currencyID = "3";
			newEvent.currencyAmount = string.Empty + item.value;
			newEvent.accountBalance = string.Empty + SingletonManager <GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny;
			break;
		}
		newEvent.SendEvent ();
	}

}
