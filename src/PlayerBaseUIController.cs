/*
 * Drives the player base screen, where the carrier, shield, destroyer and economy upgrades are
 * shown and bought. Start builds a UserCurrentTierData for the tier index kept in the profile's
 * carrier upgrade record. That object is then given this controller's callbacks for section
 * changes, popups and tier advances. Selections and the + button are passed to it, while the
 * tutorial step and notification badges, held by global singletons, move on as each of the four
 * sections is first opened. When a tier completes, CreateNextTierPlayerData waits until any open
 * popup has closed and the screen is active. It then marks the level maxed or rebuilds the tier
 * data and shows the economy popup.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// controller class for PlayerBase scene. 
/// This class manages the base upgrades of the carrier, shield, destroyer and economy, and the moves between tiers
/// </summary>
public class PlayerBaseUIController : BaseUIController
{
    /// <summary>
    /// Read from the global manager on every access and never cached, so it always reflects the
    /// profile the manager currently holds.
    /// </summary>
    private PlayerProfile PlayerProfile
    {
        get
        {
            return SingletonManager<GlobalManager>.Get.m_playerProfile;
        }
    }
    /// <summary>
    /// The base tier lives in the profile's carrier upgrade record, so the setter writes straight
    /// into the profile that later gets saved.
    /// </summary>
    private int playerBasetierindex
    {
        get
        {
            return PlayerProfile.m_carrierUpgrade.m_tierIndex;
        }
        set
        {
            PlayerProfile.m_carrierUpgrade.m_tierIndex = value;
        }
    }
    /// <summary>
    /// Only stores the index; playerData is not rebuilt until CreatePlayerData or
    /// CreateNextTierPlayerData runs.
    /// </summary>
    public void SetTierIndex(int tierindex)
    {
        playerBasetierindex = tierindex;
    }
    public int GetSavedTierIndex()
    {
        return playerBasetierindex;
    }

    /// <summary>
    /// Set by the first instance to run Awake; see Awake for later copies.
    /// </summary>
    public static PlayerBaseUIController _Instance = null;
    private PVPProgressionManager pvpWarehouseprogressiondata
    {
        get
        {
            return SingletonManager<GlobalManager>.Get.m_dataWarehouse.PvPProgressionManager;
        }
    }
  
    /// <summary>
    /// Handed to playerData in SetUIComponents, which drives these buttons from then on.
    /// </summary>
    public List<PVPUpgradeUIButton> upgradeButtonsList;
    public PVPUpgradeUIDisplayGroup uiDisplayGroup;
    public PVPUpgradeUICommonGroup uiCommongroup;
    public Text m_ftueText;
    public DOTweenAnimation m_carrierWhiteCTA;

    /// <summary>
    /// The section on screen. It is passed by ref to GoTOUpgrade, so playerData may change it
    /// during the call.
    /// </summary>
    [HideInInspector]
    public BASECURRENTUPGRADE _currentUpgrade;
    /// <summary>
    /// Null until Start calls CreatePlayerData, which is why OnEnable and the enum overload of
    /// GotoUpgradeState check for null.
    /// </summary>
    [HideInInspector]
    public UserCurrentTierData playerData;
    /// <summary>
    /// Created lazily in SetUpgradePopup and reused afterwards; CreatePlayerData refreshes it with
    /// the new tier data.
    /// </summary>
    [HideInInspector]
    public PlayerBaseUpgradePopup upgradePopup;
    [HideInInspector]
    public PlayerBaseUpgradeCompletePopup upgradeCompletePopup;
    bool m_PVP_FTUE = true;
    public GameObject m_notbadge, m_upgradeButtonBadge;

    /// <summary>
    /// Previous and current economy data feed the economy popup. The current one also stops the
    /// same popup from being shown twice.
    /// </summary>
    private EconomyProgressionData previousEconomyProgressiondata;
    private EconomyProgressionData currentEconomyProgressiondata;

    /// <summary>
    /// Holds a tier advance that arrived while the object was inactive; OnEnable runs it once and
    /// clears it.
    /// </summary>
    private Action CallWhileActiveSelf;

    /// <summary>
    /// Found in Start, so it is still null during the first OnEnable, which Unity runs before
    /// Start.
    /// </summary>
    UnityEngine.EventSystems.EventSystem  eventsystem;

    public DOTweenAnimation UpgradeButtonsPanel;
    public DOTweenAnimation UpgradeDisplayPanel;
    public DOTweenAnimation GoToPVPBtn;
    public BaseUIAnimationData UIAnimationData;

    /// <summary>
    /// The first instance keeps the static slot and any later one destroys its GameObject, but only
    /// after base.Awake has already run for it.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        if (_Instance == null)
        {
            _Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public void SetObjectActiveInEventSystem()
    {
        if (eventsystem != null)
        { 
            eventsystem.SetSelectedGameObject(gameObject);
        }
    }

    public override void OnEnable()
    {
        // The PlayerPrefs flag is 0 until the welcome step has run; a missing key is created as 0
        // so later launches read a value.
        if(!PlayerPrefs.HasKey(TutorialManager.TutorialState.S7_GO_TO_BASE.ToString()+"_visited"))
        {
            m_baseWelcomeMsgShowed = false;
            PlayerPrefs.SetInt(TutorialManager.TutorialState.S7_GO_TO_BASE.ToString()+"_visited",0);
        }
        else m_baseWelcomeMsgShowed = PlayerPrefs.GetInt(TutorialManager.TutorialState.S7_GO_TO_BASE.ToString()+"_visited") == 0 ? false : true;
        // Setting the flag to 1 afterwards means the welcome tutorial step fires only once per
        // saved preferences.
        if (!m_baseWelcomeMsgShowed)
        {
            SingletonManager<TutorialManager>.Get?.GoToState(TutorialManager.TutorialState.S7_GO_TO_BASE, showWarning: true);
            PlayerPrefs.SetInt(TutorialManager.TutorialState.S7_GO_TO_BASE.ToString()+"_visited", 1);
        }
        if (eventsystem != null)
        {
            eventsystem.SetSelectedGameObject(gameObject);
        }

        SingletonManager<GlobalManager>.Get.EntryScreenforIapRGA = "Base";
            base.OnEnable();
        // Runs the deferred tier rebuild before the section is re-sent, so the refresh below uses
        // the new playerData.
        if (CallWhileActiveSelf != null)
        {
            CallWhileActiveSelf();
            CallWhileActiveSelf = null;
        }
        // Only the NONE section is re-sent here, without a popup; any other section is left as
        // playerData last set it.
        if (_currentUpgrade == BASECURRENTUPGRADE.NONE)
        {
            GotoUpgradeState(_currentUpgrade,false);
        }
        // If at least one section is marked visited but none of the four section messages has a
        // recorded visit, the tutorial is sent back to S7_GO_TO_BASE. For example, IsShieldVisited
        // true with zero visits on every message state leads back to that step.
        if (SingletonManager<TutorialManager>.Get != null && (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsCarrierVisited || SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsDestroyerVisited || SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsShieldVisited || SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsEconomyVisited))
        {
            if ((SingletonManager<TutorialManager>.Get.GetStateVisits(TutorialManager.TutorialState.S7_SHOW_CARRIER_MSG) < 1 &&
                SingletonManager<TutorialManager>.Get.GetStateVisits(TutorialManager.TutorialState.S7_SHOW_SHIELD_MSG) < 1 &&
                SingletonManager<TutorialManager>.Get.GetStateVisits(TutorialManager.TutorialState.S7_SHOW_DESTROYER_MSG) < 1 &&
                SingletonManager<TutorialManager>.Get.GetStateVisits(TutorialManager.TutorialState.S7_SHOW_ECONOMY_MSG) < 1))
            {
                Debug.LogError("GotoUpgradeState");
                SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S7_GO_TO_BASE, showWarning: true);
            }
        }
        // Unity stops coroutines when a GameObject is deactivated, so pending upgrade timers are
        // resumed on each enable. On the first enable playerData is still null and Start does this
        // instead.
        if (playerData != null)
        {
            playerData.RestartPendingUpgradeCoroutines(this);
        }
    }
    /// <summary>
    /// Subscribed in Start to the buttons' static interaction delegate. True plays both upgrade
    /// panels backwards and the PvP button forwards; false does the reverse.
    /// </summary>
    public void AnimateButtonsPanel(bool interaction)
    {
        if (interaction)
        {
            UpgradeButtonsPanel.DOPlayBackwards();
            UpgradeDisplayPanel.DOPlayBackwards();
            GoToPVPBtn.DOPlayForward();
        }
        else
        {
            UpgradeDisplayPanel.DOPlayForward();
            UpgradeButtonsPanel.DOPlayForward();
            GoToPVPBtn.DOPlayBackwards();
        }
    }
    /// <summary>
    /// Needs playerData, so it must not fire before Start has run.
    /// </summary>
    public void EventTriggerDeselectCallback()
    {
        playerData.CheckButtonDeselected();
    }
    /// <summary>
    /// Order matters: m_uiManagerRef must be found before CreatePlayerData, which reads its
    /// PVPUpgradeComplete. If either named object is missing from the scene, GetComponent on null
    /// throws here.
    /// </summary>
    public override void Start()
    {
        base.Start();
        m_uiManagerRef = GameObject.Find("UIManager").GetComponent<UIManager>();
        GameObject eventSystemObject = GameObject.Find("EventSystem");
        eventsystem = eventSystemObject.GetComponent<UnityEngine.EventSystems.EventSystem>();
        // OnDestroy clears this delegate by assigning null, which drops every subscriber and not
        // only this one.
        PVPUpgradeUIButton.SetButtonInteractionEvent += AnimateButtonsPanel;
        CreatePlayerData(playerBasetierindex, null);
        if (_currentUpgrade == BASECURRENTUPGRADE.NONE)
        {
            GotoUpgradeState(_currentUpgrade, false);
        }
        // Covers the first activation, when OnEnable ran before playerData existed.
        playerData.RestartPendingUpgradeCoroutines(this);
    }
    /// <summary>
    /// Pushes game data only when the prefs flag equals 1; OnDestroy below pushes unconditionally.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        if (PlayerPrefs.GetInt("SS2GA.HAS_LOCAL_MODIFICATIONS").Equals(1))
        {
            AsyncController.Instance.UpdatePlayerGameData();
        }
    }
    void OnDestroy()
    {
        PVPUpgradeUIButton.SetButtonInteractionEvent = null;
        AsyncController.Instance.UpdatePlayerGameData();
    }
    public override void Update()
    {
        base.Update();
    }
    /// <summary>
    /// The map screen is always opened. The PvP panel on it opens only when the player is level 3
    /// or above and has seen the PvP FTUE, and either no tutorial manager exists or its current
    /// state, cast to int, is at least 600.
    /// </summary>
    public void GoToPvp()
    {
        Mainscript mainscript = GameObject.Find("Canvas").GetComponent<Mainscript>();
        mainscript.SwitchState("UGUIMapScreen", true, true, false);
        if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level >= 3 && SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsPvpFtueVisited)
        {
            if (SingletonManager<TutorialManager>.Get == null || (int)SingletonManager<TutorialManager>.Get.CurrentState() >= 600)
            {
                GameObject.Find("UGUIMapScreen").GetComponent<MapScreen>().SwitchState("UGUIPVPScreenPanel", true, true, false);
            }
        }
    }
    //After game results we need to go to a upgrade or not.
    public void GotoUpgradeState(int upgradeindex)
    {
        // Tutorial branch. Once all four sections are visited, every call advances past any open
        // section message, sends the FTUE end event, saves the FTUE state and pushes data. The
        // visited flags are set after that check, so on the call that opens the last section the
        // completion block waits for the next call. The check further down still shows the common
        // group on this one.
        if (SingletonManager<TutorialManager>.Get != null)
        {
            if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsCarrierVisited && SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsDestroyerVisited && SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsShieldVisited && SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsEconomyVisited)
            {
                if (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S7_SHOW_CARRIER_MSG ||
                    SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S7_SHOW_SHIELD_MSG ||
                    SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S7_SHOW_DESTROYER_MSG ||
                    SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S7_SHOW_ECONOMY_MSG)
                {
                    SingletonManager<TutorialManager>.Get.SetNextState();
                }
                SingletonManager<TutorialManager>.Get.SendRGA("FTUE_PVP","PVP_FTUE_End");
                Debug.LogError("Base VISISTEDDD");
                SingletonManager<GlobalManager>.Get.m_playerProfile.SavePlayerFTUEState();
                AsyncController.Instance.UpdatePlayerGameData();
            }
            // Indexes 1 to 4 stand for the carrier, shield, destroyer and economy steps. For
            // example, index 2 on a first visit sets IsShieldVisited and shows S7_SHOW_SHIELD_MSG;
            // later visits go to S7_HIDE_SHIELD_MSG.
            if (upgradeindex == 1)
            {
                if (!SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsCarrierVisited)
                {
                    SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsCarrierVisited = true;
                    Debug.LogError("Going to state S7_SHOW_CARRIER_MSG " + SingletonManager<TutorialManager>.Get.GetStateVisits(TutorialManager.TutorialState.S7_SHOW_CARRIER_MSG));
                    SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S7_SHOW_CARRIER_MSG, showWarning: true);
                }
                else
                {
                    SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S7_HIDE_CARRIER_MSG, showWarning: true);
                }
            }
            else if (upgradeindex == 2)
            {
                if (!SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsShieldVisited)
                {
                    SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsShieldVisited = true;
                    SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S7_SHOW_SHIELD_MSG, showWarning: true);
                }
                else
                {
                    SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S7_HIDE_SHIELD_MSG, showWarning: true);
                }
            }
            else if (upgradeindex == 3)
            {
                if (!SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsDestroyerVisited)
                {
                    SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsDestroyerVisited = true;
                    SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S7_SHOW_DESTROYER_MSG, showWarning: true);
                }
                else
                {
                    SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S7_HIDE_DESTROYER_MSG, showWarning: true);
                }
            }
            else if (upgradeindex == 4)
            {
                if (!SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsEconomyVisited)
                {
                    SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsEconomyVisited = true;
                    SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S7_SHOW_ECONOMY_MSG, showWarning: true);
                }
                else
                {
                    SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S7_HIDE_ECONOMY_MSG, showWarning: true);
                }
            }
        }
        else
        {
            // With no tutorial manager the FTUE presentation is dropped: the CTA tween stops, the
            // common group shows and the FTUE text hides.
            SingletonManager<GlobalManager>.Get.StartStopTweenAnimation(m_carrierWhiteCTA, false, true);
            uiCommongroup.m_CommonGrpObj.SetActive(true);
            m_ftueText.gameObject.SetActive(false);
            m_PVP_FTUE = false;
        }
        if (SingletonManager<TutorialManager>.Get != null && SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsCarrierVisited && SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsDestroyerVisited && SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsShieldVisited && SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsEconomyVisited)
        {
            SingletonManager<GlobalManager>.Get.StartStopTweenAnimation(m_carrierWhiteCTA, false, true);
            uiCommongroup.m_CommonGrpObj.SetActive(true);
            m_ftueText.gameObject.SetActive(false);
            m_PVP_FTUE = false;
        }
        // Sounds play only when the section actually changes, so re-selecting the current one is
        // silent.
        if (_currentUpgrade != (BASECURRENTUPGRADE)upgradeindex)
        {
            AudioController.Instance.PlayUISound("button_click", false);
            AudioController.Instance.PlayUISound("transition_long", false);
        }

        // Only index 1 can show the upgrade button badge, and only while its notification is
        // pending.
        if (upgradeindex == 1)
        {
            m_upgradeButtonBadge.SetActive(SingletonManager<GlobalManager>.Get.m_notificationManager.ShouldShowNotification(NotificationManager.eNotificationPlaces.UPGRADE_BUTTON));
        }
        else
        {
            m_upgradeButtonBadge.SetActive(false);
        }

        // Any int is cast without a range check, and the enum name is sent as analytics before
        // playerData applies it.
        _currentUpgrade = (BASECURRENTUPGRADE)upgradeindex;
        SendRGA(_currentUpgrade.ToString());
        // Skipped if called before Start has created playerData; the section and analytics are
        // still recorded.
        if(playerData != null)
            playerData.GoTOUpgrade(ref _currentUpgrade, SetUpgradePopup);
    }
    /// <summary>
    /// Unlike the int overload, this plays no sound, sends no analytics and touches no tutorial
    /// state. Passing false gives GoTOUpgrade a null popup callback.
    /// </summary>
    public void GotoUpgradeState(BASECURRENTUPGRADE type,bool showPopup = true)
    {
        _currentUpgrade = type;
        if (playerData != null)
        {
            if(showPopup)
                playerData.GoTOUpgrade(ref _currentUpgrade, SetUpgradePopup);
            else
                playerData.GoTOUpgrade(ref _currentUpgrade, null);
        }
    }
    /// <summary>
    /// Only records the type; no UI is refreshed.
    /// </summary>
    public void UpdateUpgradeState(BASECURRENTUPGRADE type)
    {
        if (_currentUpgrade == type)
            return;
        _currentUpgrade = type;
    }
	
	/// <summary>
	/// Loaded from PlayerPrefs in OnEnable before being tested there.
	/// </summary>
	private bool m_baseWelcomeMsgShowed;

    //Creates the playeData of the current tier.
    public void CreatePlayerData(int tierindex, Action levelTransitionEvent=null)
    {
        // The old tier object is dropped entirely. SetUIComponents then wires the new one to the
        // buttons, display groups and this controller's callbacks.
        playerData = null;
        playerData = new UserCurrentTierData(pvpWarehouseprogressiondata.UpgradeData, tierindex,m_uiManagerRef.PVPUpgradeComplete, levelTransitionEvent);
        playerData.SetUIComponents(upgradeButtonsList, uiDisplayGroup, uiCommongroup, m_uiManagerRef.PVPUpgradeComplete, GotoUpgradeState, CreateNextTierPlayerData, m_uiManagerRef, UIAnimationData);
        // First base visit under the tutorial: no section is selected, the common group is hidden,
        // the FTUE text and CTA tween are shown, and IsBaseVisited is set so this runs once.
        if (SingletonManager<TutorialManager>.Get != null && !SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsBaseVisited)
        {
            m_notbadge.SetActive(SingletonManager<GlobalManager>.Get.m_notificationManager.ShouldShowNotification(NotificationManager.eNotificationPlaces.CARRIER_UPGRADE));
            _currentUpgrade = BASECURRENTUPGRADE.NONE;
            uiCommongroup.m_CommonGrpObj.SetActive(false);
            m_ftueText.gameObject.SetActive(true);
            SingletonManager<GlobalManager>.Get.StartStopTweenAnimation(m_carrierWhiteCTA, true, true);
            SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsBaseVisited = true;
        }
        else  
        {
            m_ftueText.gameObject.SetActive(false);
            // Picks the section: 100 cast to the enum if the tier is maxed, otherwise ECONOMY
            // stays if it was current and anything else becomes 1. For example, SHIELD on an
            // unmaxed tier becomes 1.
            _currentUpgrade = (BASECURRENTUPGRADE)(playerData.IsCurrentTierMaxed() ? 100 : _currentUpgrade != BASECURRENTUPGRADE.ECONOMY ? 1 : (int)_currentUpgrade);
        }
        // If the chosen section is LEVELUP and the level is maxed, it is replaced with 1000 cast
        // to the enum; otherwise it is kept.
        if (_currentUpgrade == BASECURRENTUPGRADE.LEVELUP)
        {
            _currentUpgrade = (BASECURRENTUPGRADE)(playerData.CheckLevelMaxed() ? 1000 : (int)_currentUpgrade);
        }
        GotoUpgradeState(_currentUpgrade,false);
        // Points an existing upgrade popup at the new tier data so it does not keep showing the
        // discarded object.
        if (upgradePopup != null)
        {
            upgradePopup.SetInfo(playerData, null, null, null, null);
        }
    }
    /// <summary>
    /// Called on + button click
    /// </summary>
    public void UpgradeLevel()
    {
        // Pressing + closes whichever section message is open by moving to its hide state; only
        // the carrier step also clears the tutorial CTAs.
        if (SingletonManager<TutorialManager>.Get != null)
        {
            // Hide Carrier Msg CTA
            if (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S7_SHOW_CARRIER_MSG)
            {
                SingletonManager<TutorialManager>.Get.ClearCTAs();
                SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S7_HIDE_CARRIER_MSG, showWarning: true);
            }
            else if (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S7_SHOW_SHIELD_MSG)
            {
                SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S7_HIDE_SHIELD_MSG, showWarning: true);
            }
            else if (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S7_SHOW_DESTROYER_MSG)
            {
                SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S7_HIDE_DESTROYER_MSG, showWarning: true);
            }
            else if (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S7_SHOW_ECONOMY_MSG)
            {
                SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S7_HIDE_ECONOMY_MSG, showWarning: true);
            }
        }


        // While the upgrade button notification is pending, the first press turns off the base,
        // carrier, global nav and upgrade button notifications and hides both badges.
        if (SingletonManager<GlobalManager>.Get.m_notificationManager.ShouldShowNotification(NotificationManager.eNotificationPlaces.UPGRADE_BUTTON))
        {
            SingletonManager<GlobalManager>.Get.m_notificationManager.TurnOffNotification(NotificationManager.eNotificationPlaces.BASE_BUTTON);
            SingletonManager<GlobalManager>.Get.m_notificationManager.TurnOffNotification(NotificationManager.eNotificationPlaces.CARRIER_UPGRADE);
            SingletonManager<GlobalManager>.Get.m_notificationManager.TurnOffNotification(NotificationManager.eNotificationPlaces.GLOBAL_NAV);
            SingletonManager<GlobalManager>.Get.m_notificationManager.TurnOffNotification(NotificationManager.eNotificationPlaces.UPGRADE_BUTTON);
            m_upgradeButtonBadge.SetActive(false);
            m_notbadge.SetActive(false);
        }

        AudioController.Instance.PlayUISound("popup", false);



        // LEVELUP moves to the next tier through CreateNextTierPlayerData; any other section buys
        // its next upgrade and may switch sections through GotoUpgradeState.
        if (_currentUpgrade == BASECURRENTUPGRADE.LEVELUP)
        {
            playerData.NextLevelUp(CreateNextTierPlayerData, SetUpgradePopup);
        }
        else
        {
            playerData.NextUpgrade(_currentUpgrade, GotoUpgradeState, SetUpgradePopup);
        }
    }
    public void SetUpgradePopup(string existingupgrade=null)
    {
        // Builds the popup only once. Later calls do nothing, and their existingupgrade argument
        // is ignored.
        if (upgradePopup == null)
        {
             upgradePopup = (PlayerBaseUpgradePopup)PopupController.Instance.ActivatePopup("PlayerBaseUpgradePopup", null, SlideFrom.RIGHTSIDE);
            upgradePopup.SetInfo(playerData, existingupgrade,null,null
                ,playerData.AfterPopUpCloseAnimations);
        }
    }
    public void SetUpgradeCompletePopUp(BASECURRENTUPGRADE type)
    {
            // A new popup is activated on every call and replaces the stored reference.
            upgradeCompletePopup = (PlayerBaseUpgradeCompletePopup)PopupController.Instance.ActivatePopup("PlayerBaseUpgradeCompletePopup", null, SlideFrom.RIGHTSIDE);
        upgradeCompletePopup.SetPopupInfo(LocalizedUpgradeKey(type), ScriptLocalization.Get("key_playerBase"), playerData.AfterPopUpCloseAnimations);
    }
    /// <summary>
    /// Any type other than the four sections, such as NONE or LEVELUP, yields an empty title.
    /// </summary>
    public string LocalizedUpgradeKey(BASECURRENTUPGRADE type)
    {
        string rtmsg = string.Empty;
        switch (type)
        {
            case BASECURRENTUPGRADE.CARRIER:
                rtmsg = ScriptLocalization.Get("Key_carrier");
                break;
            case BASECURRENTUPGRADE.SHIELD:
                rtmsg = ScriptLocalization.Get("Key_Shield");
                break;
            case BASECURRENTUPGRADE.DESTROYER:
                rtmsg = ScriptLocalization.Get("Key_Destroyer");
                break;
            case BASECURRENTUPGRADE.ECONOMY:
                rtmsg = ScriptLocalization.Get("Key_Economy");
                break;
           
        }
        return rtmsg;
    }
 
    /// <summary>
    /// Activates the popup to display the upgraded popup with the previous and current playerLevel(upgrade) and notifies that certain amounts of generation rates are Enabled now
    /// </summary>
    public void SetEconomyUpgradedPopUp()
    {
        // If playerData still holds the economy data already shown, nothing happens, so repeated
        // tier events give one popup.
        if (currentEconomyProgressiondata != null && currentEconomyProgressiondata == playerData.playerEconomyupgradedata.currentUpgradedata)
        {
            return;
        }
        // Previous data is only overwritten when the new tier supplies one, so a value captured in
        // CreateNextTierPlayerData survives a null here.
        if (playerData.playerEconomyupgradedata.previousUpgradedata != null)
        {
            previousEconomyProgressiondata = playerData.playerEconomyupgradedata.previousUpgradedata;
        }
       
        currentEconomyProgressiondata = playerData.playerEconomyupgradedata.currentUpgradedata;
        // Shown only when both ends are known, with the tier index read from the profile at this
        // moment.
        if (previousEconomyProgressiondata != null && currentEconomyProgressiondata != null)
        {
            PlayerBaseEconomyUpgradePopUp EconomyUpgradePopUpScript = (PlayerBaseEconomyUpgradePopUp)PopupController.Instance.ActivatePopup("BaseEconomyUpgradedPopUp", null, SlideFrom.RIGHTSIDE);
             EconomyUpgradePopUpScript.SetInfo(SingletonManager<GlobalManager>.Get.m_playerProfile.m_carrierUpgrade.m_tierIndex, previousEconomyProgressiondata, currentEconomyProgressiondata,playerData.LevelMaxedPopUp);
        }
    }
    public void UpgradeCompletePopUpCallback()
    {
        
    }

    /// <summary>
    /// gets called if we just buy current upgrades .. not any point upgrade.
    /// </summary>
    public void CreateNextTierPlayerData()
    {
        // Captures the current economy data before the rebuild replaces playerData, so the economy
        // popup can compare old and new. Passing the stored index means the int overload rebuilds
        // at that same tier unless it is past the last one.
        previousEconomyProgressiondata = playerData.playerEconomyupgradedata.currentUpgradedata;
        CreateNextTierPlayerData(playerBasetierindex);
    }

    public void CreateNextTierPlayerData(int tierindex)
    {
        // An open upgrade popup defers the advance to its close, and so does an open complete
        // popup while this screen is active. Each deferral reruns the parameterless overload,
        // which re-reads the stored index.
        if (upgradePopup != null && upgradePopup.gameObject.activeSelf)
        {
            upgradePopup.SetPopupCloseEvent(CreateNextTierPlayerData);
            return;
        }
        if (upgradeCompletePopup != null && upgradeCompletePopup.gameObject.activeSelf && gameObject.activeSelf)
        {
            upgradeCompletePopup.SetCloseCallBack(CreateNextTierPlayerData);
            return;
        }
        // While the screen is inactive the advance is stored for OnEnable instead of rebuilding
        // now.
        if(!gameObject.activeSelf)
        {
            CallWhileActiveSelf = CreateNextTierPlayerData;
            return;
        }
        //max tier count check//
        if (tierindex >= playerData.totalTiercount + 1)
        {
            _currentUpgrade = BASECURRENTUPGRADE.LEVELMAXED;
            playerData.newLevelEventTrigger = SetEconomyUpgradedPopUp;
            playerData.objUICommongroup.Update(playerData);
            playerData.objUIdisplaygroup.SetLevelMaxed(playerData.playerTierindex);
        }
        else if (playerBasetierindex < tierindex+1)
        {
            playerBasetierindex = tierindex;
            CreatePlayerData(playerBasetierindex, SetEconomyUpgradedPopUp);
        }
    }
    /// <summary>
    /// Sends a Base_Menu event with the section name in Param_0 and the last mission, result, boss
    /// and win mission in Param_5 to Param_8; Param_1 to Param_4 are not set.
    /// </summary>
    void SendRGA(string param0)
    {
        RGAEvent rga = new RGAEvent();
        rga.EventName = "Base_Menu";
        rga.Param_0 = param0;

        rga.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        rga.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        rga.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        rga.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        rga.SendEvent();
    }
}
