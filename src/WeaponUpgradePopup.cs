/*
 * A popup that shows one upgradable property of one weapon and lets the player buy a timed
 * upgrade, buy an instant upgrade, or skip a running timer. SetPopupInfo must run before Start,
 * because Start uses the stored key to look up the weapon data and the loadout, records the
 * weapon's lock level, and builds the UI. SetUpgradePopup shows one of four containers (maxed,
 * pending with skip timer, gated, or buy). It runs again after each purchase and whenever
 * WeaponUpgradeCompleteEventList reports a matching completion. While a timer is pending, Update
 * refreshes the countdown, progress slider and skip cost every frame. Each purchase charges the
 * player, changes the profile's upgrade keys and sends an Asset_Upgrade analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using static TimerManager;

using I2.Loc;
using DG.Tweening;

public class WeaponUpgradePopup: PopUp
{
	/// <summary>
	/// This is assigned in Start by finding the object named "UIManager". Every refresh method
	/// depends on it.
	/// </summary>
	private UIManager m_uiManagerRef = null;
	public Text m_txtCloseMsg = null;

	public Text m_txtWeaponName = null;

	public Text m_txtMaxTR = null;
	public Text m_LabelMaxed = null;
	public Text m_txtPower;
	public Image[] m_UpgradeLevelIndicatiors = null;
	public Text m_txtUpgradeName = null;

	public Text m_CrUvalue = null;
	public Image m_Symbol = null;
	public Text m_NextUValue = null;
	public Text m_txtUpgradeDesc = null;
    public Text m_txtAffectedValue = null;

	//configure for gate,maxed,upgrade, skip container 

	public Transform m_MaxedCont = null;
	public Text m_txtMaxed = null;
	public Text m_MaxedDesc = null;

	public Transform m_GatedCont = null;
	public Text m_txtGated = null;
	public Text m_GatedDesc = null;
	public Transform m_UpgradeCont = null;

	public Button m_UpleftBtn = null;
	public Transform m_UpleftBtnCurrencyContainer = null;
    public Button m_UprightBtn = null;
	public Transform m_UprightBtnCurrencyContainer = null;
    public DOTweenAnimation m_UprightWhiteCTA = null;

    public Text m_txtInstantUpgrade = null;

	public Transform m_SkipCont = null;
	public Slider m_SkipSlider = null;
	public Text m_txtSkipTimerValue = null;
	public Text m_txtUpgrading = null;
	public Transform m_SkipBtnCurrencyContainer = null;
	public Text m_txtSkipTimer = null;
	public Button m_SkipTimerRightBtn = null;
    public DOTweenAnimation m_SkipTimerWhiteCTA = null;

	private WeaponData m_CurrentWeaponData = null;
	private WeaponLoadout m_SelectedWeaponLoadOut = null;
	/// <summary>
	/// CheckForPendingUpgrade builds this as the Weapon notification type, then "|", then
	/// "weaponKey,pendingKey,prop". This is the same layout UpContLeftBtnclicked registers, so
	/// Update and SkipTimerBtnclicked address the same timer.
	/// </summary>
	private string m_RegtimerKey = string.Empty;
	/// <summary>
	/// This is true only while the property has a pending upgrade, and it gates the per-frame work
	/// in Update.
	/// </summary>
	private bool m_TimerActivated = false;
	/// <summary>
	/// This is the full timer length of the pending upgrade, used as the slider's denominator.
	/// </summary>
	private int m_SkipTimeInseconds = 0;

	/// <summary>
	/// This is recomputed on every SetUpgradePopup call and compared with
	/// m_WeaponLevelLockOnEnabling, which is captured once in Start. A difference means the lock
	/// level changed while the popup was open.
	/// </summary>
	private int m_WeaponLevelLock = -1;
	private int m_WeaponLevelLockOnEnabling = -1;
	/// <summary>
	/// This and m_WeaponProp come from SetPopupInfo and select which weapon and property the whole
	/// popup works on.
	/// </summary>
	private string m_WeaponKey = string.Empty;
	private eUprgradableProps m_WeaponProp = eUprgradableProps.None;

	private CurrencyContainer UpLeftCurrContainer;
	private CurrencyContainer UpRightCurrContainer;
	private CurrencyContainer SkipRightCurrContainer;

	/// <summary>
	/// This is reported as the entry page in the analytics event.
	/// </summary>
	private string m_fromScreen = string.Empty;
	#region Monobehaviour

	public WeaponUpgradePopup () : base ()
	{
	}

	public override void Awake ()
	{
		base.Awake ();
	}

	public override void Start()
	{
        base.Start ();
		m_uiManagerRef = GameObject.Find ("UIManager").GetComponent<UIManager> ();
        UpLeftCurrContainer = m_UpleftBtnCurrencyContainer.GetComponent<CurrencyContainer> ();
        UpRightCurrContainer = m_UprightBtnCurrencyContainer.GetComponent<CurrencyContainer>();
		SkipRightCurrContainer = m_SkipBtnCurrencyContainer.GetComponent<CurrencyContainer> ();
		// These lookups use m_WeaponKey, so SetPopupInfo has to be called before Start runs.
		m_CurrentWeaponData = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey (m_WeaponKey);
		m_SelectedWeaponLoadOut = SingletonManager<GlobalManager>.Get.m_playerProfile.GetWeaponLoadoutForKey (m_WeaponKey);
		m_WeaponLevelLockOnEnabling = m_uiManagerRef.GetWeaponLockedAtLevel( m_CurrentWeaponData, m_SelectedWeaponLoadOut);
		InitTextColors ();
		SetUpgradePopup ();
		// OnDestroy removes this subscription again, so a completion reported elsewhere refreshes
		// only a popup that is still alive.
		MessageManagerScript.WeaponUpgradeCompleteEventList += WeaponUpgradeCompleted;
	}

	public override void  Update ()
	{
		if (m_TimerActivated) {
			float RemainingTimeInSeconds = AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds (m_RegtimerKey);
			m_txtSkipTimerValue.text = m_uiManagerRef.GetFormatedTime (RemainingTimeInSeconds);
			// Dividing a float by the int gives float division. For example, with 600 s total and
			// 150 s remaining, the slider shows 1 - 0.25 = 0.75.
			m_SkipSlider.value = 1f - (RemainingTimeInSeconds / m_SkipTimeInseconds);
			// The skip price is recalculated from the remaining time every frame, so the displayed
			// cost follows the countdown.
			SkipRightCurrContainer.ShowCurrency (eCurrencyType.PREMIUM, m_uiManagerRef.GetSkipTimerCost (RemainingTimeInSeconds), false);
		}
        base.Update ();
	}

	#endregion
	public void OnEnable ()
	{

	}

	public  void OnDisable ()
	{

	}

	#region member_methods

	private void InitTextColors ()
	{
		m_txtMaxed.color = SingletonManager<ColorManager>.Get.Green_Color;
		m_txtGated.color = SingletonManager<ColorManager>.Get.Grey_Color;
		m_txtInstantUpgrade.color = SingletonManager<ColorManager>.Get.Yellow_Color;
		m_txtSkipTimer.color = SingletonManager<ColorManager>.Get.Yellow_Color;
		m_txtWeaponName.color = SingletonManager<ColorManager>.Get.Orange_Color;
		// Colours and the close message are set once, before the first SetUpgradePopup.
		m_txtCloseMsg.text = ScriptLocalization.Get ("key_closemsg");
	}

	//handle weapon details
	private void UpdateWeaponDetails ()
	{
		// The current threat rating is computed from the weapon key plus every upgrade currently
		// applied in the loadout.
		int CurrentTR = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade (m_SelectedWeaponLoadOut.WeaponKey, m_SelectedWeaponLoadOut.WeaponUpgrades.AllUpgrades).ThreatRating;
		m_txtWeaponName.text =ScriptLocalization.Get(m_CurrentWeaponData.Name) + SingletonManager<ColorManager>.Get.SetColor( SingletonManager<ColorManager>.Get.White_Color, CurrentTR.ToString ());
		m_txtMaxTR.text = "" + m_CurrentWeaponData.GetTotalThreatRatingForWeapon ();
		int maxTR = m_CurrentWeaponData.GetTotalThreatRatingForWeapon ();

		// This compares the string forms of the maximum and current ratings.
		if (m_txtMaxTR.text == (CurrentTR.ToString ())) {
			m_LabelMaxed.gameObject.SetActive (false);
			m_txtMaxTR.color = SingletonManager<ColorManager>.Get.Green_Color;
			m_txtMaxTR.text = ScriptLocalization.Get ("key_maxed");
		} else {
			m_LabelMaxed.gameObject.SetActive (true);
			m_txtMaxTR.color = SingletonManager<ColorManager>.Get.Orange_Color;
			m_txtMaxTR.text = "" + maxTR;
		}
        // Whatever the branch above chose, the maxed label ends up hidden, the max text ends up
        // empty and the name is rewritten without the rating. As a result, only m_txtPower shows
        // the ratings, e.g. the power label followed by "40/100" with the maximum coloured orange.
        m_LabelMaxed.gameObject.SetActive (false);
        m_txtMaxTR.text = string.Empty;
        
        m_txtWeaponName.text = ScriptLocalization.Get(m_CurrentWeaponData.Name);
        m_txtPower.text = ScriptLocalization.Get("key_power") + "  " + CurrentTR + "/" + SingletonManager<ColorManager>.Get.SetColor( SingletonManager<ColorManager>.Get.Orange_Color, maxTR.ToString ());
	}

	// handle upgrade level 
	private void UpdateUpgradeLevel ()
	{
        // The localisation keys are built from the enum name as "key_<prop>" and
        // "key_help_<prop>".
        m_txtUpgradeName.text = ScriptLocalization.Get("key_"+m_WeaponProp.ToString());
		m_txtUpgradeDesc.text = ScriptLocalization.Get ("key_help_" + m_WeaponProp.ToString ());

		// All indicators are hidden first, so a property with fewer steps leaves no leftover
		// indicators visible.
		for (int i = 0; i < m_UpgradeLevelIndicatiors.Length; i++) {
			m_UpgradeLevelIndicatiors [i].gameObject.SetActive (false);
		}

		int CurUpgradeLevel = m_uiManagerRef.GetUpgradeLevel (m_CurrentWeaponData, m_SelectedWeaponLoadOut, m_WeaponProp);
        // There is one indicator per upgrade step, indexed directly, so the array needs at least
        // as many entries as steps. Steps up to and including the current level are green. For
        // example, level 1 of 4 shows indices 0 and 1 green and 2 and 3 white; a level below 0
        // leaves them all white.
        for (int i=0; i<m_CurrentWeaponData.GetWeaponUpgrades(m_WeaponProp).m_upgradeData.Count; i++) {
			m_UpgradeLevelIndicatiors [i].gameObject.SetActive (true);
			if (i <= CurUpgradeLevel) {
					m_UpgradeLevelIndicatiors [i].color = SingletonManager<ColorManager>.Get.Green_Color;
			} else {
					m_UpgradeLevelIndicatiors [i].color = SingletonManager<ColorManager>.Get.White_Color;
			}
		}
	}

	private void SetUpgradePopup()
	{
		UpdateWeaponDetails ();
		UpdateUpgradeLevel ();
		// The lock level is refreshed here so the gating check in SetUpgradeToBuyOrLocked sees the
		// current value.
		m_WeaponLevelLock = m_uiManagerRef.GetWeaponLockedAtLevel( m_CurrentWeaponData, m_SelectedWeaponLoadOut);
        int CurUpgradeLevel = m_uiManagerRef.GetUpgradeLevel (m_CurrentWeaponData, m_SelectedWeaponLoadOut, m_WeaponProp);
        // The order of checks matters: maxed first, then pending, then buy or gated. For example,
        // with 5 upgrade steps and current level 4, 4 + 1 == 5 selects the maxed view.
        if (CurUpgradeLevel + 1 == m_CurrentWeaponData.GetWeaponUpgrades(m_WeaponProp).m_upgradeData.Count) {
            SetUpgradeMaxed ();
        } else if(CheckForPendingUpgrade()) {
			SetPendingUpgrade ();
		} else {
			//currently unlocked upgrade by weapon level or normal upgrade?
			SetUpgradeToBuyOrLocked();
		}
	}

	private bool CheckForPendingUpgrade ()
	{
		// AllUpgrades is indexed by the enum's integer value. A null or empty key means nothing is
		// pending.
		string PendingUpgradeKey = m_SelectedWeaponLoadOut.PendingWeaponUpgrades.AllUpgrades [(int)m_WeaponProp];
		if (PendingUpgradeKey != null && PendingUpgradeKey != string.Empty) {
			// Besides answering, this sets the timer state that Update reads, so it must run
			// before the pending view is shown.
			m_TimerActivated = true;
			m_RegtimerKey = LocalPushNotificationManager.Type.Weapon.ToString () + "|" + m_SelectedWeaponLoadOut.WeaponKey + "," + PendingUpgradeKey + ","+m_WeaponProp.ToString();
			m_SkipTimeInseconds = m_CurrentWeaponData.GetUpgrade (m_WeaponProp, PendingUpgradeKey).TimerAndSkip.TimeInSeconds;
			return true;
		} else {
			m_TimerActivated = false;
			m_RegtimerKey = string.Empty;
			m_SkipTimeInseconds = 0;
			return false;
		}
	}

	/// <summary>
	/// Only the maxed container is visible, and the value texts and arrow symbol are cleared or
	/// hidden.
	/// </summary>
	private void SetUpgradeMaxed ()
	{
        string CurUpgradeKey = m_SelectedWeaponLoadOut.WeaponUpgrades.AllUpgrades [(int)m_WeaponProp];
        UpgradeContainer CurUpdradeC = m_CurrentWeaponData.GetUpgrade (m_WeaponProp, CurUpgradeKey);
		m_MaxedCont.gameObject.SetActive (true);
		m_UpgradeCont.gameObject.SetActive (false);
		m_SkipCont.gameObject.SetActive (false);
		m_GatedCont.gameObject.SetActive (false);

		m_txtAffectedValue.text = string.Empty;

		m_CrUvalue.color = SingletonManager<ColorManager>.Get.Grey_Color;
		m_CrUvalue.text = "" + m_uiManagerRef.GetUpgradeUIValues (CurUpdradeC.UpgradeValue, m_WeaponProp);
		m_Symbol.gameObject.SetActive (false);
		m_NextUValue.text = string.Empty;
		m_CrUvalue.gameObject.SetActive (false);
	}

	private void SetPendingUpgrade()
	{
		m_MaxedCont.gameObject.SetActive (false);
		m_UpgradeCont.gameObject.SetActive (false);
		m_SkipCont.gameObject.SetActive (true);
		m_GatedCont.gameObject.SetActive (false);

		string PendingUpgradeKey = m_SelectedWeaponLoadOut.PendingWeaponUpgrades.AllUpgrades [(int)m_WeaponProp];
		UpgradeContainer PendingUpgradeC = m_CurrentWeaponData.GetUpgrade (m_WeaponProp, PendingUpgradeKey);
		int nextIndex = -1;
		nextIndex = m_CurrentWeaponData.GetWeaponUpgradeIndex (m_WeaponProp, PendingUpgradeKey);

		m_CrUvalue.text = "" + m_uiManagerRef.GetUpgradeUIValues (PendingUpgradeC.UpgradeValue, m_WeaponProp);

		//Setup TR upgrade
		nextIndex++;
        if (nextIndex < m_CurrentWeaponData.GetWeaponUpgrades(m_WeaponProp).m_upgradeData.Count) {
			UpgradeContainer NextNextUpgradeC = m_CurrentWeaponData.GetWeaponUpgrade (m_WeaponProp, nextIndex);
			m_Symbol.gameObject.SetActive (true);
			m_NextUValue.text = "" + m_uiManagerRef.GetUpgradeUIValues (NextNextUpgradeC.UpgradeValue, m_WeaponProp);
			m_txtAffectedValue.color = SingletonManager<ColorManager>.Get.Green_Color;
			m_txtAffectedValue.text = "+" + NextNextUpgradeC.ThreatRatingUpgrade;
		} else {
			UpgradeContainer NextUpgradeC = m_CurrentWeaponData.GetWeaponUpgrade (m_WeaponProp, nextIndex - 1);
			m_Symbol.gameObject.SetActive (false);
			m_NextUValue.text = string.Empty;
			m_txtAffectedValue.color = SingletonManager<ColorManager>.Get.Green_Color;
			m_txtAffectedValue.text = "+" + NextUpgradeC.ThreatRatingUpgrade;
		}
		//Start timer ui
		SingletonManager<GlobalManager>.Get.StartStopTweenAnimation (m_SkipTimerWhiteCTA, true,true);
		m_CrUvalue.gameObject.SetActive (false);
	}
    private void SetUpgradeToBuyOrLocked() {
        m_UpgradeCont.gameObject.SetActive(true);
        m_MaxedCont.gameObject.SetActive(false);
        m_SkipCont.gameObject.SetActive(false);
        m_GatedCont.gameObject.SetActive(false);

        // current value
        m_CrUvalue.color = SingletonManager<ColorManager>.Get.White_Color;
        
        string CurUpgradeKey = m_SelectedWeaponLoadOut.WeaponUpgrades.AllUpgrades[(int)m_WeaponProp];
        UpgradeContainer CurUpgradeC = null;
        // CurIndex stays -1 when nothing has been bought, so CurIndex + 1 selects upgrade 0. The
        // current value then comes from the weapon's base property instead of an upgrade.
        int CurIndex = -1;
        UpgradeContainer NextUpgradeC = null;

        if (CurUpgradeKey != string.Empty && CurUpgradeKey != null) {
            CurUpgradeC = m_CurrentWeaponData.GetUpgrade(m_WeaponProp, CurUpgradeKey);
            CurIndex = m_CurrentWeaponData.GetWeaponUpgradeIndex(m_WeaponProp, CurUpgradeKey);
            NextUpgradeC = m_CurrentWeaponData.GetWeaponUpgrade(m_WeaponProp, CurIndex + 1);
            m_CrUvalue.text = "" + m_uiManagerRef.GetUpgradeUIValues(CurUpgradeC.UpgradeValue, m_WeaponProp);
        } else {
            NextUpgradeC = m_CurrentWeaponData.GetWeaponUpgrade(m_WeaponProp, CurIndex + 1);
            m_CrUvalue.text = "" + m_uiManagerRef.GetUpgradeUIValues(m_CurrentWeaponData.GetPropertyEffectedByUpgrade(m_WeaponProp), m_WeaponProp);
        }
        m_Symbol.gameObject.SetActive(true);
        m_NextUValue.text = "" + m_uiManagerRef.GetUpgradeUIValues(NextUpgradeC.UpgradeValue, m_WeaponProp);

        m_txtAffectedValue.color = SingletonManager<ColorManager>.Get.Green_Color;
        m_txtAffectedValue.text = "+" + NextUpgradeC.ThreatRatingUpgrade;

        // The view is gated when an upgrade is applied and either the lock level is at or below
        // that upgrade's Index, or the lock level has changed since Start. With no upgrade
        // applied, this check never gates.
        if (CurUpgradeC != null && (m_WeaponLevelLock <= CurUpgradeC.Index || m_WeaponLevelLock != m_WeaponLevelLockOnEnabling)) {
            m_UpgradeCont.gameObject.SetActive(false);
            m_txtGated.color = SingletonManager<ColorManager>.Get.Grey_Color;
            m_txtAffectedValue.text = string.Empty;
            m_GatedCont.gameObject.SetActive(true);
        }
        // Prices are only filled in when the buy container survived the gating check.
        if (m_UpgradeCont.gameObject.activeSelf) {
            SetUpgradeLeftBuyCurrencies(NextUpgradeC);
            SetUpgradeRightBuyCurrencies(NextUpgradeC);
        }
        m_CrUvalue.gameObject.SetActive(false);
    }
	private void SetUpgradeLeftBuyCurrencies(UpgradeContainer Upgradec)
	{
		// The upgrade cost is reduced to one currency item using this button's CurrencyPriority
		// list. This lets the left and right buttons show different currencies for the same cost.
		CurrencyItem item = m_uiManagerRef.GetCurrencyItem (Upgradec.Cost, m_UpleftBtn.GetComponent<CurrencyPriority> ().LstCurrencyPriority);
		UpLeftCurrContainer.ShowCurrency (item.type,item.value, false);
	}

	private void SetUpgradeRightBuyCurrencies(UpgradeContainer Upgradec)
	{
		CurrencyItem item = m_uiManagerRef.GetCurrencyItem (Upgradec.Cost, m_UprightBtn.GetComponent<CurrencyPriority> ().LstCurrencyPriority);
		UpRightCurrContainer.ShowCurrency (item.type,item.value, false);
        //Start button animation
        SingletonManager<GlobalManager>.Get.StartStopTweenAnimation(m_UprightWhiteCTA, true, true);
    }

    #endregion

    #region UI Events
    /// <summary>
    /// Timed purchase path. The player is charged, then either the next upgrade is recorded as
    /// pending with a registered time event that calls UIManager.WeaponUpgradeComplete, or, when
    /// its timer is 0, it is applied at once.
    /// </summary>
    public void UpContLeftBtnclicked ()
	{
		if(SingletonManager<TutorialManager>.Get != null)
		{
			SingletonManager<TutorialManager>.Get.ClearCTAs();
		}
        AudioController.Instance.PlayUISound ("purchased");
		CurrencyItem item = UpLeftCurrContainer.GetCurrencyItem ();
		if (!SingletonManager<GlobalManager>.Get.m_playerProfile.CanBuy (item)) { 
			// This returns before any charge. The popup gets this method as its retry callback.
			PopupController.Instance.ActivateInsufficientCurrencyPopup(item,UpContLeftBtnclicked);
			return;
		} 
		SingletonManager<GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase (item);
        int CurIndex = -1;

        string CurUpgradeKey = m_SelectedWeaponLoadOut.WeaponUpgrades.AllUpgrades [(int)m_WeaponProp];
        if (CurUpgradeKey != null && CurUpgradeKey != string.Empty) {
            CurIndex = m_CurrentWeaponData.GetWeaponUpgradeIndex (m_WeaponProp, CurUpgradeKey);
        }
        UpgradeContainer NextUpgradeC = m_CurrentWeaponData.GetWeaponUpgrade (m_WeaponProp, CurIndex + 1);
        if (NextUpgradeC != null) {
            // The raw key is "weaponKey,upgradeKey,prop". Prefixed with the Weapon type and "|",
            // it matches the key that CheckForPendingUpgrade rebuilds.
            string UpgradeRawKEy = m_WeaponKey + ","+NextUpgradeC.Key + "," + m_WeaponProp.ToString ();
            if (NextUpgradeC.TimerAndSkip.TimeInSeconds > 0) {
                SingletonManager<GlobalManager>.Get.m_playerProfile.SetPendingUpgradeKeyForWeapon (m_WeaponKey, NextUpgradeC.Key, m_WeaponProp);
                AsyncController.Instance.m_timeManager.RegisterTimeEvent (LocalPushNotificationManager.Type.Weapon + "|" + UpgradeRawKEy, m_uiManagerRef.WeaponUpgradeComplete, eUnitType.SECONDS, NextUpgradeC.TimerAndSkip.TimeInSeconds);
            } else {
                //complete upgrade and show upgrade complete instantly as this was added in n,n+2 or some list where each next one is more than 2 steps.
                SingletonManager<GlobalManager>.Get.m_playerProfile.SetUpgradeKeyForWeapon (m_WeaponKey, NextUpgradeC.Key, m_WeaponProp);
                m_uiManagerRef.toshowWeaponScanlines = true;
            }
        }
        // Rebuilding after the profile change switches the view to pending, maxed or the next
        // purchase.
        SetUpgradePopup ();
        // The stage is the bought upgrade's 1-based number. For example, with CurIndex 2 the
        // purchase is index 3 and the stage reported is 4. Passing true makes Param_4 "SkipTimer".
        SendRGAAssetWeaponUpgrade (CurIndex+2,true,item);
	}

	/// <summary>
	/// Instant purchase path: after charging, the next upgrade is applied directly with no timer.
	/// </summary>
	public void UpContRightBtnclicked ()
	{
		if(SingletonManager<TutorialManager>.Get != null)
		{
			SingletonManager<TutorialManager>.Get.ClearCTAs();
		}
        AudioController.Instance.PlayUISound ("purchased");
		CurrencyItem item = UpRightCurrContainer.GetCurrencyItem ();

		if (!SingletonManager<GlobalManager>.Get.m_playerProfile.CanBuy (item)) { 
			PopupController.Instance.ActivateInsufficientCurrencyPopup(item,UpContRightBtnclicked);
			return;
		} 
		SingletonManager<GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase (item);

        int CurIndex = -1;
		string CurUpgradeKey = m_SelectedWeaponLoadOut.WeaponUpgrades.AllUpgrades [(int)m_WeaponProp];
		if (CurUpgradeKey != null && CurUpgradeKey != string.Empty) {
			CurIndex = m_CurrentWeaponData.GetWeaponUpgradeIndex (m_WeaponProp, CurUpgradeKey);
		} 

		UpgradeContainer NextUpgradeC = m_CurrentWeaponData.GetWeaponUpgrade (m_WeaponProp, CurIndex + 1);
		if (NextUpgradeC != null) {
			SingletonManager<GlobalManager>.Get.m_playerProfile.SetUpgradeKeyForWeapon (m_WeaponKey, NextUpgradeC.Key, m_WeaponProp);	
			m_uiManagerRef.toshowWeaponScanlines = true;
		}
		SetUpgradePopup ();
		SendRGAAssetWeaponUpgrade (CurIndex+2,false,item);
	}

	public void SkipTimerBtnclicked ()
	{
		AudioController.Instance.PlayUISound ("button_click");
		// This charges the skip price last shown by Update, which depends on the remaining time.
		CurrencyItem item = SkipRightCurrContainer.GetCurrencyItem ();
		if (!SingletonManager<GlobalManager>.Get.m_playerProfile.CanBuy (item)) { 
			PopupController.Instance.ActivateInsufficientCurrencyPopup(item,SkipTimerBtnclicked);
			return;
		} 
		SingletonManager<GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase (item);
		string PendingUpgradeKey = m_SelectedWeaponLoadOut.PendingWeaponUpgrades.AllUpgrades [(int)m_WeaponProp];
		// The timer is removed and the pending key is cleared before the key is applied, so a
		// later completion callback for this key is not expected.
		AsyncController.Instance.m_timeManager.RemoveTimerForKey (m_RegtimerKey);
		SingletonManager<GlobalManager>.Get.m_playerProfile.RemovePendingUpgradeKeyForWeapon (m_WeaponKey, PendingUpgradeKey, m_WeaponProp);
		SingletonManager<GlobalManager>.Get.m_playerProfile.SetUpgradeKeyForWeapon (m_WeaponKey, PendingUpgradeKey, m_WeaponProp);
		m_uiManagerRef.toshowWeaponScanlines = true;
		SetUpgradePopup ();

		int CurIndex = m_CurrentWeaponData.GetWeaponUpgradeIndex (m_WeaponProp, PendingUpgradeKey);
		SendRGAAssetWeaponUpgrade (CurIndex+2,false,item);
	}

	/// <summary>
	/// The key array is laid out as [weaponKey, upgradeKey, prop], matching the raw key. Only
	/// completions for this popup's weapon and property trigger a rebuild.
	/// </summary>
	private void WeaponUpgradeCompleted(string[] key)
	{
		if (m_WeaponKey ==key[0] && m_WeaponProp.ToString ()==key[2]) {
			SetUpgradePopup ();
		}
	}

	private void OnDestroy()
	{
		// Closing clears any tutorial call-to-action and destroys the tutorial popup if one
		// exists.
		if(SingletonManager<TutorialManager>.Get != null)
		{
			SingletonManager<TutorialManager>.Get.ClearCTAs();
			Debug.LogError("TutorialManager.Get = "+SingletonManager<TutorialManager>.Get.FTUEPOpUp);
			if(SingletonManager<TutorialManager>.Get.FTUEPOpUp!=null)
			{
				Destroy(SingletonManager<TutorialManager>.Get.FTUEPOpUp);
			}
		}

		// Unsubscribing keeps completion events from reaching a destroyed popup.
		MessageManagerScript.WeaponUpgradeCompleteEventList -= WeaponUpgradeCompleted;
	}
	#endregion

	#region unused_methods
	void ClosePop (GameObject _ob)
	{
		// Runs the back-key handler if one is set, closes the popup, and then announces the
		// upgrade completion.
		if(OnBackKey != null)
		{
			OnBackKey();
		}
		Close ();
		Debug.LogError ("ClosePop");
		MessageManagerScript.WeaponVehicleUpgradeComplete ();
	}

	public void CloseCurrentPopup(){
		// Closes through PopupController rather than this popup's own Close, then announces
		// completion the same way ClosePop does.
		AudioController.Instance.PlayUISound ("close");
		PopupController.Instance.DeactivatePopup();
		Debug.LogError ("CloseCurrentPopup");
		MessageManagerScript.WeaponVehicleUpgradeComplete ();
	}
	#endregion

	#region web_logging

    /// <summary>
    /// This must be called before Start, since Start resolves all data from these values.
    /// </summary>
    public void SetPopupInfo(string weaponkey, eUprgradableProps prop, string fromscreen)
	{
		m_WeaponKey = weaponkey;
		m_WeaponProp = prop;
		m_fromScreen = fromscreen;
	}

	private void SendRGAAssetWeaponUpgrade(int stageno, bool skiptimer, CurrencyItem item)
	{
		RGAEvent curAssetEvent = new RGAEvent ();
		curAssetEvent.EventName = "Asset_Upgrade";
		curAssetEvent.Param_0 = "Weapon";// assettype
		curAssetEvent.Param_1 = m_SelectedWeaponLoadOut.WeaponKey;			// assettype name
		curAssetEvent.Param_2 = m_WeaponProp.ToString();  // assettype member
		curAssetEvent.Param_3 = "" + stageno;	//level
		curAssetEvent.Param_4 = skiptimer ? "SkipTimer" : "null";	//materianlsource
		// The rating is read after the caller updated the profile, so an upgrade applied instantly
		// is already included.
		curAssetEvent.Param_5 =  "" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(m_SelectedWeaponLoadOut.WeaponKey, m_SelectedWeaponLoadOut.WeaponUpgrades.AllUpgrades).ThreatRating;	//threadrating
		curAssetEvent.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level.ToString();			//arpracurrlevel
		curAssetEvent.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;			//mostrecbossname
		curAssetEvent.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;			//mostrecmissionname
		curAssetEvent.Param_9 = m_fromScreen;			//entrypage
		curAssetEvent.Param_10 = "Sink";		//paymentmode
		// GRIND, INTEL and PREMIUM map to IDs "1", "2" and "3". Any other type leaves the currency
		// fields unset. The balance is read at send time, which comes after OnSuccessfulPurchase
		// in every caller.
		switch (item.type)
		{
		case eCurrencyType.GRIND:
			curAssetEvent.currencyID = "1";
			curAssetEvent.currencyAmount = "" + item.value;
			curAssetEvent.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency;
			break;

		case eCurrencyType.INTEL:
			curAssetEvent.currencyID = "2";
			curAssetEvent.currencyAmount = "" + item.value;
			curAssetEvent.accountBalance =  "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
			break;

		case eCurrencyType.PREMIUM:
			curAssetEvent.currencyID = "3";
			curAssetEvent.currencyAmount = "" + item.value;
			curAssetEvent.accountBalance =  ""+ SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny;
			break;
		}

		curAssetEvent.SendEvent ();
	}
    #endregion
}
