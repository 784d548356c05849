/*
 * Drives one mission slot in the mission list. It colours the icon backgrounds by mission
 * category, or with low-threat-rating colours when the equipped vehicle fails the mission's check.
 * It also sets the vehicle and mission sprites, shows a cooldown timer for grind missions that are
 * not yet playable, and plays a tick-mark completion animation. Start runs Initialize for the
 * colour and completion checks, then sets sprites and the timer. OnEnable repeats the colour and
 * completion checks only after Start has run. m_missionInfo must be assigned before Start, because
 * almost every method reads it.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using TraningState = TutorialManager.TutorialState;

/// <summary>
/// Class to handle mission icons.
/// </summary>
public class MissionIconsController : MonoBehaviour
{


    #region [PUBLIC_VARS]

    /// <summary>
    /// Data of missionInfo coming from DataWarehouse.
    /// </summary>
    [HideInInspector]
    public MissionData m_missionInfo;

    //---------------------------Mission Icon BG------------------------
    public Color m_glowBGTRLowColor;

    /// <summary>
    /// Applied by CheckForLowTRForMissionIconUI when CheckTRMatch fails. They replace the category
    /// colours until a later check passes and SetMissionIconBGColor restores them.
    /// </summary>
    public Color m_bGTRLowColor;

    //---------------------------------------------------------------------

    //--------------------------Mission Icon--------------------------------

    /// <summary>
    /// MiniBossIcon Size
    /// </summary>
    public Vector2 m_miniBossIconSize;

    /// <summary>
    /// BossIcon Size
    /// </summary>
    public Vector2 m_bossIconSize;

    //-------------------------------------------------------------------------

    //--------------------------Vehicle Icon Movement--------------------------

    public float m_vehicleIconStartPos;

    /// <summary>
    /// StartVehicleMovement first shifts the icon down by m_vehicleIconStartPos from its current
    /// anchored position. It then tweens the local position to (0, m_vehicleIconEndPos) over
    /// m_vehicleIconMoveUpDuration seconds.
    /// </summary>
    public float m_vehicleIconEndPos;

    public float m_vehicleIconMoveUpDuration;

    //-------------------------------------------------------------------------

    /// <summary>
    /// Reference to UIManager script
    /// </summary>
    public UIManager m_uiManagerRef;

    /// <summary>
    /// Timer text to display time remaining or interval for grind mission.
    /// </summary>
    public GameObject m_grindTimerInfoContainer;

    /// <summary>
    /// Activated and restarted by MissionIsSelected. m_rippleEffectDelayTime is the number of
    /// seconds before MissionIsSelected schedules itself to run again.
    /// </summary>
    public GameObject m_selectedMissionRippleGO;
    public float m_rippleEffectDelayTime;

    #region A E 3 4 7 5 3 _ b i k e _ v e h i c l e _ m e r g e
    /// <summary>
    /// Mission Icon BG
    /// </summary>
    public Image m_missionIconGlowBG;

    /// <summary>
    /// BackGround Icon of mission item
    /// </summary>
    public Image m_missionIconBG;

    /// <summary>
    /// Mission Icon
    /// </summary>
    public Image m_missionIcon;

    /// <summary>
    /// Image to show vehicle icon in missionslot
    /// </summary>
    public Image m_vehicleIcon;
    /// <summary>
    /// Played by MissionVehicleCheckMarkAnimation, only for the mission the player last played.
    /// </summary>
    public DOTweenAnimation m_vehicleIconAnim;

    /// <summary>
    /// Mission time remaining Text  to show grind mission timer.
    /// </summary>
    public Text m_grindTimerText;


    public CanvasGroup m_missionIconsCanvasGroup;


    //--------------------MISSION COMPLETED ANIM FLAGS------------------

    public Color m_glowBGGreyedOutColor;
    /// <summary>
    /// Used with the glow colour above when a completed mission is drawn in its finished state
    /// without replaying the animation.
    /// </summary>
    public Color m_bGGreyedOutColor;

    //------------------------------------------------------------------

    //--------------------------ICONBG COLORS-------------------

    public Color m_progressionGrindTBBIconBGColor;

    /// <summary>
    /// SetMissionIconBGColor picks one background and glow pair per category. Boss and Mini_Boss
    /// have their own pairs; Progression, Grind, Try_Before_Buy and OwnAndPlay share the
    /// progression pair.
    /// </summary>
    public Color m_miniBossIconBGColor;

    public Color m_bossIconBGColor;
    //-----------------------------------------------------------

    //--------------------------ICONGLOWBG COLORS-------------------
    public Color m_progressionGrindTBBIconGlowBGColor;

    public Color m_miniBossIconGlowBGColor;

    public Color m_bossIconGlowBGColor;

    //-----------------------------------------------------------
    #endregion

    public GameObject m_bossCompleteVFX;

    /// <summary>
    /// EnableAndScaleMissionIconGO resets this object's scale to one before activating it.
    /// </summary>
    public GameObject m_missionIconGO;

    /// <summary>
    /// Scaled to one and its Image enabled for completed missions that skip the animation.
    /// </summary>
    public GameObject m_missionCompletedTickMark;
    #endregion [PUBLIC_VARS]

    #region [PRIVATE_VARS]

    /// <summary>
    /// To check whether timer is on or off.
    /// </summary>
    private bool m_isGrindMissionTimerOn;

    #endregion [PRIVATE_VARS]

    #region [MONOBEHAVIOUR_METHODS]

    /// <summary>
    /// On the first enable Start has not run, so m_startCalled is false and Initialize does these
    /// checks instead. On later enables the slot refreshes its colours and completion state. The
    /// subscription is added on every enable and removed in OnDisable, so the handler is not added
    /// twice.
    /// </summary>
    void OnEnable()
    {
        if (m_startCalled)
        {
            CheckForLowTRForMissionIconUI();
            CheckForMissionCompleteAnimation();
        }
        MessageManagerScript.OnWeaponVehicleUpgradeDone += CheckForLowTRForMissionIconUI;
    }

    /// <summary>
    /// Set to true only at the end of Initialize.
    /// </summary>
    bool m_startCalled = false;

    /// <summary>
    /// Function called before the first frame.
    /// </summary>
    void Start()
    {
        Initialize();
        // Compares enum order: interaction stays off while the tutorial is before
        // EVENT_SELECTMISSION_THREATRATING. It is turned back on by EnableButtonInteraction when
        // the vehicle move tween completes. With no TutorialManager, interaction is enabled at
        // once.
        if (SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState() < TraningState.EVENT_SELECTMISSION_THREATRATING)
        {
            m_EnableInteraction = false;
        }
        else
        {
            m_EnableInteraction = true;
        }
        SetMissionIcon();

        CheckForTimeBoundGrindMission();

        CheckForCurrencyRewardAndXP();
    }

    /// <summary>
    /// Colours are set before the completion check, so a completed mission's greyed-out colours
    /// overwrite the category or low-threat-rating colours. Setting m_startCalled here lets
    /// OnEnable repeat both steps on later enables.
    /// </summary>
    void Initialize()
    {
        // Calling this two function once out of onEnable()
        if (CheckTRMatch())
        {
            SetMissionIconBGColor();
        }
        else
        {
            CheckForLowTRForMissionIconUI();
        }
        CheckForMissionCompleteAnimation();
        m_startCalled = true;
    }

    //Function which moves the vehicle icon

    public IEnumerator StartVehicleMovement(float _delay)
    {
        // A coroutine, so it only runs when started with StartCoroutine. OnDisable stops it if the
        // delay has not finished.
        yield return new WaitForSeconds(_delay);
        EnableDisableAircraftImage(true);
        // The offset is relative to the current anchored position, but the tween target is an
        // absolute local position. For example, with a start pos of 50 and an end pos of 0, the
        // icon drops 50 units and then rises to local y 0.
        m_vehicleIcon.GetComponent<RectTransform>().anchoredPosition += Vector2.down * m_vehicleIconStartPos;
        m_vehicleIcon.gameObject.GetComponent<RectTransform>().DOLocalMove(new Vector3(0, m_vehicleIconEndPos), m_vehicleIconMoveUpDuration).OnComplete(EnableButtonInteraction); ;
    }

    /// <summary>
    /// Enable/Disables Aircraft Image
    /// </summary>
    /// <param name="_value">enable or disbale</param>
    public void EnableDisableAircraftImage(bool _value)
    {
        m_vehicleIcon.enabled = _value;
    }

    /// <summary>
    /// Enables buttons interaction after tween ends
    /// </summary>
    public void EnableButtonInteraction()
    {
        m_EnableInteraction = true;
    }

    /// <summary>
    /// Function used to get currency and xp rewards from mission info.
    /// </summary>
    private void CheckForCurrencyRewardAndXP()
    {
        // Copies the three currency amounts from the mission reward into a CurrencyHolder and
        // takes GetNonZeroCurrency from it. For Try_Before_Buy missions, the value is replaced by
        // the UIManager's reward value for the mission key.
        CurrencyHolder ch = new CurrencyHolder();
        CurrencyItem ci = new CurrencyItem();
        ch.GrindCurrency = m_missionInfo.MissionReward.CurrencyReward.GrindCurrency;
        ch.PremiumCurrecny = m_missionInfo.MissionReward.CurrencyReward.PremiumCurrecny;
        ch.IntelCurrency = m_missionInfo.MissionReward.CurrencyReward.IntelCurrency;
        ci = ch.GetNonZeroCurrency();
        if (m_missionInfo.MissionCategory == eMissionCategory.Try_Before_Buy)
        {
            ci.value = m_uiManagerRef.GetTBBMissionRewardValue(m_missionInfo.Key);
        }
        switch (ci.type)
        {
            case eCurrencyType.GRIND:
                break;
            case eCurrencyType.INTEL:
                break;
            case eCurrencyType.PREMIUM:
                break;
        }
    }

    /// <summary>
    /// Function called on every tick.
    /// </summary>
    void Update()
    {
        if (m_isGrindMissionTimerOn)
        {
            // The timer key is built from the currently selected tier and the mission's required
            // vehicle. The remaining seconds are formatted into the text every frame.
            m_grindTimerText.text = m_uiManagerRef.GetFormatedTime(AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds(m_uiManagerRef.GetGrindTimerKey(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier, m_missionInfo.RequiredVehicle))).ToString();
        }
        // When the countdown reaches zero or below, the flag is cleared before the call below.
        // Because EnableDisableGrindTimerInfo needs both its argument and the flag, the container
        // is hidden.
        if (AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds(m_uiManagerRef.GetGrindTimerKey(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier, m_missionInfo.RequiredVehicle)) <= 0 && m_isGrindMissionTimerOn)
        {
            m_isGrindMissionTimerOn = false;
            EnableDisableGrindTimerInfo(m_isGrindMissionTimerOn);
        }
    }

    /// <summary>
    /// Function to enable or disable grind timer info which is a container text with "Cooldown Remaining Text" and a timer.
    /// </summary>
    /// <param name="_enableDisable"></param>
    public void EnableDisableGrindTimerInfo(bool _enableDisable)
    {
        // The container shows only when the argument is true and a grind timer is running. A
        // caller passing true while no timer is on still hides it.
        if (_enableDisable && m_isGrindMissionTimerOn)
        {
            m_grindTimerInfoContainer.SetActive(true);
        }
        else
        {
            m_grindTimerInfoContainer.SetActive(false);
        }

    }

    /// <summary>
    /// function to to set grind timer text.
    /// <param name="_timerForGrind">string for which timer should be set.</param>
    /// </summary>
    private void SetGrindTimerText(string _timerForGrind)
    {
        m_grindTimerText.text = _timerForGrind;
    }

    /// <summary>
    /// Function to set Threat rating Text and value, TR text gets data from global resource.
    /// </summary>
    /// <param name="_trDesc">TR Description</param>
    /// <param name="_trValue">TR value</param>
    private void SetTRDescAndValue(string _trDesc, int _trValue)
    {
    }

    /// <summary>
    /// Function to set Mission Icon.
    /// </summary>
    private void SetMissionIcon()
    {
        SetTRDescAndValue(m_uiManagerRef.GetMissionTRDesc(m_missionInfo.MissionCategory, false), m_missionInfo.RequiredThreatRating);

        if (m_missionInfo.RequiredVehicle == eVehicleType.HIGHALTITUDE)
        {
            // The vehicle sprite comes from the UIManager's vehicle class icon for the required
            // vehicle type.
            m_vehicleIcon.sprite = m_uiManagerRef.GetVehicleClassIcon(m_missionInfo.RequiredVehicle).sprite;
        }
        else
        {
            m_vehicleIcon.sprite = m_uiManagerRef.GetVehicleClassIcon(m_missionInfo.RequiredVehicle).sprite;
        }
        // Resizes the image to the pixel size of the sprite just assigned.
        m_vehicleIcon.SetNativeSize();

        if (m_missionInfo.MissionCategory == eMissionCategory.Try_Before_Buy && !string.IsNullOrEmpty(m_missionInfo.WeaponsToTry))
        {
            // For Try_Before_Buy missions that name a weapon, the icon and its size come from that
            // weapon's group, with 1 passed as the tier. Every other mission uses WeaponGroup.None
            // and the currently selected tier.
            TypeInfoScript.WeaponGroup group = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(m_missionInfo.WeaponsToTry).MyType;
            m_missionIcon.sprite = m_uiManagerRef.GetIconByMissionCategory(m_missionInfo.MissionCategory, group, 1);
            m_missionIcon.rectTransform.sizeDelta = m_uiManagerRef.GetDimensionsForMissionIcon(m_missionInfo.MissionCategory, group);
        }
        else
        {
            m_missionIcon.sprite = m_uiManagerRef.GetIconByMissionCategory(m_missionInfo.MissionCategory, TypeInfoScript.WeaponGroup.None, SingletonManager<GlobalManager>.Get.m_currentSeledtedTier);
            m_missionIcon.rectTransform.sizeDelta = m_uiManagerRef.GetDimensionsForMissionIcon(m_missionInfo.MissionCategory, TypeInfoScript.WeaponGroup.None);
        }
    }




    #endregion[MONOBEHAVIOUR_METHODS]

    #region [RIPPLE_EFFECT CODE]

    /// <summary>
    /// Re-activates the ripple, restarts every DOTweenAnimation under it, then schedules itself
    /// again after m_rippleEffectDelayTime. This loops until ToggleRippleEffect(false) calls
    /// CancelInvoke. The string passed to Invoke must match the method name.
    /// </summary>
    private void MissionIsSelected()
    {
        m_selectedMissionRippleGO.SetActive(true);
        DOTweenAnimation[] all = m_selectedMissionRippleGO.GetComponentsInChildren<DOTweenAnimation>();
        for (int i = 0; i < all.Length; i++)
        {
            all[i].DORestart(false);
        }
        Invoke("MissionIsSelected", m_rippleEffectDelayTime);
    }

    public void ToggleRippleEffect(bool _onOff)
    {
        if (_onOff)
        {
            // The m_rippleIsOn guard stops a second call to ToggleRippleEffect(true) from starting
            // a second Invoke chain. Turning the ripple off always deactivates it and cancels the
            // chain, even when it is already off.
            if (!m_rippleIsOn)
            {
                m_rippleIsOn = true;
                MissionIsSelected();
            }
        }
        else
        {
            m_rippleIsOn = false;
            m_selectedMissionRippleGO.SetActive(false);
            CancelInvoke("MissionIsSelected");
        }
    }
    #endregion

    #region
    /// <summary>
    /// Function to check if missions is time bound grind mission.
    /// </summary>
    private void CheckForTimeBoundGrindMission()
    {
        // The timer runs only for Grind missions that the UIManager reports as not playable; every
        // other mission turns it off. The container is then set to match the flag.
        if (m_missionInfo.MissionCategory == eMissionCategory.Grind)
        {
            if (m_uiManagerRef.IsGrindMissionPlayable(m_missionInfo))
            {
                m_isGrindMissionTimerOn = false;
            }
            else
            {
                m_isGrindMissionTimerOn = true;
            }
        }
        else
        {
            m_isGrindMissionTimerOn = false;
        }
        EnableDisableGrindTimerInfo(m_isGrindMissionTimerOn);
    }

    #endregion [GRIND_TIMER_METHODS]

    #region [MISSION_ICONBG_MIMIC_MISSION_ICON]
    /// <summary>
    /// Function to set Mission Icon BG according to he mission,some rare missions will have different color than  others.
    /// </summary>
    private void SetMissionIconBGColor()
    {
        // Each image is null-checked, and its colour is written only when it differs. Categories
        // not listed leave both colours unchanged.
        switch (m_missionInfo.MissionCategory)
        {
            case eMissionCategory.Boss:
                if (m_missionIconGlowBG != null && m_missionIconGlowBG.color != m_bossIconGlowBGColor)
                {
                    m_missionIconGlowBG.color = m_bossIconGlowBGColor;
                }
                if (m_missionIconBG != null && m_missionIconBG.color != m_bossIconBGColor)
                {
                    m_missionIconBG.color = m_bossIconBGColor;
                }
                break;
            case eMissionCategory.Mini_Boss:
                if (m_missionIconGlowBG != null && m_missionIconGlowBG.color != m_miniBossIconGlowBGColor)
                {
                    m_missionIconGlowBG.color = m_miniBossIconGlowBGColor;
                }
                if (m_missionIconBG != null && m_missionIconBG.color != m_miniBossIconBGColor)
                {
                    m_missionIconBG.color = m_miniBossIconBGColor;
                }
                break;
            case eMissionCategory.Progression:
            case eMissionCategory.Grind:
            case eMissionCategory.Try_Before_Buy:
            case eMissionCategory.OwnAndPlay:
                if (m_missionIconBG != null && m_missionIconBG.color != m_progressionGrindTBBIconBGColor)
                {
                    m_missionIconBG.color = m_progressionGrindTBBIconBGColor;
                }
                if (m_missionIconGlowBG != null && m_missionIconGlowBG.color != m_progressionGrindTBBIconGlowBGColor)
                {
                    m_missionIconGlowBG.color = m_progressionGrindTBBIconGlowBGColor;
                }
                break;
        }
    }

    public void EnableAndScaleMissionIconGO()
    {
        m_missionIconGO.transform.localScale = new Vector3(1, 1, 1);
        m_missionIconGO.SetActive(true);
    }

    /// <summary>
    /// Set false in Start during early tutorial states, and set true otherwise or when the vehicle
    /// move tween completes.
    /// </summary>
    public bool m_EnableInteraction;


    #endregion

    #region [MISSION_COMPLETED_ANIMATION]

    private bool m_rippleIsOn = false;

    /// <summary>
    /// Check for Mission completed animation. If any animation is remained , it plays the animation.
    /// </summary>
    private void CheckForMissionCompleteAnimation()
    {

        // Unity's overloaded equality makes a destroyed component compare equal to null. This
        // matters because the method is also a handler on the RegisterAllMissionsAnimation event.
        if (this != null)
        {
            switch (m_missionInfo.MissionCategory)
            {
                case eMissionCategory.Progression:
                case eMissionCategory.Boss:
                case eMissionCategory.Mini_Boss:
                    // For Progression, Boss and Mini_Boss missions, the slot goes straight to its
                    // finished state when two things hold. First, GlobalManager reports the
                    // mission as not eligible to display for the current tier and cluster. Second,
                    // either no last-mission animation is pending or that animation belongs to a
                    // different mission. The finished state hides the vehicle, shows the tick and
                    // greys both backgrounds. Otherwise the delayed animation path is started.
                    if (!SingletonManager<GlobalManager>.Get.IsMissionEligibleToDisplay(m_missionInfo, SingletonManager<GlobalManager>.Get.m_currentSeledtedTier, m_missionInfo.ClusterIndex)
                        && (!SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim || SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission != m_missionInfo.Key))
                    {
                        EnableDisableAircraftImage(false);
                        m_missionCompletedTickMark.transform.localScale = new Vector3(1, 1, 1);
                        m_missionCompletedTickMark.GetComponent<Image>().enabled = true;
                        m_missionIconGlowBG.color = m_glowBGGreyedOutColor;
                        m_missionIconBG.color = m_bGGreyedOutColor;
                    }
                    else
                    {
                        StartCoroutine(StartCheckForMissionCompleteAnimation());
                    }
                    break;

                case eMissionCategory.Try_Before_Buy:
                    break;

                case eMissionCategory.Grind:
                    break;

            }
        }
    }

    /// <summary>
    /// Funtion to start Mission Completed Animation, ANimation is timely bound.
    /// </summary>
    private IEnumerator StartCheckForMissionCompleteAnimation()
    {
        // After 0.6 seconds, only Progression and Mini_Boss missions go on to the vehicle
        // animation; Boss and the other categories do nothing.
        yield return new WaitForSeconds(0.6f);

        switch (m_missionInfo.MissionCategory)
        {
            case eMissionCategory.Progression:
                MissionVehicleCheckMarkAnimation();
                break;
            case eMissionCategory.Boss:
                break;
            case eMissionCategory.Mini_Boss:
                MissionVehicleCheckMarkAnimation();
                break;
            case eMissionCategory.Try_Before_Buy:
                break;
            case eMissionCategory.Grind:
                break;
        }
    }

    /// <summary>
    /// Function to animate the Aircraft Image when mission is completed.
    /// </summary>
    private void MissionVehicleCheckMarkAnimation()
    {	
		// While any popup is in history, the animation is deferred: the whole completion check is
		// subscribed to RegisterAllMissionsAnimation, and OnDisable removes it. With no popups,
		// the animation plays only when three things hold. The mission is not eligible to display,
		// PlayLastMissionAnim is set, and this mission's key is the last played one.
		if (PopupController.Instance.popUpHistory.Count <= 0)
        {
            if (!SingletonManager<GlobalManager>.Get.IsMissionEligibleToDisplay(m_missionInfo, SingletonManager<GlobalManager>.Get.m_currentSeledtedTier, m_missionInfo.ClusterIndex) && SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim)
            {
                if (SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission == m_missionInfo.Key)
                {
                    // The non-interactive panel is enabled before the animation plays.
                    m_uiManagerRef.EnableDisableNonInteractivePanel(true);
                    m_vehicleIconAnim.DOPlay();
                }
            }
        }
		else{
			MessageManagerScript.RegisterAllMissionsAnimation += CheckForMissionCompleteAnimation;
		}
    }

    /// <summary>
    /// Function called via animation event at the end of missioncomplete animation.
    /// </summary>
    public void OnCheckMarkAnimComplete()
    {
        // Mini_Boss missions activate the completion VFX. Every category then raises
        // OnProgressionMissionComplete.
        switch (m_missionInfo.MissionCategory)
        {
            case eMissionCategory.Progression:
                break;
            case eMissionCategory.Boss:
                break;
            case eMissionCategory.Mini_Boss:
                PlayVFX();
                break;
            case eMissionCategory.Try_Before_Buy:
                break;
            case eMissionCategory.Grind:
                break;
        }

        MessageManagerScript.OnProgressionMissionComplete();
    }

    /// <summary>
    /// Plays the SanctionCompleted VFX.
    /// </summary>
    private void PlayVFX()
    {
        m_bossCompleteVFX.SetActive(true);
    }

    #endregion

    #region [TR_CHECK_MISSION_ICONS_BG]

    void OnDisable()
    {
        // Stops a pending delayed vehicle movement or completion animation, and removes both event
        // handlers so a disabled slot does not react to them.
        StopAllCoroutines();
        MessageManagerScript.RegisterAllMissionsAnimation -= CheckForMissionCompleteAnimation;
        MessageManagerScript.OnWeaponVehicleUpgradeDone -= CheckForLowTRForMissionIconUI;
    }

    /// <summary>
    /// Also runs on every weapon or vehicle upgrade event while the slot is enabled. When the
    /// threat-rating check fails it applies the low colours; otherwise it restores the category
    /// colours.
    /// </summary>
    public void CheckForLowTRForMissionIconUI()
    {
        if (!CheckTRMatch())
        {
            m_missionIconBG.color = m_bGTRLowColor;
            m_missionIconGlowBG.color = m_glowBGTRLowColor;
        }
        else
        {
            SetMissionIconBGColor();
        }
    }


    /// <summary>
    /// return TR play threat rating match or not.
    /// </summary>
    /// <returns></returns>
    private bool CheckTRMatch()
    {
        // Uses the equipped high-altitude or low-altitude vehicle to match the mission's
        // requirement. For any other vehicle type the key stays null and the method returns true.
        // For example, a HIGHALTITUDE mission whose equipped vehicle fails
        // CheckMissionAndPlayerThreatRating returns false, and the slot shows the low colours.
        string aircraftKey = null;
        if (m_missionInfo.RequiredVehicle == eVehicleType.HIGHALTITUDE)
        {
            aircraftKey = SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedHAVehicle.VehicleKey;
        }
        else if (m_missionInfo.RequiredVehicle == eVehicleType.LOWALITITUDE)
        {
            aircraftKey = SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedLAVehicle.VehicleKey;
        }
        if (aircraftKey != null)
        {
            if (!m_uiManagerRef.CheckMissionAndPlayerThreatRating(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(aircraftKey), m_missionInfo))
            {
                return false;
            }
        }
        return true;
    }
    #endregion



}
