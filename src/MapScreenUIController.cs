/*
 * Drives the campaign map screen. On enable it applies tutorial-driven profile changes, then a
 * coroutine waits one frame, resets the zoom, rebuilds the mission icons for the selected tier and
 * focuses one. Which icons are built depends on category, tutorial state and player level.
 * Switching an icon's toggle on zooms the map onto it, opens the mission brief and hides the other
 * icons; MapZoomOut reverses this. After a mission result, the progression-complete message pops
 * out finished icons, destroys them and pops in the next cluster, mini-boss or boss set. Shared
 * flags on the global game data (NewTierUnlocked, NewClusterUnlocked, PlayLastMissionAnim) choose
 * which animation path runs and are cleared when it ends. The screen also fills the text, colours
 * and image for consumable ad rewards and sends an analytics event when one is granted.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;
using System.Linq;

/// <summary>
/// Makes Unity call the lifecycle methods such as Awake, OnEnable and Update in the editor as well,
/// so the singleton lookups below also run outside play mode.
/// </summary>
[ExecuteInEditMode]
public class MapScreenUIController : BaseUIController
{

	/// <summary>
	/// Extra pause in seconds added after the mini-boss pop-out, before RefreshClusterAndAminate
	/// loads the next mini-boss or boss set.
	/// </summary>
	public float m_timeToWaitForNextBoss = .65f;
    /// <summary>
    /// Stagger step in seconds: the icon at list index i starts its pop animation i times this
    /// value after the first, e.g. 0.07 gives index 3 a delay of 0.21 s.
    /// </summary>
    public float m_timeBetweenMissionPop = .07f;

	/// <summary>
	/// Raised only while RefreshClusterAndAminate rebuilds the next progression set, so
	/// InstantiateOnScreen creates those icons at zero scale and the following pop-in grows them.
	/// </summary>
	private bool m_PlayPopInOnNoClusterUnlock;
	/// <summary>
	/// Raised only while RefreshClusterAndAminate rebuilds mini-boss or boss icons;
	/// InstantiateOnScreen then turns their aircraft image off, and starts them at zero scale
	/// unless PlayLastMissionAnim is set.
	/// </summary>
	private bool m_PlayPopInMiniBossUnlock;

	/// <summary>
	/// Grind missions shown by the last PopulateListOfGrindMissions call, at most one per vehicle
	/// type; the random fallback key is drawn from this list.
	/// </summary>
	private List<MissionData> _instantiatedGrindMissions = new List<MissionData>();


	/// <summary>
	/// Banner label that receives the localized cluster intro or outro text whenever m_clusterIntro
	/// is shown.
	/// </summary>
	public Text m_txtClusterIntroOutro;
    public GameObject m_clusterIntro;

    /// <summary>
    /// Delay in seconds before CheckForNewTierPopUp opens a tier-unlocked popup.
    /// </summary>
    public float m_timeToWaitForNewTierPopUp;

    /// <summary>
    /// True from a zooming mission selection until the next zoom out; the delayed
    /// SetGradientWhenZoomIn checks it, so zooming out quickly leaves the zoom overlay hidden.
    /// </summary>
    private bool m_isZoomedIn;
    /// <summary>
    /// Delay in seconds that SetGradientWhenZoomIn waits before showing the zoom overlay.
    /// </summary>
    public float m_timeToWait;

    /// <summary>
    /// Key of one grind mission picked at random when grind icons are built.
    /// SetCurrentFocusedMission focuses it when no boss, mini-boss or progression mission is
    /// available. It keeps its old value if a later rebuild shows no grind icons.
    /// </summary>
    private string m_randomHALAGrindKey;

    public float m_vaultPopUpDelayTime;

    /// <summary>
    /// Duration in seconds of the DOTween scale and move tweens used for zooming and panning.
    /// </summary>
    public float m_zoomSpeed = .5f;
    /// <summary>
    /// X offset added to the negated icon position when the map is centred on an icon without
    /// zooming.
    /// </summary>
    public float m_zoomOutForCenterPoistionOffSet;
    /// <summary>
    /// Offsets used when zooming in: the content moves to (-x + left offset, -y + top offset) of
    /// the selected icon's spawn anchor.
    /// </summary>
    public float m_zoomOutForTopPoistionOffSet;
    public float m_zoomOutForLeftPoistionOffSet;

    /// <summary>
    /// Zoom factor applied to X and Y on zoom-in. The zoom overlay is scaled by its inverse, e.g. 2
    /// gives the overlay a scale of 0.5.
    /// </summary>
    public float m_zZoomVal = 2f;
    /// <summary>
    /// Guard raised while code switches a mission toggle on itself. With the guard up,
    /// OnMissionIconButtonClicked only records the selection and does not zoom in or open the
    /// brief. Each focusing path lowers it again before panning.
    /// </summary>
    private bool m_disableMapZoomOnStart;
    /// <summary>
    /// Overlay shown only while zoomed in; it is reparented under the moving map content on zoom-in
    /// and back under this object on zoom-out.
    /// </summary>
    public GameObject m_gradientParentTobeEnabledOnZoom;
    /// <summary>
    /// Overlay shown while zoomed out and hidden on zoom-in.
    /// </summary>
    public GameObject m_gradientParent;

    public bool enabledRewarder;

    /// <summary>
    /// Ring colours for the consumable reward dialog: Active for the four types
    /// ISActiveConusmableType accepts, Passive for every other type.
    /// </summary>
    public Color ActiveConsumableColor = Color.white;
    public Color PassiveConsumableColor = Color.white;

    /// <summary>
    /// Rewards offered by the consumable ad dialog. OnConsumableReward narrows them to one entry,
    /// and OnVideoClick and OnRewardDone read that entry.
    /// </summary>
    public IEnumerable<IReward> consumableRewards = new List<IReward>();

    /// <summary>
    /// Icon of the last mission whose toggle was switched on; MapZoomOut recentres on it.
    /// </summary>
    private GameObject m_currentSelectedMissionIcon;
    /// <summary>
    /// Every icon created by InstantiateOnScreen, in creation order; pop animations use an icon's
    /// index in this list for their stagger delay.
    /// </summary>
    private List<GameObject> m_instantiatedMissions;
    public GameObject m_templateBtnMission;
    /// <summary>
    /// m_contentToMooveForZoom is translated to pan the map and m_contentToScaleForZoom is scaled
    /// to zoom it.
    /// </summary>
    public GameObject m_contentToMooveForZoom, m_contentToScaleForZoom;
    public GameObject m_mapZoomOutBtn;

    /// <summary>
    /// Dialog texts and image for the consumable reward, filled by OnConsumableReward.
    /// </summary>
    public string dgTitle;
    public string dgSubTitle, dgRewardName;
    public string dgDescription;
    public Sprite rewardImage;
    /// <summary>
    /// Background and ring colours computed by OnConsumableReward for the consumable reward.
    /// </summary>
    private Color rewardBGColor;
    private Color rewardRingColor;

    /// <summary>
    /// Per-category mission lists for the selected tier, refilled by GetElligibleMissionsByType.
    /// Progression and grind are limited to one cluster; the others cover the whole tier. A list
    /// stays null until its category is first assigned.
    /// </summary>
    private List<MissionData> m_clusterProgressionMissions;
    private List<MissionData> m_tierMiniBossMissions;
    private List<MissionData> m_tierGrindMissions;
    private List<MissionData> m_tierTryBeforeBuyMission;
    private List<MissionData> m_tierBossMission;

    public ScrollRect m_bgScroll;
    public GameObject m_broadCastObj;
    public GameObject m_liveImg;
    public Text m_broadCastText;
    /// <summary>
    /// Static, so it is shared by all instances and can be read without a reference; true only
    /// between OnEnable and OnDisable.
    /// </summary>
    public static bool m_isMapScreen = false;
    /// <summary>
    /// Ad reward popups that are open, kept so the next availability call can close them.
    /// </summary>
    private ADRewardPopup pverewardPopup;
    private ADRewardPopup pvprewardPopup;
    bool m_InitCall = true;
    /// <summary>
    /// Icon of the lowest-threat mission stored during the tutorial; Update switches its toggle on
    /// when the player taps during the S3 map message.
    /// </summary>
    private GameObject m_firstFtueMission;

    /// <summary>
    /// Runs base.Awake, rewinds the tutorial missions, then creates the icon list that the enable
    /// coroutine and OnDisable rely on.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        CheckMissionCompletionForTutorial();
        m_instantiatedMissions = new List<GameObject>();
    }
    void OnDestroy()
    {        
    }
    /// <summary>
    /// At one of the three map-return tutorial steps, sets the current cluster index and removes
    /// the later tutorial missions from the completed set. For example, at S4_GO_TO_MAPSCREEN the
    /// cluster becomes 2 and ftue_2 and ftue_3 are removed from the completed set, while ftue_1
    /// stays completed.
    /// </summary>
    void CheckMissionCompletionForTutorial()
    {

        // Each tutorial branch in this class first checks the TutorialManager singleton for null
        // and skips tutorial handling when it is absent.
        if(SingletonManager<TutorialManager>.Get != null)
        {
            switch (SingletonManager<TutorialManager>.Get.CurrentState())
            {
                case TutorialManager.TutorialState.S5_GO_TO_MAPSCREEN:
                    SingletonManager<GlobalManager>.Get.m_playerProfile.CurrentClusterIndex = 3;
                    SingletonManager<GlobalManager>.Get.RemoveFromCompletedMissions("ftue_3");
                    break;
                case TutorialManager.TutorialState.S4_GO_TO_MAPSCREEN:
                    SingletonManager<GlobalManager>.Get.m_playerProfile.CurrentClusterIndex = 2;
                    SingletonManager<GlobalManager>.Get.RemoveFromCompletedMissions("ftue_3");
                    SingletonManager<GlobalManager>.Get.RemoveFromCompletedMissions("ftue_2");
                    break;
                case TutorialManager.TutorialState.S3_GO_TO_MAPSCREEN:
                    SingletonManager<GlobalManager>.Get.m_playerProfile.CurrentClusterIndex = 1;
                    SingletonManager<GlobalManager>.Get.RemoveFromCompletedMissions("ftue_3");
                    SingletonManager<GlobalManager>.Get.RemoveFromCompletedMissions("ftue_2");
                    SingletonManager<GlobalManager>.Get.RemoveFromCompletedMissions("ftue_1");
                    break;
            }
        }
    }
    public override void OnEnable()
    {
		// One-shot warning: the flag is cleared before the popup opens, so it appears on a single
		// visit.
		if (SingletonManager<GlobalManager>.Get.m_gameData.LowQualityWarning)
		{
			SingletonManager<GlobalManager>.Get.m_gameData.LowQualityWarning = false;
			PopupController.Instance.ActivatePopup("PopUpWarningLowQuality");
		}

        m_isMapScreen = true;
        // These handlers are removed again in OnDisable, so the messages only reach this screen
        // while it is enabled.
        MessageManagerScript.RegisterProgressionMissionComplete += OnProgressionMissionComplete;
        MessageManagerScript.TierUnlockedIntroComplete += OnTierUnlockPopUpComplete;
        // Visit counter in the shared game data, incremented on every enable.
        SingletonManager<GlobalManager>.Get.m_gameData.MapScreenVisits++;
        base.OnEnable();
        // Every enable starts zoomed out: the zoom-out overlay is shown, and the zoom overlay is
        // reparented back to this object and hidden.
        m_isZoomedIn = false;
        EnableGO(m_gradientParent);
        SetGradientWhenZoomOut();
        StartCoroutine(PopulateMap());
        // After a win, and only when the global offer flag is set, the one-time offer manager
        // checks the mission that was selected.
        if (SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult == "WIN" && SingletonManager<GlobalManager>.Get.m_displayOTO)
        {
            SingletonManager<GlobalManager>.Get.m_oneTimeOfrMgr.CheckIfOneTimeOfferIsValid(SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.Key);
        }
        m_uiManagerRef.IsLevelUp();

        // Tutorial bookkeeping on each visit. While the base is unvisited it re-enters PVE_ENDS,
        // and it raises NewTierUnlocked when the tier 1 popup is pending. It advances the
        // map-return steps and records the PvP step. Once both the PvP and base flags are true, it
        // marks the tutorial complete.
        if(SingletonManager<TutorialManager>.Get != null)
        {
            if(SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsBaseVisited == false)
            {
                // PVE_ENDS is re-entered only if it has been visited at least once before.
                if(SingletonManager<TutorialManager>.Get.GetStateVisits(TutorialManager.TutorialState.PVE_ENDS) >= 1)
                {
                    SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.PVE_ENDS, false, false);
                }
            }

            if (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S5_REWARDS_5 || SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.PVE_ENDS)
            {
                // Turns a pending tier 1 popup into NewTierUnlocked, so CheckForNewTierPopUp,
                // started at the end of OnEnable, shows it.
                if(SingletonManager<GlobalManager>.Get.m_gameData.Tier1UnlockedPopUp == true)
                {
                    SingletonManager<GlobalManager>.Get.m_gameData.NewTierUnlocked = true;
                }
            }

            if (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S3_GO_TO_MAPSCREEN
                || SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S4_GO_TO_MAPSCREEN
                || SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S5_GO_TO_MAPSCREEN ||
                SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S4_REWARD_4)
            {
                if (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S4_GO_TO_MAPSCREEN)
                {
                    // Each owned LA_MISSILESTRIKE entry whose count is zero or less gets one
                    // added; if the profile has no entry of that type, nothing is added.
                    if(SingletonManager<GlobalManager>.Get.m_playerProfile.OwnedConsumables.Count > 0)
                    {
                        for (int i = 0; i < SingletonManager<GlobalManager>.Get.m_playerProfile.OwnedConsumables.Count; i++)
                        {
                            if(SingletonManager<GlobalManager>.Get.m_playerProfile.OwnedConsumables[i].ConusmableType == TypeInfoScript.ConsumableType.LA_MISSILESTRIKE && SingletonManager<GlobalManager>.Get.m_playerProfile.OwnedConsumables[i].Count <= 0)
                            {
                                SingletonManager<GlobalManager>.Get.m_playerProfile.AddConsumables(TypeInfoScript.ConsumableType.LA_MISSILESTRIKE, 1);
                            }
                        }
                    }
                }
                // Advances the tutorial by one step from any of the four listed states.
                SingletonManager<TutorialManager>.Get.SetNextState();
            }

            if(SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S6_REWARD_6)
            {
                SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsPvpFtueVisited = true;
                SingletonManager<GlobalManager>.Get.m_playerProfile.SavePlayerFTUEState();
            }

            // Completion needs both the PvP and base flags: the state is saved, the tutorial jumps
            // to TUTORIAL_COMPLETED and the player game data is pushed through AsyncController.
            if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsPvpFtueVisited == true && SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsBaseVisited == true)
            {
                SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.TutorialCompleted = true;
                SingletonManager<GlobalManager>.Get.m_playerProfile.SavePlayerFTUEState();
                SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.TUTORIAL_COMPLETED, false, true);
                AsyncController.Instance.UpdatePlayerGameData();
            }
        }
        // Started after the tutorial checks, so a NewTierUnlocked raised above is seen.
        StartCoroutine(CheckForNewTierPopUp());
    }
    /// <summary>
    /// Shows a tier popup when a new tier or the final tier boss is flagged, but only without a
    /// tutorial or from S3_REWARDS_3 on; the comparison relies on the order of the tutorial states.
    /// Tiers above 1 get TierUnlockedPopUp and tier 1 gets TierUnlockedPopUp_2. Neither flag is
    /// cleared here; OnTierUnlockPopUpComplete clears NewTierUnlocked.
    /// </summary>
    IEnumerator CheckForNewTierPopUp()
    {
        if (SingletonManager<TutorialManager>.Get == null || SingletonManager<TutorialManager>.Get.CurrentState() >= TutorialManager.TutorialState.S3_REWARDS_3)
        {
            if (SingletonManager<GlobalManager>.Get.m_gameData.NewTierUnlocked || SingletonManager<GlobalManager>.Get.m_gameData.FinalTierBossCompleted)
            {
                yield return new WaitForSeconds(m_timeToWaitForNewTierPopUp);
                Debug.LogWarning("tier unlock pop up");
                if(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier > 1)
                {
                    PopupController.Instance.ActivatePopup("TierUnlockedPopUp");

                }
                else
                {
                    PopupController.Instance.ActivatePopup("TierUnlockedPopUp_2");

                }
            }
        }
        yield return 0;

    }
    /// <summary>
    /// Yields one frame, then resets the zoom and builds the selected tier's icons. When m_skipFtue
    /// is set, it runs the tier-unlock completion path at once and clears the flag. That path
    /// clears the tier and cluster flags, pops in every icon and focuses a mission.
    /// </summary>
    private IEnumerator PopulateMap()
    {
        yield return null;
        ResetMapScrollRect();
        PopulateMissionsForTier(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier);
        StopCoroutine(PopulateMap());
        if (SingletonManager<GlobalManager>.Get.m_skipFtue)
        {
            OnTierUnlockPopUpComplete();
            SingletonManager<GlobalManager>.Get.m_skipFtue = false;
        }
    }
    public override void Start()
    {
        base.Start();
    }
    /// <summary>
    /// True opens the PVE ad popup when none is open. False closes an open popup, and so does true
    /// while one is already open. Two true calls in a row therefore open the popup and then close
    /// it.
    /// </summary>
    public void OnPVERewardAvaliabilty(bool state)
    {
        if (state == true && pverewardPopup == null)
        {
            pverewardPopup = (ADRewardPopup)PopupController.Instance.ActivatePopup("PVEADRewardPopUp"); ;
        }
        else if (pverewardPopup)
        {
            pverewardPopup.CloseCurrentPopup();
            pverewardPopup = null;
        }
    }
    /// <summary>
    /// Same toggling as the PVE version, using the PVP popup and its own field.
    /// </summary>
    public void OnPVPRewardAvaliabilty(bool state)
    {
        if (state == true && pvprewardPopup == null)
        {
            pvprewardPopup = (ADRewardPopup)PopupController.Instance.ActivatePopup("PVPADRewardPopUp"); ;
        }
        else if (pvprewardPopup)
        {
            pvprewardPopup.CloseCurrentPopup();
            pvprewardPopup = null;
        }
    }
    /// <summary>
    /// Returns to the zoomed-out map and refocuses. m_disableMapZoomOnStart is lowered afterwards
    /// only on the SetCurrentFocusedMission paths that find a mission to focus.
    /// </summary>
    public void SinglePlayerClickFromPvp()
    {
        m_disableMapZoomOnStart = true;
        m_isZoomedIn = false;
        EnableGO(m_gradientParent);
        SetGradientWhenZoomOut();
        SetCurrentFocusedMission();
    }
    /// <summary>
    /// During the S3 map message, any mouse-button-up or Submit release selects the first tutorial
    /// mission and advances the tutorial, unless the tutorial text is still typing.
    /// OnMissionIconButtonClicked returns early in that state, so this selection neither zooms nor
    /// opens the brief.
    /// </summary>
    void Update()
    {
        if (SingletonManager<TutorialManager>.Get != null && gameObject.activeInHierarchy)
        {
            if (Input.GetMouseButtonUp(0) || Input.GetButtonUp("Submit"))
            {
                if (!SingletonManager<TutorialManager>.Get.m_IsTyping)
                {
                    if (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S3_MAPSCREEN_MSG_1 && m_firstFtueMission != null)
                    {
                        m_firstFtueMission.GetComponent<Toggle>().isOn = true;
                        SingletonManager<TutorialManager>.Get.SetNextState();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Destroys every icon and empties the list; the mission lists themselves are kept.
    /// </summary>
    private void DeleteExistingMissionOnScreen()
    {
        for (int i = 0; i < m_instantiatedMissions.Count; i++)
        {
            Destroy(m_instantiatedMissions[i]);
        }
        m_instantiatedMissions.Clear();
    }

    /// <summary>
    /// Rebuilds only when the tier is unlocked for the player; otherwise the existing icons stay.
    /// All five category lists are refreshed, then icons are created for progression, mini-boss,
    /// boss, grind and Try_Before_Buy in that order. Grind and Try_Before_Buy appear for tiers
    /// above 1 or from player level 4, so tier 1 at level 3 shows neither. Before S3_REWARDS_3 only
    /// progression icons are made.
    /// </summary>
    public void PopulateMissionsForTier(int _tierIndex)
    {
        if (SingletonManager<GlobalManager>.Get.m_playerProfile.IsTierUnlockedForPlayer(_tierIndex))
        {
            DeleteExistingMissionOnScreen();

            // Progression and grind use the player's current cluster for this tier; the other
            // categories cover the whole tier.
            GetElligibleMissionsByType(eMissionCategory.Progression, _tierIndex, SingletonManager<GlobalManager>.Get.m_playerProfile.GetCurrentClusterForTier(_tierIndex));
            GetElligibleMissionsByType(eMissionCategory.Grind, _tierIndex, SingletonManager<GlobalManager>.Get.m_playerProfile.GetCurrentClusterForTier(_tierIndex));
            GetElligibleMissionsByType(eMissionCategory.Try_Before_Buy, _tierIndex);
            GetElligibleMissionsByType(eMissionCategory.Mini_Boss, _tierIndex);
            GetElligibleMissionsByType(eMissionCategory.Boss, _tierIndex);

            // On a full rebuild, progression icons are created first, so they take the lowest list
            // indexes and the shortest pop-in delays.
            PopulateListOfMissionOnScreen(m_clusterProgressionMissions);

            if(SingletonManager<TutorialManager>.Get == null)
            {
                PopulateListOfMissionOnScreen(m_tierMiniBossMissions);
                PopulateListOfMissionOnScreen(m_tierBossMission);
                if (_tierIndex > 1 && SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level < 4)
                {
                    PopulateListOfGrindMissions(m_tierGrindMissions);
                    PopulateListOfMissionOnScreen(m_tierTryBeforeBuyMission);
                }

                if(SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level >= 4)
                {
                    PopulateListOfGrindMissions(m_tierGrindMissions);
                    PopulateListOfMissionOnScreen(m_tierTryBeforeBuyMission);
                    SetCurrentFocusedMission();
                }
            }
            else if(SingletonManager<TutorialManager>.Get.CurrentState() >= TutorialManager.TutorialState.S3_REWARDS_3)
            {
                PopulateListOfMissionOnScreen(m_tierMiniBossMissions);
                PopulateListOfMissionOnScreen(m_tierBossMission);
                if (_tierIndex > 1 && SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level < 4)
                {
                    PopulateListOfGrindMissions(m_tierGrindMissions);
                    PopulateListOfMissionOnScreen(m_tierTryBeforeBuyMission);
                }

                if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level >= 4)
                {
                    PopulateListOfGrindMissions(m_tierGrindMissions);
                    PopulateListOfMissionOnScreen(m_tierTryBeforeBuyMission);
                    SetCurrentFocusedMission();
                }
            }

            if(SingletonManager<TutorialManager>.Get == null || (SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState() >= TutorialManager.TutorialState.S3_REWARDS_3))
            {
                // Focusing is skipped while a tier popup is pending; OnTierUnlockPopUpComplete
                // later pops in the icons and focuses one. If the last played mission was
                // progression or mini-boss and PlayLastMissionAnim is set, the map only pans to
                // that mission and its toggle stays off. Otherwise the usual focus choice runs.
                if (!SingletonManager<GlobalManager>.Get.m_gameData.Tier1UnlockedPopUp && !SingletonManager<GlobalManager>.Get.m_gameData.NewTierUnlocked)
                {
                    eMissionCategory missionType = eMissionCategory.None;
                    if (!string.IsNullOrEmpty(SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission))
                    {
                        missionType = SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission).MissionCategory;
                    }
                    if (!SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim || missionType == eMissionCategory.None || (missionType != eMissionCategory.Progression && missionType != eMissionCategory.Mini_Boss))
                    {
                        SetCurrentFocusedMission();
                    }
                    else
                    {
                        ForceFocusOnMission(SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission);
                    }
                }

            }
            else
            {
                SetCurrentFocusedMission();
            }
            
        }
    }

    /// <summary>
    /// The four types listed here get ActiveConsumableColor as ring colour; every other type,
    /// including LA_MISSILESTRIKE and HA_AIRSTRIKE, gets the passive colour.
    /// </summary>
    bool ISActiveConusmableType(TypeInfoScript.ConsumableType _type)
    {
        switch (_type)
        {
            case TypeInfoScript.ConsumableType.LA_ROCKETDAMAGE:
            case TypeInfoScript.ConsumableType.LA_MGDAMAGE:
            case TypeInfoScript.ConsumableType.HA_MISSILEDAMAGE:
            case TypeInfoScript.ConsumableType.HA_RAPIDCANNON:
                return true;
            default:
                return false;
        }
    }
    /// <summary>
    /// Maps the same four types to Brown_Color and every other type to Dark_Green.
    /// </summary>
    Color GetColorForActiveConusmableType(TypeInfoScript.ConsumableType _type)
    {
        switch (_type)
        {
            case TypeInfoScript.ConsumableType.LA_ROCKETDAMAGE:
            case TypeInfoScript.ConsumableType.LA_MGDAMAGE:
            case TypeInfoScript.ConsumableType.HA_MISSILEDAMAGE:
            case TypeInfoScript.ConsumableType.HA_RAPIDCANNON:
			return SingletonManager<ColorManager>.Get.Brown_Color;
            default:
			return SingletonManager<ColorManager>.Get.Dark_Green;
        }
    }
    /// <summary>
    /// A sequence of exactly one reward is kept as given; for any other count it is replaced by a
    /// one-item list built from rewards.Random(). That reward's type is looked up as a consumable
    /// key to choose the ring and background colours, the description key, the image and the name
    /// key 'key_consumable_' plus the type name.
    /// </summary>
    public void OnConsumableReward(IEnumerable<IReward> rewards)
    {
        consumableRewards = rewards.Count() == 1 ? rewards : new List<IReward>() { rewards.Random() };
        var reward = consumableRewards.FirstOrDefault();
        // A reward that is not a PVEConsumableReward is cast to PVPConsumableReward, so only those
        // two reward types are expected here.
        string placement = reward is PVEConsumableReward ? ((PVEConsumableReward)reward).placement : ((PVPConsumableReward)reward).placement;
        // Only the exact text "won" selects the won title and subtitle; any other placement takes
        // the lost texts.
        bool wonPlacement = placement == "won";
        rewardRingColor = ISActiveConusmableType(SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(reward.GetRewardType()).MyType) ? ActiveConsumableColor : PassiveConsumableColor;
        rewardBGColor = ColorManager.GetColorForConusmableType(SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(reward.GetRewardType()).MyType);
        dgTitle = ScriptLocalization.Get(wonPlacement ? "key_con_wontitle" : "key_con_losttitle");
        dgSubTitle = ScriptLocalization.Get(wonPlacement ? "key_con_wonsubtitle" : "key_con_lostsubtitle");
        dgDescription = ScriptLocalization.Get(GetDescKey(SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(reward.GetRewardType()).MyType));
        rewardImage = ParentManager.m_uiManagerRef.GetConsumableImage(SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(reward.GetRewardType()).MyType);
        dgRewardName = ScriptLocalization.Get("key_consumable_" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(reward.GetRewardType()).MyType.ToString());
    }


    /// <summary>
    /// Maps each consumable type to its localization description key; types without an entry fall
    /// back to key_comingsoon.
    /// </summary>
    private string GetDescKey(TypeInfoScript.ConsumableType _type)
    {
        switch (_type)
        {
            case TypeInfoScript.ConsumableType.LA_MISSILESTRIKE:
                return "key_consumable_cruisemissile_desc";
            case TypeInfoScript.ConsumableType.LA_MGDAMAGE:
                return "key_consumable_aprounds_desc";
            case TypeInfoScript.ConsumableType.LA_ROCKETDAMAGE:
                return "key_consumable_enhancedwarhead_desc";
            case TypeInfoScript.ConsumableType.HA_MISSILEDAMAGE:
                return "key_consumable_highexplosive_desc";
            case TypeInfoScript.ConsumableType.HA_AIRSTRIKE:
                return "key_consumable_airstrike_desc";
            case TypeInfoScript.ConsumableType.HA_RAPIDCANNON:
                return "key_consumable_rapidfire_desc";
            default:
                return "key_comingsoon";
        }
    }
    /// <summary>
    /// Hands the reward list from the last OnConsumableReward call to the rewarder, so that method
    /// has to run first.
    /// </summary>
    public void OnVideoClick()
    {
        RewarderDelegate.PlayVideoFor(consumableRewards);
    }

    /// <summary>
    /// Sends an Ad_Rewards analytics event for the granted consumable. It uses the name from
    /// OnConsumableReward, the first reward's amount, the selected mission key and the last
    /// mission, boss and win results.
    /// </summary>
    public void OnRewardDone()
    {
        var reward = consumableRewards.FirstOrDefault();
        RGAEvent rgaEvent = new RGAEvent()
        {
            EventName = "Ad_Rewards",
            Param_0 = "Consumable",
            Param_1 = dgRewardName,
            Param_2 = reward.GetAmount().ToString(),
            Param_4 = "Done",
            Param_5 = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.Key,
            Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult,
            Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss,
            Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission,
            Param_9 = "Map Screen",
        };
        rgaEvent.currencyID = "1";
        rgaEvent.currencyAmount = "1";
        rgaEvent.SendEvent();
    }

    /// <summary>
    /// Pans the map to the mission's spawn anchor if an icon named by that key exists, without
    /// switching its toggle on. The guard ends lowered on both paths.
    /// </summary>
    private void ForceFocusOnMission(string missionkey)
    {
        m_disableMapZoomOnStart = true;
        GameObject focusMissionForceFully = GameObject.Find(missionkey);
        if (focusMissionForceFully != null)
        {
            m_disableMapZoomOnStart = false;
            MapMoveToPosition(GameObject.Find(SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionForKey(missionkey, SingletonManager<GlobalManager>.Get.m_currentSeledtedTier).SpawnPositionGOName), m_zoomOutForCenterPoistionOffSet);
            return;
        }
        m_disableMapZoomOnStart = false;
    }

    /// <summary>
    /// Chooses which mission to select and centre. Outside the early tutorial it first tries a
    /// fixed grind key per tier, based on CheckCompletedClusterMissions. Otherwise it gathers the
    /// boss, mini-boss and eligible progression missions and selects the one with the lowest
    /// RequiredThreatRating. With none of those it falls back to the random grind key. Toggles are
    /// switched on with the guard raised, so selecting never zooms; the map then pans.
    /// </summary>
    void SetCurrentFocusedMission()
    {

        // The transition sound plays on every call, before any mission is chosen.
        AudioController.Instance.PlayUISound("map_transition");
        if (SingletonManager<TutorialManager>.Get == null || (SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState() >= TutorialManager.TutorialState.S3_REWARDS_3))
        {
            m_disableMapZoomOnStart = true;
            string missionKey = null;

            switch (SingletonManager<GlobalManager>.Get.m_currentSeledtedTier)
            {
                // Tier 1 looks for a grind key only from level 4. Tier 3 and other tiers always
                // end with a null key and fall through to the threat-based choice.
                case 1:
                    if(SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level >= 4)
                    {
                        // The first check that passes wins; if both checks for a tier pass, the
                        // first key is used.
                        if (m_uiManagerRef.CheckCompletedClusterMissions(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier, 2, 5))
                        {
                            Debug.LogWarning(" case 1 if ");
                            missionKey = "T1_CY_Y2_LA_HVTHunt";
                        }
                        else if (m_uiManagerRef.CheckCompletedClusterMissions(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier, 4, 5))
                        {
                            Debug.LogWarning(" case 1 else ");
                            missionKey = "T1_CY_Y3_HA_ConFieldTest";
                        }
                    }
                    break;
                case 2:
                    if (m_uiManagerRef.CheckCompletedClusterMissions(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier, 1, 1))
                    {
                        Debug.LogWarning(" case 2 if ");
                        missionKey = "T2_CY_GY_LA_PrecisionStrike";
                    }
                    else if (m_uiManagerRef.CheckCompletedClusterMissions(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier, 2, 1))
                    {
                        Debug.LogWarning(" case 2 else ");
                        missionKey = "T2_CY_Y1_HA_ConFieldTest";
                    }
                    break;
                case 3:
                    if (m_uiManagerRef.CheckCompletedClusterMissions(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier, 1, 1))
                    {
                        Debug.LogWarning(" case 3 if ");
                        missionKey = null;


                    }
                    else if (m_uiManagerRef.CheckCompletedClusterMissions(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier, 2, 1))
                    {
                        Debug.LogWarning(" case 3 else ");
                        missionKey = null;
                    }
                    break;
                default:
                    missionKey = null;
                    break;
            }

            // Returns whether or not an icon with that name exists, so once a key is set the
            // threat-based choice below is skipped.
            if(missionKey != null)
            {
                Debug.LogWarning(" case Fetched so return ");
                GameObject grindMission = GameObject.Find(missionKey);
                Debug.LogError("GRIND ENABLED SO FOCUSING TO IT "+grindMission);
                if (grindMission != null)
                {
                    grindMission.GetComponent<Toggle>().isOn = true;
                    m_disableMapZoomOnStart = false;
                    MapMoveToPosition(GameObject.Find(SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionForKey(missionKey, SingletonManager<GlobalManager>.Get.m_currentSeledtedTier).SpawnPositionGOName), m_zoomOutForCenterPoistionOffSet);
                    return;
                }
                m_disableMapZoomOnStart = false;
                return;
            }
        }
        List<MissionData> allAvailableMissions = new List<MissionData>();
        // Progression candidates are read again from the data for the player's current cluster and
        // filtered by eligibility. Boss and mini-boss candidates reuse the fields from the last
        // GetElligibleMissionsByType run.
        List<MissionData> progression = CheckForElligibleMissions(SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionsForCategory(eMissionCategory.Progression, SingletonManager<GlobalManager>.Get.m_currentSeledtedTier, SingletonManager<GlobalManager>.Get.m_playerProfile.GetCurrentClusterForTier(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier)),
                                                                       SingletonManager<GlobalManager>.Get.m_currentSeledtedTier, SingletonManager<GlobalManager>.Get.m_playerProfile.GetCurrentClusterForTier(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier));
       
        if (m_tierBossMission != null && m_tierBossMission.Count > 0)
        {
            allAvailableMissions.AddRange(m_tierBossMission);
        }
        if (m_tierMiniBossMissions != null && m_tierMiniBossMissions.Count > 0)
        {
            allAvailableMissions.AddRange(m_tierMiniBossMissions);
        }


        if (progression != null && progression.Count > 0)
        {
            allAvailableMissions.AddRange(progression);
        }
        if (allAvailableMissions != null && allAvailableMissions.Count > 0)
        {
            // Ascending RequiredThreatRating: ratings 30, 10 and 20 sort to 10, 20, 30, and the
            // mission rated 10 is chosen. List.Sort is not stable, so missions with equal ratings
            // can come out in either order.
            allAvailableMissions.Sort((s1, s2) => s1.RequiredThreatRating.CompareTo(s2.RequiredThreatRating));
            m_disableMapZoomOnStart = true;
            if(SingletonManager<TutorialManager>.Get != null)
            {
                // In the S3 map message step the lowest mission is only stored, and Update selects
                // it when the player taps. In any other tutorial state it is stored and selected
                // now.
                if(SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S3_MAPSCREEN_MSG_1)
                {
                    m_firstFtueMission = GameObject.Find(allAvailableMissions[0].Key);
                }

                if(SingletonManager<TutorialManager>.Get.CurrentState() != TutorialManager.TutorialState.S3_MAPSCREEN_MSG_1)
                {
                    m_firstFtueMission = GameObject.Find(allAvailableMissions[0].Key);
                    m_firstFtueMission.GetComponent<Toggle>().isOn = true;
                }
            }
            else
            {
                GameObject.Find(allAvailableMissions[0].Key).GetComponent<Toggle>().isOn = true;
            }
            m_disableMapZoomOnStart = false;
            MapMoveToPosition(GameObject.Find(allAvailableMissions[0].SpawnPositionGOName), m_zoomOutForCenterPoistionOffSet);
        }
        else if (m_randomHALAGrindKey != null)
        {
            m_disableMapZoomOnStart = true;
            GameObject.Find(m_randomHALAGrindKey).GetComponent<Toggle>().isOn = true;
            m_disableMapZoomOnStart = false;
            MapMoveToPosition(GameObject.Find(SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionForKey(m_randomHALAGrindKey, SingletonManager<GlobalManager>.Get.m_currentSeledtedTier).SpawnPositionGOName), m_zoomOutForCenterPoistionOffSet);
        }


    }

    public override void SetAllUIInfo()
    {

    }
	/// <summary>
	/// Keeps, in their original order, the missions that GlobalManager.IsMissionEligibleToDisplay
	/// accepts for this tier and cluster. The result is always a new list and is empty when no
	/// mission passes.
	/// </summary>
	private List<MissionData> CheckForElligibleMissions(List<MissionData> _missionList,int _tierIndex ,int _clusterIndex)
    {
        List<MissionData> TempMissionList = new List<MissionData>();
        for (int i = 0; i < _missionList.Count; i++)
        {
            if(SingletonManager<GlobalManager>.Get.IsMissionEligibleToDisplay(_missionList[i],_tierIndex, _clusterIndex))
            {
                TempMissionList.Add(_missionList[i]);
            }
        }

        return TempMissionList;
    }

    public void ToggleBroadCast()
    {
    }

    /// <summary>
    /// Refreshes the field of one category. Grind and Try_Before_Buy take every data entry without
    /// filtering, and boss and mini-boss are filtered by eligibility. Progression is not filtered
    /// but may drop to the previous cluster. Categories without a case leave every field unchanged.
    /// </summary>
    private void GetElligibleMissionsByType(eMissionCategory _missionCategory, int _tierIndex, int _clusterIndex = 0)
    {

        switch (_missionCategory)
        {
            case eMissionCategory.Boss:
                {
    				Debug.LogWarning("boss GlobalManager.Get.m_gameData.PlayLastMissionAnim "+ SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim + " GlobalManager.Get.m_gameData.NewTierUnlocked "+SingletonManager<GlobalManager>.Get.m_gameData.NewTierUnlocked);

					// The boss list is refreshed when the last played mission exists and was not a
					// mini-boss, or when no last-mission animation, new tier or tier 1 popup is
					// pending. Otherwise m_tierBossMission keeps its previous value, which is null
					// before its first assignment.
					if ((!string.IsNullOrEmpty(SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission) && SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission).MissionCategory != eMissionCategory.Mini_Boss) || 
						(!SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim && !SingletonManager<GlobalManager>.Get.m_gameData.NewTierUnlocked && !SingletonManager<GlobalManager>.Get.m_gameData.Tier1UnlockedPopUp))
					{
						Debug.LogWarning("boss");
						m_tierBossMission = CheckForElligibleMissions(SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionsForCategory(eMissionCategory.Boss, _tierIndex), _tierIndex, _clusterIndex);
					}
				}
				break;
            case eMissionCategory.Grind:
                m_tierGrindMissions = SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionsForCategory(eMissionCategory.Grind, _tierIndex, _clusterIndex);
                break;
			case eMissionCategory.Mini_Boss:
                {
					// After a mini-boss with its animation pending and no tier popup, only the
					// mini-boss just played is listed, so its icon can pop out before the next one
					// loads. Otherwise all eligible mini-bosses are taken.
					if ((SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim && SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission != null && SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission).MissionCategory == eMissionCategory.Mini_Boss) &&
						!SingletonManager<GlobalManager>.Get.m_gameData.NewTierUnlocked && !SingletonManager<GlobalManager>.Get.m_gameData.Tier1UnlockedPopUp)
					{
						
						m_tierMiniBossMissions = new List<MissionData>();
						if (m_tierMiniBossMissions != null)
						{
							m_tierMiniBossMissions.Clear();
						}
						m_tierMiniBossMissions.Add(SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission));
					}
					else
					{
						m_tierMiniBossMissions = CheckForElligibleMissions(SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionsForCategory(eMissionCategory.Mini_Boss, _tierIndex), _tierIndex, _clusterIndex);
					}
				}
                break;
            case eMissionCategory.Progression:
                {
                    // While a new cluster is pending and no tier popup is, progression loads the
                    // previous cluster, so the finished icons appear and can pop out first. With
                    // m_skipFtue it drops back only from cluster 5 up, otherwise from cluster 2
                    // up: cluster 3 loads 2 and cluster 1 stays 1. RefreshClusterAndAminate clears
                    // NewClusterUnlocked before reloading, so the reload gets the current cluster.
                    if(SingletonManager<GlobalManager>.Get.m_gameData.NewClusterUnlocked && !SingletonManager<GlobalManager>.Get.m_gameData.NewTierUnlocked && !SingletonManager<GlobalManager>.Get.m_gameData.Tier1UnlockedPopUp)
                    {
                        if(SingletonManager<TutorialManager>.Get == null || (SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState() >= TutorialManager.TutorialState.S3_REWARDS_3))
                        {
                            if (SingletonManager<GlobalManager>.Get.m_skipFtue)
                            {
                                if (_clusterIndex > 4)
                                {
                                    _clusterIndex -= 1;
                                    Debug.LogError("cluster index " + _clusterIndex);
                                }
                            }
                            else if (_clusterIndex > 1)
                            {
                                _clusterIndex -= 1;
                                Debug.LogError("cluster index " + _clusterIndex);
                            }
                            m_clusterProgressionMissions = SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionsForCategory(eMissionCategory.Progression, _tierIndex, _clusterIndex);
                        }
                        else
                        {
                            m_clusterProgressionMissions = SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionsForCategory(eMissionCategory.Progression, _tierIndex, _clusterIndex);
                        }
                    }
                    else
                    {
                        m_clusterProgressionMissions = SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionsForCategory(eMissionCategory.Progression, _tierIndex, _clusterIndex);
                    }
                }
                break;
            case eMissionCategory.Try_Before_Buy:
                m_tierTryBeforeBuyMission = SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionsForCategory(eMissionCategory.Try_Before_Buy, _tierIndex);
                break;
        }

    }


    /// <summary>
    /// Completed progression missions are hidden. A mini-boss or boss needs its LinkedMission
    /// completed when that field is not empty, and must not be completed itself. Every other
    /// category passes.
    /// </summary>
    private bool CanDisplayMission(MissionData _mission, int _tierIndex)
    {
        if (_mission.MissionCategory == eMissionCategory.Progression)
        {
            if (SingletonManager<GlobalManager>.Get.m_playerProfile.IsMissionComplete(_mission.Key, _tierIndex))
            {
                return false;
            }
        }
        else if (_mission.MissionCategory == eMissionCategory.Mini_Boss || _mission.MissionCategory == eMissionCategory.Boss)
        {
            if (_mission.LinkedMission != string.Empty && !SingletonManager<GlobalManager>.Get.m_playerProfile.IsMissionComplete(_mission.LinkedMission, _tierIndex))
            {
                return false;
            }
            if (SingletonManager<GlobalManager>.Get.m_playerProfile.IsMissionComplete(_mission.Key, _tierIndex))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Scales the content to m_zZoomVal and pans the icon to the left and top offsets, both over
    /// m_zoomSpeed seconds, then shows the zoom-out button. In the four listed tutorial states the
    /// button is shown but cannot be clicked. The vault check reads GlobalManager's current
    /// selected mission, so that mission must already be set.
    /// </summary>
    public void MapZoomIn(GameObject _missionBtn)
    {
        m_contentToScaleForZoom.GetComponent<RectTransform>().DOScale(new Vector3(m_zZoomVal, m_zZoomVal, 0f), m_zoomSpeed);
        MapMoveToPosition(_missionBtn, m_zoomOutForLeftPoistionOffSet, m_zoomOutForTopPoistionOffSet);
        EnableGO(m_mapZoomOutBtn);
        if(SingletonManager<TutorialManager>.Get != null)
        {
            if (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S3_GO_TO_MISSION || SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S4_MAPSCREEN_MSG_1_HIDE || SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S5_LOADOUT_ARROW || SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.PVP_LEVEL_1)
            {
                m_mapZoomOutBtn.GetComponent<Button>().interactable = false;
            }
        }
        InvokeVaultLimitReachedPopUp();
    }
    /// <summary>
    /// Warns when the selected mission's intel reward will not fit. Try_Before_Buy missions take
    /// their amount from GetTBBMissionRewardValue, others from the reward's intel currency. The
    /// popup opens only if the mission's intel reward is positive and the player is at the max
    /// intel limit or the free vault space is below the amount. At the limit the whole amount
    /// counts as lost, otherwise the overflow: capacity 1000, wallet 950 and reward 80 give 50 free
    /// and |50 - 80| = 30 lost.
    /// </summary>
    void InvokeVaultLimitReachedPopUp()
    {
		int intelAmount = 0;
		if (SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionCategory == eMissionCategory.Try_Before_Buy)
		{
			intelAmount = m_uiManagerRef.GetTBBMissionRewardValue(SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.Key);
		}
		else
		{
			intelAmount = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.IntelCurrency;
		}
        if (SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.IntelCurrency > 0)
        {
            if (m_uiManagerRef.IsPlayerMaxIntelLimitReached() || (SingletonManager<GlobalManager>.Get.m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(SingletonManager<GlobalManager>.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).VaultCapacity - SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency) < intelAmount)
            {
                var vaultFullPopup = (VaultLimitLowPopUp)PopupController.Instance.ActivatePopup("VaultLimitLowPopup");
                if (m_uiManagerRef.IsPlayerMaxIntelLimitReached())
                {
                    vaultFullPopup.SetIntelLostAmount(intelAmount);
                }
                else if ((SingletonManager<GlobalManager>.Get.m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(SingletonManager<GlobalManager>.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).VaultCapacity - SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency) < intelAmount)
                {
                    vaultFullPopup.SetIntelLostAmount(Mathf.Abs((SingletonManager<GlobalManager>.Get.m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(SingletonManager<GlobalManager>.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).VaultCapacity - SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency) - intelAmount));
                }
                
            }
        }
    }
    /// <summary>
    /// Pans by moving the content to the negated anchored position of the target plus the offsets,
    /// over m_zoomSpeed seconds. An anchor at (300, -120) with an X offset of 50 gives (-250, 120).
    /// A null target, such as a failed GameObject.Find, does nothing.
    /// </summary>
    private void MapMoveToPosition(GameObject _missionBtn, float _xAxisOffSet, float _yAxisOffSet = 0f)
    {
        if (_missionBtn != null)
        {
            Vector2 pos = _missionBtn.GetComponent<RectTransform>().anchoredPosition;
            m_contentToMooveForZoom.GetComponent<RectTransform>().DOLocalMove(new Vector3(-pos.x + _xAxisOffSet, -pos.y + _yAxisOffSet, 0f), m_zoomSpeed);
        }
    }
    /// <summary>
    /// Restores the zoomed-out state: overlays are swapped, all icons are shown again and the map
    /// centres on the selected icon. Scale returns to 1 over a fixed 0.5 s only when an icon was
    /// selected; with none, the content keeps its scale. Then the right panel's Out tween plays and
    /// the zoom-out button is hidden.
    /// </summary>
    public void MapZoomOut()
    {
        m_isZoomedIn = false;
        EnableGO(m_gradientParent);
        SetGradientWhenZoomOut();
        HideUnhideNonSelectedMissions(false);
        MapMoveToPosition(m_currentSelectedMissionIcon, m_zoomOutForCenterPoistionOffSet);
        if (m_currentSelectedMissionIcon != null)
        {
            m_currentSelectedMissionIcon.GetComponent<MissionIconsController>().EnableDisableGrindTimerInfo(true);
            m_contentToScaleForZoom.GetComponent<RectTransform>().DOScale(new Vector3(1f, 1f, 1f), .5f);
        }
        m_uiManagerRef.m_campaignDetailsScreenRef.m_rightPanelAnim.DORestartById("Out");
        DisableGO(m_mapZoomOutBtn);
    }
    /// <summary>
    /// Creates one icon per mission, in list order; null and empty lists are skipped.
    /// </summary>
    void PopulateListOfMissionOnScreen(List<MissionData> _allMissions)
    {
        if (_allMissions != null && _allMissions.Count > 0)
        {
            for (int i = 0; i < _allMissions.Count; i++)
            {
                InstantiateOnScreen(_allMissions[i]);
            }
        }
    }

    /// <summary>
    /// Splits grind missions by required vehicle and drops any other vehicle type. It shows at most
    /// one mission per type and picks one of the shown ones at random for the fallback focus.
    /// </summary>
    void PopulateListOfGrindMissions(List<MissionData> _missions)
    {
        _instantiatedGrindMissions.Clear();

        List<MissionData> grindHAMissions = new List<MissionData>();
        List<MissionData> grindLAMissions = new List<MissionData>();

        for (int i = 0; i < _missions.Count; i++)
        {
            if (_missions[i].RequiredVehicle == eVehicleType.HIGHALTITUDE)
            {
                grindHAMissions.Add(_missions[i]);
            }
            else if(_missions[i].RequiredVehicle == eVehicleType.LOWALITITUDE)
            {
                grindLAMissions.Add(_missions[i]);
            }
        }
        // The last played grind keys come from the player's data for the selected tier, not for
        // the list's own tier.
        string lastPlayedGrindHAMisionKey = SingletonManager<GlobalManager>.Get.m_playerProfile.GetTierDataOfPlayer(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier).LastPlayedGrindHA;
        string lastPlayedGrindLAMisionKey = SingletonManager<GlobalManager>.Get.m_playerProfile.GetTierDataOfPlayer(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier).LastPlayedGrindLA;
        InstantiateAGrindMission(grindHAMissions, lastPlayedGrindHAMisionKey);
        InstantiateAGrindMission(grindLAMissions, lastPlayedGrindLAMisionKey);
        if (_instantiatedGrindMissions.Count > 0)
        {
            // The int overload of Random.Range excludes the upper bound, so with both types shown
            // the index is 0 or 1.
            int random = UnityEngine.Random.Range(0, _instantiatedGrindMissions.Count);
            m_randomHALAGrindKey = _instantiatedGrindMissions[random].Key;
        }
    }

    /// <summary>
    /// Rotates through the list. Without a last key the first mission is shown; otherwise the one
    /// after the last played mission is shown, wrapping to the first. For [A, B, C], last key B
    /// shows C and last key C shows A. A key that matches no mission shows no grind icon of this
    /// type.
    /// </summary>
    private void InstantiateAGrindMission(List<MissionData> _missions, string _key)
    {
        for (int i = 0; i < _missions.Count; i++)
        {
            if (_key == null || _key == string.Empty)
            {
                InstantiateOnScreen(_missions[i]);
                _instantiatedGrindMissions.Add(_missions[i]);
                break;
            }
            else
            {
                if (_key == _missions[i].Key)
                {
                    if (i < _missions.Count - 1)
                    {
                        InstantiateOnScreen(_missions[i + 1]);
                        _instantiatedGrindMissions.Add(_missions[i + 1]);
                        break;
                    }
                    else
                    {
                        InstantiateOnScreen(_missions[0]);
                        _instantiatedGrindMissions.Add(_missions[0]);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates an icon from the template and names it with the mission key, so GameObject.Find and
    /// HideUnhideNonSelectedMissions can find it. It is placed at the anchored position of the
    /// object named by SpawnPositionGOName, which has to exist. Ineligible missions are made
    /// non-interactable, except Try_Before_Buy and Grind. The starting scale then follows the
    /// tutorial and animation flags, so later pop-in tweens can grow icons from zero.
    /// </summary>
    private void InstantiateOnScreen(MissionData _mission)
    {
        // Eligibility uses the tier looked up from the mission key and the mission's own cluster,
        // not the selected tier.
        bool canDisplay = SingletonManager<GlobalManager>.Get.IsMissionEligibleToDisplay(_mission, SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetTierIndexForMission(_mission.Key), _mission.ClusterIndex);
        GameObject _instantiatedMissionGO = Instantiate(m_templateBtnMission);
        _instantiatedMissionGO.GetComponent<AttachToParentScript>().m_OverrideLocalPosition = GameObject.Find(_mission.SpawnPositionGOName).GetComponent<RectTransform>().anchoredPosition;
        _instantiatedMissionGO.name = _mission.Key;
        m_instantiatedMissions.Add(_instantiatedMissionGO);
        Toggle btnMissionData = _instantiatedMissionGO.GetComponent<Toggle>();
        // The listener captures this icon and mission and reads the toggle's isOn directly instead
        // of using the callback argument.
        btnMissionData.onValueChanged.AddListener((a) => OnMissionIconButtonClicked(_instantiatedMissionGO, _mission, btnMissionData.isOn));
        if (!canDisplay && _mission.MissionCategory != eMissionCategory.Try_Before_Buy && _mission.MissionCategory != eMissionCategory.Grind)
        {
            btnMissionData.interactable = false;
        }
        MissionIconsController _instantiatedMissionController = _instantiatedMissionGO.GetComponent<MissionIconsController>();
        _instantiatedMissionController.m_uiManagerRef = m_uiManagerRef;
        _instantiatedMissionController.m_missionInfo = _mission;


        //Play pop in animation on mission at ftue
        if(SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState() < TutorialManager.TutorialState.S3_REWARDS_3)
        {
            // Before S3_REWARDS_3 every icon starts PopIn with no delay, and its vehicle movement
            // starts after one stagger step.
            StartCoroutine(StartAnimation(0f, _instantiatedMissionController.m_missionIconGO.GetComponent<DOTweenAnimation>(), "PopIn"));
            _instantiatedMissionController.StartCoroutine(_instantiatedMissionController.StartVehicleMovement(m_timeBetweenMissionPop));

        }
        else
        {
            // While a tier popup is pending no scale is set here, so icons keep the template's
            // scale until OnTierUnlockPopUpComplete pops them in.
            if (!SingletonManager<GlobalManager>.Get.m_gameData.NewTierUnlocked && !SingletonManager<GlobalManager>.Get.m_gameData.Tier1UnlockedPopUp)
            {
                if (_mission.MissionCategory == eMissionCategory.Progression)
                {
                    // While a new cluster is pending, icons from other clusters, i.e. the loaded
                    // previous one, show at full size for the pop-out, and icons of the current
                    // cluster start at zero.
                    if (SingletonManager<GlobalManager>.Get.m_gameData.NewClusterUnlocked)
                    {
						if (_mission.ClusterIndex != SingletonManager<GlobalManager>.Get.m_playerProfile.GetCurrentClusterForTier(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier))
						{
							_instantiatedMissionController.m_missionIconGO.transform.localScale = new Vector3(1f, 1f, 1f);
						}
						else
						{
							_instantiatedMissionController.m_missionIconGO.transform.localScale = new Vector3(0f, 0f, 0f);
						}
                    }
                    else if (m_PlayPopInOnNoClusterUnlock)
					{

						// During a refresh after a pop-out, the new progression icons start at
						// zero so CheckForClusterMissionPopInAnimation can grow them.
						_instantiatedMissionController.m_missionIconGO.transform.localScale = new Vector3(0f, 0f, 0f);
					}
                    else
					{
                        _instantiatedMissionController.EnableAndScaleMissionIconGO();
						_instantiatedMissionController.EnableDisableAircraftImage(true);
                    }
                }
                else if (_mission.MissionCategory == eMissionCategory.Mini_Boss || _mission.MissionCategory == eMissionCategory.Boss)
                {
					// Mini-boss and boss icons start at full size when a last-mission animation is
					// pending or no refresh is running, and at zero during a refresh. The refresh
					// flag then decides the aircraft image, overriding the line just above.
					if(SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim || !m_PlayPopInMiniBossUnlock)
					{
						Debug.LogWarning("mini boss direct 1 "+ SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim);
						_instantiatedMissionController.m_missionIconGO.transform.localScale = new Vector3(1f, 1f, 1f);

						if (SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim)
							_instantiatedMissionController.EnableDisableAircraftImage(true);
					}
					else
					{
                        _instantiatedMissionController.m_missionIconGO.transform.localScale = new Vector3(0f, 0f, 0f);
					}

					if(m_PlayPopInMiniBossUnlock)
					{
						_instantiatedMissionController.EnableDisableAircraftImage(false);
					}
					else
					{
						_instantiatedMissionController.EnableDisableAircraftImage(true);
					}
                }
                else
                {
                    // Grind and Try_Before_Buy icons go through EnableAndScaleMissionIconGO with
                    // the aircraft image on.
                    _instantiatedMissionController.EnableAndScaleMissionIconGO();
                    _instantiatedMissionController.EnableDisableAircraftImage(true);
                }
            }
        }
    }
    /// <summary>
    /// Runs on every toggle change, including ones set by code. The ripple follows the toggle
    /// before any guard, so icons with interaction off, and every icon during S3_MAPSCREEN_MSG_1,
    /// ripple but do nothing else. With the guard up, a selection is only recorded. Otherwise the
    /// map zooms in, the brief opens, other icons hide and the zoom overlay appears after a delay.
    /// Switching off shows the grind timer info again.
    /// </summary>
    private void OnMissionIconButtonClicked(GameObject _missionIconGO, MissionData _mission, bool _isClicked)
    {
        MissionIconsController _controllerForMission = _missionIconGO.GetComponent<MissionIconsController>();
        _controllerForMission.ToggleRippleEffect(_isClicked);
		if(!_controllerForMission.m_EnableInteraction)
		{
			return;
		}
        if(SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S3_MAPSCREEN_MSG_1)
        {
            return;
        }
        if (_isClicked)
        {
            if (SingletonManager<TutorialManager>.Get != null)
            {
                if (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S3_MAPSCREEN_MSG_1
                    || SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S3_MAPSCREEN_MSG_2
                    || SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S4_MAPSCREEN_MSG_1
                    || SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S5_MAPSCREEN_MSG_1)
                {
                    SingletonManager<TutorialManager>.Get.SetNextState();
                    m_InitCall = false;
                }
            }
            m_currentSelectedMissionIcon = _missionIconGO;
            if (!m_disableMapZoomOnStart)
            {
                m_isZoomedIn = true;
                _controllerForMission.EnableDisableGrindTimerInfo(false);

                // Kept ahead of MapZoomIn and HideUnhideNonSelectedMissions, which both read
                // GlobalManager.m_CurrentSelectedMission.
                m_uiManagerRef.SetCurrentSelectedMission(_mission);
                MapZoomIn(GameObject.Find(_mission.SpawnPositionGOName));
                ParentManager.GetComponent<MapScreen>().GoTo("UGUICampaignDetailsMissionBreif");
                HideUnhideNonSelectedMissions(true);
                m_uiManagerRef.m_campaignDetailsScreenRef.m_rightPanelAnim.DORestartById("In");
                // The zoom-out overlay hides now; the zoom overlay appears after m_timeToWait,
                // unless the map was zoomed out in the meantime.
                DisableGO(m_gradientParent);
                StartCoroutine(SetGradientWhenZoomIn(m_zoomSpeed));
            }
        }
        else
        {
            _controllerForMission.EnableDisableGrindTimerInfo(true);
        }
    }

    /// <summary>
    /// Matches icons by name against the selected mission's key. True deactivates every other icon
    /// and false reactivates them; the selected icon is never touched.
    /// </summary>
    private void HideUnhideNonSelectedMissions(bool _hideNonSelectedMisisons)
    {
        for (int i = 0; i < m_instantiatedMissions.Count; i++)
        {
            if (m_instantiatedMissions[i].name != SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.Key)
            {
                m_instantiatedMissions[i].SetActive(!_hideNonSelectedMisisons);
            }
        }
    }

    /// <summary>
    /// Sets the scale back to 1 at once, without a tween, and hides the zoom-out button; the
    /// content's position is left unchanged.
    /// </summary>
    private void ResetMapScrollRect()
    {
        m_contentToScaleForZoom.transform.localScale = Vector3.one;
        DisableGO(m_mapZoomOutBtn);
    }

    /// <summary>
    /// Adds the amount of the consumable found by key to the profile. Any exception from the lookup
    /// or the grant is logged by message and swallowed, so the caller gets no signal that nothing
    /// was added.
    /// </summary>
    public void OnConsumableReward(string key, int amount)
    {
        try
        {
            var consumable = SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(key);
            SingletonManager<GlobalManager>.Get.m_playerProfile.AddConsumables(consumable.MyType, amount);
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Removes the handlers added in OnEnable and destroys every icon, so the next enable rebuilds
    /// the map from scratch.
    /// </summary>
    public override void OnDisable()
    {
        m_isMapScreen = false;
        MessageManagerScript.RegisterProgressionMissionComplete -= OnProgressionMissionComplete;
        MessageManagerScript.TierUnlockedIntroComplete -= OnTierUnlockPopUpComplete;
        DeleteExistingMissionOnScreen();
    }

    /// <summary>
    /// After the wait, and only if still zoomed in, shows the zoom overlay and restarts each
    /// child's DOTween animation; every child must have one. The overlay then moves under the
    /// panned content at sibling index 1, keeping its world position, and is scaled to
    /// 1/m_zZoomVal, e.g. 0.5 for a zoom of 2.
    /// </summary>
    IEnumerator SetGradientWhenZoomIn(float _timeToWait)
    {
        yield return new WaitForSeconds(m_timeToWait);
        if (m_isZoomedIn)
        {
            m_gradientParentTobeEnabledOnZoom.SetActive(true);
            foreach (Transform child in m_gradientParentTobeEnabledOnZoom.transform)
            {
                child.gameObject.SetActive(true);
                child.GetComponent<DOTweenAnimation>().DORestart(false);
            }
            m_gradientParentTobeEnabledOnZoom.transform.SetParent(m_contentToMooveForZoom.transform, true);
            m_gradientParentTobeEnabledOnZoom.GetComponent<RectTransform>().SetSiblingIndex(1);
            m_gradientParentTobeEnabledOnZoom.GetComponent<RectTransform>().localScale = new Vector3(1f / m_zZoomVal, 1f / m_zZoomVal, 1f);
        }
    }

    /// <summary>
    /// The reverse of SetGradientWhenZoomIn: the overlay goes back under this object as last
    /// sibling, so it draws on top, returns to scale 1 and is hidden.
    /// </summary>
    void SetGradientWhenZoomOut()
    {
        m_gradientParentTobeEnabledOnZoom.transform.SetParent(transform, true);
        m_gradientParentTobeEnabledOnZoom.GetComponent<RectTransform>().SetAsLastSibling();
        m_gradientParentTobeEnabledOnZoom.transform.localScale = new Vector3(1f, 1f, 1f);
        m_gradientParentTobeEnabledOnZoom.SetActive(false);
    }




	#region MissionIconAnimation
    /// <summary>
    /// Handles the tier-unlocked intro message and the m_skipFtue path. It clears both tier popup
    /// flags and NewClusterUnlocked, shows the cluster intro banner and pops in every icon. When
    /// the last pop-in ends, vehicles start and a mission is focused.
    /// </summary>
    public void OnTierUnlockPopUpComplete()
    {
        if (SingletonManager<GlobalManager>.Get.m_gameData.NewTierUnlocked)
        {
            Debug.LogError("NewTierUnlocked");
            SingletonManager<GlobalManager>.Get.m_gameData.NewTierUnlocked = false;
        }
        if (SingletonManager<GlobalManager>.Get.m_gameData.Tier1UnlockedPopUp)
        {
            Debug.LogError("Tier1UnlockedPopUp");
            SingletonManager<GlobalManager>.Get.m_gameData.Tier1UnlockedPopUp = false;
        }
        ClusterAnimationComplete();
        EnableGO(m_clusterIntro);
        m_txtClusterIntroOutro.text = ScriptLocalization.Get("key_cluster_intro");
        CheckForAllMissionsPopInAnimation();

    }

    /// <summary>
    /// Pops in the icons of one category, delayed by m_timeBetweenMissionPop times each icon's
    /// index in the whole list. Index 0 and every mini-boss or boss icon start at once; progression
    /// icons at indexes 0, 1 and 2 with 0.07 start at 0, 0.07 and 0.14 s. The completion callback
    /// is attached only if the list's last icon belongs to this category.
    /// </summary>
    void CheckForClusterMissionPopInAnimation(eMissionCategory _missionCategory)
    {
        if (_missionCategory == eMissionCategory.Progression)
        {
            EnableGO(m_clusterIntro);
            m_txtClusterIntroOutro.text = ScriptLocalization.Get("key_cluster_intro");
        }
        for (int i = 0; i < m_instantiatedMissions.Count; i++)
        {
            if (m_instantiatedMissions[i])
            {
                MissionIconsController _missionIconController = m_instantiatedMissions[i].GetComponent<MissionIconsController>();
                if (_missionIconController && _missionIconController.m_missionInfo.MissionCategory == _missionCategory)
                {
                    DOTweenAnimation _missionIconAnimation = _missionIconController.m_missionIconGO.GetComponent<DOTweenAnimation>();

                    // The icon's DOTweenAnimation must define a tween with the id PopIn; its
                    // completion callback starts aircraft movement and focuses a mission.
                    Tween _missionPopInCompleteTween = _missionIconController.m_missionIconGO.GetComponent<DOTweenAnimation>().GetTweens().Find(x => x.id.Equals("PopIn"));
					StartCoroutine(StartAnimation((i==0 || _missionIconController.m_missionInfo.MissionCategory == eMissionCategory.Mini_Boss || _missionIconController.m_missionInfo.MissionCategory == eMissionCategory.Boss) ? 0f : m_timeBetweenMissionPop * i, _missionIconAnimation, "PopIn"));
                    if (i == m_instantiatedMissions.Count - 1)
                        _missionPopInCompleteTween.OnComplete(CheckForProgressionMissionsAircraftAnimation);

                }
            }
        }

    }
    /// <summary>
    /// Plays PopOut on the icons of one category, staggered by position in that filtered list. The
    /// last icon schedules the follow-up: progression after its start delay plus the PopOut
    /// duration; mini-boss after one step, the duration and m_timeToWaitForNextBoss. Boss,
    /// Try_Before_Buy and grind only clear PlayLastMissionAnim. Three progression icons, a 0.07
    /// step and a 0.4 s PopOut refresh after 0.54 s. With no icons nothing is scheduled.
    /// </summary>
    public void CheckForMissionsPopOutAnimation(eMissionCategory _missionCategory)
    {
        List<GameObject> _instantiatedMissionListTobeAnimated = new List<GameObject>();

        MissionIconsController _missionIconController;

        for (int i = 0; i < m_instantiatedMissions.Count; i++)
        {
            _missionIconController = m_instantiatedMissions[i].GetComponent<MissionIconsController>();
            if (_missionIconController.m_missionInfo.MissionCategory == _missionCategory)
            {
                _instantiatedMissionListTobeAnimated.Add(m_instantiatedMissions[i]);
            }
        }

        for (int i = 0; i < _instantiatedMissionListTobeAnimated.Count; i++)
        {
            _missionIconController = _instantiatedMissionListTobeAnimated[i].GetComponent<MissionIconsController>();

            Tween _missionPopOutCompleteTween = _missionIconController.m_missionIconGO.GetComponent<DOTweenAnimation>().GetTweens().Find(x => x.id.Equals("PopOut"));
            DOTweenAnimation _missionIconAnimation = _missionIconController.m_missionIconGO.GetComponent<DOTweenAnimation>();
            if (i == _instantiatedMissionListTobeAnimated.Count - 1)
            {
                switch (_missionCategory)
                {
                    case eMissionCategory.Progression:
                        StartCoroutine(RefreshClusterAndAminate(m_timeBetweenMissionPop * i + _missionPopOutCompleteTween.Duration(true), eMissionCategory.Progression));
                        break;
                    case eMissionCategory.Boss:
						SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim = false;
                        break;
                    case eMissionCategory.Mini_Boss:
                        StartCoroutine(RefreshClusterAndAminate(m_timeBetweenMissionPop + _missionPopOutCompleteTween.Duration(true) + m_timeToWaitForNextBoss, eMissionCategory.Mini_Boss));
                        break;
                    case eMissionCategory.Try_Before_Buy:
						SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim = false;
                        break;
                    case eMissionCategory.Grind:
						SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim = false;
                        break;
                }
            }
            StartCoroutine(StartAnimation(i == 0 ? 0f : m_timeBetweenMissionPop * i, _missionIconAnimation, "PopOut"));
        }
    }

    /// <summary>
    /// After the delay, destroys the icons of the category and nulls their slots. It then removes
    /// the nulls walking backwards, so the removals do not shift indexes that are still to be
    /// visited.
    /// </summary>
    IEnumerator RefreshClusterAndAminate(float _delay, eMissionCategory _missionCategory)
    {
        yield return new WaitForSeconds(_delay);
        for (int i = 0; i < m_instantiatedMissions.Count; i++)
        {
            MissionIconsController _missionIconController = m_instantiatedMissions[i].GetComponent<MissionIconsController>();
            if (_missionIconController.m_missionInfo.MissionCategory == _missionCategory)
            {

                Destroy(m_instantiatedMissions[i]);
                m_instantiatedMissions[i] = null;
            }
        }
        for (int i = m_instantiatedMissions.Count - 1; i >= 0; i--)
        {
            if (m_instantiatedMissions[i] == null)
            {
                m_instantiatedMissions.RemoveAt(i);
            }
        }





        switch (_missionCategory)
        {
            case eMissionCategory.Progression:
                // Every cluster is done when the new-cluster flag is set and the current cluster
                // is past the tier's ClusterCount, e.g. count 4 with current cluster 5. It shows
                // the outro banner and ends the animation state without loading new progression
                // icons.
                if (SingletonManager<GlobalManager>.Get.m_gameData.NewClusterUnlocked && SingletonManager<GlobalManager>.Get.m_playerProfile.GetCurrentClusterForTier(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier) > SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetTierForIndex(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier).ClusterCount)
                {
                    Debug.LogError("all missions done");
                    EnableGO(m_clusterIntro);
                    m_txtClusterIntroOutro.text = ScriptLocalization.Get("key_cluster_outro");
                    ClusterAnimationComplete();
                    m_uiManagerRef.EnableDisableNonInteractivePanel(false);
					SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim = false;
                }
                else
                {
                    // Otherwise NewClusterUnlocked is cleared before the reload so
                    // GetElligibleMissionsByType takes the current cluster, and the pop-in flag
                    // makes the new icons start at zero scale.
                    m_PlayPopInOnNoClusterUnlock = true;
					SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim = false;
					ClusterAnimationComplete();
                    Debug.LogError("current cluster " + SingletonManager<GlobalManager>.Get.m_playerProfile.GetCurrentClusterForTier(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier));
                    GetElligibleMissionsByType(eMissionCategory.Progression, SingletonManager<GlobalManager>.Get.m_currentSeledtedTier, SingletonManager<GlobalManager>.Get.m_playerProfile.GetCurrentClusterForTier(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier));
                    PopulateListOfMissionOnScreen(m_clusterProgressionMissions);
                    m_PlayPopInOnNoClusterUnlock = false;
                    CheckForClusterMissionPopInAnimation(_missionCategory);
                }
                break;
            case eMissionCategory.Boss:
                SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim = false;
                break;
            case eMissionCategory.Mini_Boss:
				// The next mini-bosses are taken from every eligible one in the tier, using
				// cluster index 0. If none remain, the boss set is loaded and popped in instead.
				// The flag makes either set start hidden.
				m_PlayPopInMiniBossUnlock = true;
				m_tierMiniBossMissions = CheckForElligibleMissions(SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionsForCategory(eMissionCategory.Mini_Boss, SingletonManager<GlobalManager>.Get.m_currentSeledtedTier), SingletonManager<GlobalManager>.Get.m_currentSeledtedTier, 0);

                if (m_tierMiniBossMissions != null && m_tierMiniBossMissions.Count > 0)
                {
                    PopulateListOfMissionOnScreen(m_tierMiniBossMissions);
                    CheckForClusterMissionPopInAnimation(_missionCategory);
                }
                else
                {
					m_tierBossMission = CheckForElligibleMissions(SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionsForCategory(eMissionCategory.Boss, SingletonManager<GlobalManager>.Get.m_currentSeledtedTier), SingletonManager<GlobalManager>.Get.m_currentSeledtedTier, 0);
                    PopulateListOfMissionOnScreen(m_tierBossMission);
                    CheckForClusterMissionPopInAnimation(eMissionCategory.Boss);
                }
				m_PlayPopInMiniBossUnlock = false;
                break;
            case eMissionCategory.Try_Before_Buy:
                SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim = false;
                break;

            case eMissionCategory.Grind:
                SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim = false;
                break;
        }
    }
    /// <summary>
    /// Blocks input with the non-interactive panel, then pops in every icon, staggered by index.
    /// When the last icon's tween completes, all vehicles start, input is released and a mission is
    /// focused. With no icons the panel is not shown and nothing is focused here.
    /// </summary>
    public void CheckForAllMissionsPopInAnimation()
    {

        if (m_instantiatedMissions != null && m_instantiatedMissions.Count > 0)
        {
            m_uiManagerRef.EnableDisableNonInteractivePanel(true);
            for (int i = 0; i < m_instantiatedMissions.Count; i++)
            {
                MissionIconsController _missionIconController = m_instantiatedMissions[i].GetComponent<MissionIconsController>();
                DOTweenAnimation _missionIconAnimation = _missionIconController.m_missionIconGO.GetComponent<DOTweenAnimation>();
                if (_missionIconController)
                {
                    StartCoroutine(StartAnimation(i == 0 ? 0f : m_timeBetweenMissionPop * i, _missionIconAnimation, "PopIn"));
                }
                if(i == m_instantiatedMissions.Count - 1)
                {
                    if(_missionIconAnimation)
                        _missionIconAnimation.tween.OnComplete(CheckForAllMissionsAircraftAnimation);
                }
            }
        }
    }
    /// <summary>
    /// Starts vehicle movement on every icon with no delay, releases the input block and picks the
    /// mission to focus.
    /// </summary>
    public void CheckForAllMissionsAircraftAnimation()
    {
        for (int i = 0; i < m_instantiatedMissions.Count; i++)
        {
            MissionIconsController _missionIconController = m_instantiatedMissions[i].GetComponent<MissionIconsController>();
            if (_missionIconController)
            {
                _missionIconController.StartCoroutine(_missionIconController.StartVehicleMovement(0f));
            }
        }
        m_uiManagerRef.EnableDisableNonInteractivePanel(false);
        SetCurrentFocusedMission();
    }

    /// <summary>
    /// Completion callback for a cluster or mini-boss pop-in. When the last played mission is
    /// neither mini-boss nor boss, vehicles start on progression icons; after a mini-boss they
    /// start on mini-boss and boss icons. Then PlayLastMissionAnim is cleared, input is released
    /// and a mission is focused.
    /// </summary>
    public void CheckForProgressionMissionsAircraftAnimation()
    {
        eMissionCategory missionType = SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission).MissionCategory;

        for (int i = 0; i < m_instantiatedMissions.Count; i++)
        {
            MissionIconsController _missionIconController = m_instantiatedMissions[i].GetComponent<MissionIconsController>();
            if (_missionIconController && _missionIconController.m_missionInfo.MissionCategory == eMissionCategory.Progression && (missionType != eMissionCategory.Mini_Boss && missionType != eMissionCategory.Boss) || (missionType == eMissionCategory.Mini_Boss && (_missionIconController.m_missionInfo.MissionCategory == eMissionCategory.Mini_Boss || _missionIconController.m_missionInfo.MissionCategory == eMissionCategory.Boss)))
            {
                _missionIconController.StartCoroutine(_missionIconController.StartVehicleMovement(0f));
            }
        }
		SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim = false;
        m_uiManagerRef.EnableDisableNonInteractivePanel(false);
        SetCurrentFocusedMission();
    }

    /// <summary>
    /// Waits the delay, then restarts the tweens with the given id; Unity's null check skips an
    /// icon destroyed during the wait.
    /// </summary>
    private IEnumerator StartAnimation(float _delay, DOTweenAnimation _animToPlay, string _animId)
    {
        yield return new WaitForSeconds(_delay);
        if (_animToPlay)
        {
            _animToPlay.DORestartById(_animId);
        }
    }

    /// <summary>
    /// Clears the shared new-cluster flag, ending the cluster transition state that
    /// GetElligibleMissionsByType and InstantiateOnScreen read.
    /// </summary>
    void ClusterAnimationComplete()
    {
        SingletonManager<GlobalManager>.Get.m_gameData.NewClusterUnlocked = false;
    }
    /// <summary>
    /// Handles the progression-complete message by the last played mission's category, whose key
    /// must resolve. Progression pops out when a new cluster is flagged or
    /// CheckForAllClusterComplete passes; otherwise a mission is focused and input released.
    /// Mini-boss pops out the finished mini-boss. Boss, Try_Before_Buy and grind only clear
    /// PlayLastMissionAnim.
    /// </summary>
    void OnProgressionMissionComplete()
    {
        switch (SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetMissionForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission).MissionCategory)
        {
            case eMissionCategory.Progression:
                if (!SingletonManager<GlobalManager>.Get.m_gameData.NewClusterUnlocked)
                {
                    if (m_uiManagerRef.CheckForAllClusterComplete(SingletonManager<GlobalManager>.Get.m_currentSeledtedTier))
                    {
                        Debug.LogError("new cluster");
                        CheckForMissionsPopOutAnimation(eMissionCategory.Progression);
                    }
                    else
                    {
                        Debug.LogError("same cluster");
                        SetCurrentFocusedMission();
                        m_uiManagerRef.EnableDisableNonInteractivePanel(false);
						SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim = false;
                    }
                }
                else
                {
                    Debug.LogError("new cluster");
                    CheckForMissionsPopOutAnimation(eMissionCategory.Progression);
                }
                break;
            case eMissionCategory.Boss:
                SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim = false;
                break;
            case eMissionCategory.Mini_Boss:
                CheckForMissionsPopOutAnimation(eMissionCategory.Mini_Boss);
                break;
            case eMissionCategory.Try_Before_Buy:
                SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim = false;
                break;
            case eMissionCategory.Grind:
                SingletonManager<GlobalManager>.Get.m_gameData.PlayLastMissionAnim = false;
                break;
        }
    }

    #endregion
}
