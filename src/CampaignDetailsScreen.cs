/*
 * Drives the mission details screen: it shows the selected mission's text and rewards, a carousel
 * of the vehicles of the mission's required type with a 3D preview, per-slot weapon buttons, and a
 * launch button whose state depends on the mission category. OnEnable fills
 * m_AllVehiclesForReqVehicleType and clamps m_currentIndexOfAllVehicles. SetAllUIInfo then
 * rebuilds the whole screen from those two fields and the mission held in GlobalManager, and it
 * runs again after an arrow changes the index, after a weapon upgrade completes and after each
 * successful purchase. Try_Before_Buy missions also put together a trial vehicle and weapon list
 * in GlobalManager before launch. EnterGamePlay either switches to the consumables screen or plays
 * the takeoff cinematic, and the cinematic's end event loads the mission level.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using Utils;
using System;
using ZalreLia;

/// <summary>
/// Screen controller built on BaseUIController. It keeps one shared cursor,
/// m_currentIndexOfAllVehicles, into the vehicle list, and nearly every method reads the vehicle at
/// that cursor, so the list must be filled before any refresh runs.
/// </summary>
public class CampaignDetailsScreen : BaseUIController
{
    #region public Varialbles


    /// <summary>
    /// Launch button group. SetAllUIInfo resets it to alpha 1 and interactable, and a
    /// progression-style mission whose threat rating is not met dims it to alpha 0.5 and makes it
    /// non-interactable while leaving the button visible.
    /// </summary>
    public CanvasGroup m_launchBtnGroup;

    /// <summary>
    /// Shown when the threat rating requirement is met, and also for Grind and Try_Before_Buy
    /// missions. Only one of this and the NOT-match container is enabled at a time.
    /// </summary>
    public GameObject m_threatRatingMatchContainer;
    public GameObject m_threatRatingNOTMatchContainer;

    /// <summary>
    /// Sprite for slot buttons with no equipped weapon, or for every slot on a Try_Before_Buy
    /// mission. m_normalWeaponImageBtn is used for slots that hold an equipped weapon.
    /// </summary>
    public Sprite m_premiumWeaponImageBtn;
    public Sprite m_normalWeaponImageBtn;
    public DOTweenAnimation m_rightPanelAnim;
    /// <summary>
    /// Analytics parameter set during SetAllUIInfo as the mission category name plus "_Locked" or
    /// "_Unlocked", for example "Grind_Locked" when a grind timer is running. It is sent with the
    /// mission impression event and again with the launch event. The default category branch leaves
    /// the value from the previous refresh in place.
    /// </summary>
    private string m_rgaMissionLockUnlockParam2;

    /// <summary>
    /// Carousel pips. SetAllUIInfo sets their count to the vehicle list size and their index to the
    /// current cursor.
    /// </summary>
    public PipController m_vehiclePipsController;

    /// <summary>
    /// Hidden at the start of each refresh and shown again for the current vehicle's type.
    /// </summary>
    public AltitudeIndicators m_altitudeIndicator;

    public Text m_weaponTBBName;
    public Text m_weaponFulltUpgradeText;

    public Image m_currencyGrindIcon;
    public Image m_currencyPremiumIcon;
    public Image m_currencyIntellIcon;

    /// <summary>
    /// Index into the list GetWeaponsOfType returns. StartMiniloadoutCalc uses it to choose which
    /// weapon to preview when a slot has nothing equipped, so it must stay below that list's length
    /// for every weapon group a slot can have.
    /// </summary>
    public int m_showcaseUnpurchasedWeaponIndex = 0;

    /// <summary>
    /// Weapons handed to GlobalManager for a Try_Before_Buy mission. It is allocated in Awake and
    /// cleared at the start of each Try_Before_Buy refresh, then filled by the vehicle-trial loop
    /// or by TBBWeaponFeatureDataLoad.
    /// </summary>
    private List<WeaponData> _inGameWeapons;


    /// <summary>
    /// Each unlock container holds the price that SetAllUIInfo shows. The matching buy method reads
    /// that price back with GetCurrencyItem, so the amount charged is whatever was last displayed.
    /// </summary>
    public CurrencyContainer m_grindMissionUnlockContainer;
    public CurrencyContainer m_perkMissionUnlockContainer;
    public CurrencyContainer m_weaponMissionUnlockContainer;

    /// <summary>
    /// True only while a grind mission's cooldown blocks play. Update polls this flag each frame to
    /// refresh the countdown text.
    /// </summary>
    private bool m_isMissionTimeLocked = false;

    /// <summary>
    /// Pack keys for the low- and high-altitude consumable trial. They are used both to look up the
    /// displayed price and to choose which pack BuyPerkByCurrency grants.
    /// </summary>
    private string m_tbbPerkLAKey = "LA_2_CONSUMABLE";
    private string m_tbbPerkHAKey = "HA_1_CONSUMABLE";

    /// <summary>
    /// Indexed by vehicle weapon slot, so it needs at least as many entries as the largest
    /// WeaponsSlots count.
    /// </summary>
    public List<Image> m_slotIcons;

    public Button m_btnLeftArrow;
    public Button m_btnRightArrow;

    public GameObject m_tbbPerkNotPurPanel;
    public GameObject m_tbbPerkPurPanel;
    public GameObject m_tbbWeaponNotPurPanel;
    public GameObject m_tbbWeaponPurPanel;
    public GameObject m_RenderTextureImage;
    public GameObject m_trInfoContainer;
    public GameObject m_topPanelForMissionDetails;
    public GameObject m_tbbVehicleFeaturePanel;
    public GameObject m_tbbWeaponFeaturePanel;
    public GameObject m_tbbConsumableFeaturePanel;
    public GameObject m_progressionPanel;
    public GameObject m_tbbPanel;
    public GameObject m_timerLockedPanel;
    public GameObject m_upgradeWeaponInfo;
    public GameObject m_availableInStoreInfo;
    
    public GameObject m_arrowsGameObject;

    public Button m_btnLaunchVehicle;

    public Text m_weaponOrVehiclefeatureInfo;
    public Text m_txtTimer;
    public Text m_TBBVehicleName;
    public Text m_TBBVehicleThreatRating;
    public Text m_tbbWeaponName;
    public Text m_tbbWeaponTR;
    public Text m_tbbWeaponMaxThreatRating;
    public Text m_tbbConsumableHeader;
    public Text m_missionName;
    public Text m_missionDescription;
    public Text m_missionRewardPlayerXp;
    public Text m_missionRewardCurr;
    public Text m_equippedVehicleName;
    public Text m_equippedVehicleThreatRating;
    public Text m_vehicleCurrentCombinedTR;
    public Text m_missionRequiredTR;

    public Image m_rewardAmmoIcon;

    /// <summary>
    /// Inspector defaults for the grind skip price. Start replaces them when the remote variables
    /// hold a value.
    /// </summary>
    public int m_grindHAUnlockCost = 10;
    public int m_grindLAUnlockCost = 10;

    public Transform m_3DVehicleTransformRef;
    public Transform m_3DWeaponTransformRef;

    public Text m_TextUpgradeWeaponsPart2;
    /// <summary>
    /// Slot UI entries in the same order as the current vehicle's WeaponsSlots. Every loop indexes
    /// both lists with the same i, so this list must be at least as long as any vehicle's slot
    /// list.
    /// </summary>
    public List<MapScreen.VehicleWeaponSlotsUIDetails> m_WeaponSlotsUIOfVehicle;
    /// <summary>
    /// Current 3D preview instance, passed by ref so Instantiate3DGameObject can replace it. During
    /// a weapon trial it holds the weapon model instead of a vehicle. OnDisable destroys it.
    /// </summary>
    private GameObject m_instantiated3DVehicle;
    /// <summary>
    /// Cursor into m_AllVehiclesForReqVehicleType. It keeps its value across disable and enable and
    /// is reset to 0 only when the new list is too short for it.
    /// </summary>
    private int m_currentIndexOfAllVehicles = 0;
    private List<VehicleData> m_AllVehiclesForReqVehicleType;
    /// <summary>
    /// Set by CheckSuggestivePopup from the popup type shown, and cleared at the end of each
    /// SetAllUIInfo before that check. ReplayFunctionality reads these flags to choose which slot
    /// buttons to pulse, and StartMiniloadoutCalc reads them to log conversions.
    /// </summary>
    private bool m_SuggestiveUpgradeCTA = false;
    private bool m_SuggestiveWeaponCTA = false;

    /// <summary>
    /// Its end event is subscribed in Awake and leads to CinematicEnded loading the level. The
    /// controller object is activated by EnterGamePlay and deactivated in OnDisable.
    /// </summary>
    public CinematicController m_CinematicController;
    #endregion

    #region public Methods

    /// <summary>
    /// While a grind mission is time-locked, rewrites the countdown every frame. The timer key is
    /// built from the selected tier and the mission's required vehicle type, which is the same key
    /// UnlockGrindByCurrency removes when the player pays to skip.
    /// </summary>
    public void Update()
    {
        if (m_isMissionTimeLocked)
        {
            m_txtTimer.text = Utils.StringOperations.ConvertToTimeString(AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds(m_uiManagerRef.GetGrindTimerKey(GlobalManager.Get.m_currentSeledtedTier, GlobalManager.Get.m_CurrentSelectedMission.RequiredVehicle)));
        }

    }

    /// <summary>
    /// The weapon list is created here so that SetAllUIInfo can always Clear it. The cinematic end
    /// handler is added for the component's whole lifetime and removed in OnDestroy, not OnDisable.
    /// </summary>
    public override void Awake()
    {
        _inGameWeapons = new List<WeaponData>();
        base.Awake();
        m_CinematicController.CinematicEndEventList += new Action<CinematicController.CinematicConfiguration.ClipID>(CinematicEnded);
    }

    /// <summary>
    /// The vehicle list has to be rebuilt before the index clamp and before
    /// LeftRightArrowStateCheck, because both read its Count. For example, with an index of 3 and a
    /// new list of 2 vehicles, the index falls back to 0. The upgrade listener added here is
    /// removed in OnDisable, so refreshes from upgrades only happen while the screen is enabled.
    /// </summary>
    public override void OnEnable()
    {
        GlobalManager.Get.EntryScreenforIapRGA = "PVE_Miniloadout";
        PopulateVehiclesForReqVehicleType();
        if (m_currentIndexOfAllVehicles >= m_AllVehiclesForReqVehicleType.Count)
            m_currentIndexOfAllVehicles = 0;
        MessageManagerScript.WeaponUpgradeCompleteEventList += OnUpgradeComplete;

        base.OnEnable();
        LeftRightArrowStateCheck();
    }

    /// <summary>
    /// Reads the grind skip prices from remote variables. A null or empty value keeps the inspector
    /// default. A non-numeric value would make Convert.ToInt32 throw a FormatException before
    /// base.Start runs.
    /// </summary>
    public override void Start()
    {
        if (PluginsManager.GetVariableValue("HA_Grind_Mission_Cost") != null && PluginsManager.GetVariableValue("HA_Grind_Mission_Cost") != string.Empty)
        {
            m_grindHAUnlockCost = Convert.ToInt32(PluginsManager.GetVariableValue("HA_Grind_Mission_Cost"));
        }
        if (PluginsManager.GetVariableValue("LA_Grind_Mission_Cost") != null && PluginsManager.GetVariableValue("LA_Grind_Mission_Cost") != string.Empty)
        {
            m_grindLAUnlockCost = Convert.ToInt32(PluginsManager.GetVariableValue("LA_Grind_Mission_Cost"));
        }
        base.Start();
    }
    /// <summary>
    /// Sets As PER SELECTED MISSION
    /// </summary>
    public override void SetAllUIInfo()
    {
        // Refresh works in two phases: first every optional panel, the launch button and the
        // altitude indicator are hidden and reset, then the branch for the mission category
        // enables only what applies. Anything a branch does not turn on therefore stays off.
        CheckForCurrencyReward();

        // Arrows are re-enabled on each refresh because the Try_Before_Buy branch hides them.
        EnableGO(m_btnLeftArrow.gameObject);
        EnableGO(m_btnRightArrow.gameObject);
        m_isMissionTimeLocked = false;
        DisableGO(m_progressionPanel);
        DisableGO(m_tbbPanel);
        DisableGO(m_timerLockedPanel);
        DisableGO(m_availableInStoreInfo);
        DisableGO(m_btnLaunchVehicle.gameObject);
        m_launchBtnGroup.alpha = 1.0f;
        m_launchBtnGroup.interactable = true;
        DisableGO(m_tbbVehicleFeaturePanel);
        DisableGO(m_tbbWeaponFeaturePanel);
        DisableGO(m_tbbConsumableFeaturePanel);
        DisableGO(m_topPanelForMissionDetails);
        DisableGO(m_altitudeIndicator.gameObject);

        // Recolors slot icons and the "get new" markers before the loop below resets the button
        // colors and pulse animations.
        WeaponPurchaseRecommendation();

        m_missionName.text = ScriptLocalization.Get(GlobalManager.Get.m_CurrentSelectedMission.Name);
        m_missionDescription.text = ScriptLocalization.Get(GlobalManager.Get.m_CurrentSelectedMission.MissionDesc);
        // Resets every slot of the current vehicle to white, stops its pulse and hides its alert
        // icon, so a previous vehicle's warnings never carry over.
        for (int i = 0; i < m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots.Count; i++)
        {
            if (m_WeaponSlotsUIOfVehicle[i].m_WeaponMiniLoadOutButton != null)
            {
                ChangeImageColor(m_WeaponSlotsUIOfVehicle[i].m_WeaponMiniLoadOutButton.image, ColorManager.Get.White_Color);
                StartStopTweenAnimation(m_WeaponSlotsUIOfVehicle[i].m_buttonCTA, false);
                if (m_WeaponSlotsUIOfVehicle[i].m_ImgAlert != null)
                {
                    m_WeaponSlotsUIOfVehicle[i].m_ImgAlert.gameObject.SetActive(false);
                }
            }
        }
        EnableGO(m_altitudeIndicator.gameObject);
        m_altitudeIndicator.Show(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].MyType);
        // Loads the vehicle prefab from Resources by the vehicle's ModelName and places it at the
        // preview anchor. A Try_Before_Buy branch may replace it with the trial vehicle or weapon
        // further down.
        m_uiManagerRef.Instantiate3DGameObject(ref m_instantiated3DVehicle, Resources.Load("Prefabs/GameObjects/UI/Vehicles/" + m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].ModelName) as GameObject, null, m_3DVehicleTransformRef.position, m_3DVehicleTransformRef.rotation, m_3DVehicleTransformRef.localScale);
        m_instantiated3DVehicle.GetComponent<UI3DVehicle>().HideShadow(true);
        m_RenderTextureImage.SetActive(true);
        // The category decides what gating applies: a threat rating for progression, boss and
        // mini-boss missions, a cooldown timer for grind missions, and purchase state for
        // Try_Before_Buy missions.
        switch (GlobalManager.Get.m_CurrentSelectedMission.MissionCategory)
        {
            case eMissionCategory.Progression:
            case eMissionCategory.Boss:
            case eMissionCategory.Mini_Boss:
                m_RenderTextureImage.GetComponent<DOTweenAnimation>().DORestartById("VehicleYoyo");
                EnableGO(m_trInfoContainer);
                EnableGO(m_topPanelForMissionDetails);
                m_instantiated3DVehicle.GetComponent<UI3DVehicle>().HideShadow(true);
                // Only an owned vehicle gets the launch controls. An unowned one gets the store
                // panel from VehicleNotBoughtUI and no launch button.
                if (GlobalManager.Get.m_playerProfile.IsVehicleBought(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].Key))
                {
                    EnableGO(m_progressionPanel);
                    // The threat rating check passes for this vehicle's current loadout, so launch
                    // is enabled at full opacity.
                    if (m_uiManagerRef.CheckMissionAndPlayerThreatRating(GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].Key)))
                    {
                        EnableGO(m_threatRatingMatchContainer);
                        DisableGO(m_threatRatingNOTMatchContainer);
                        EnableGO(m_btnLaunchVehicle.gameObject);
                        m_launchBtnGroup.alpha = 1.0f;
                        m_launchBtnGroup.interactable = true;
                        m_rgaMissionLockUnlockParam2 = GlobalManager.Get.m_CurrentSelectedMission.MissionCategory + "_Unlocked";
                        // Pulses a slot's button when its equipped weapon comes from a tier below
                        // the selected tier and the manager still considers a recommendation for
                        // that weapon group valid. For example, an equipped tier-1 weapon with
                        // tier 2 selected pulses. Empty slots do not pulse.
                        for (int i = 0; i < m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots.Count; i++)
                        {
                            if (m_WeaponSlotsUIOfVehicle[i].m_WeaponMiniLoadOutButton != null)
                            {
                                WeaponLoadout loadout = GlobalManager.Get.m_playerProfile.GetEquippedWeaponOfType(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[i].MyWeaponType);
                                if (loadout != null)
                                {
                                    WeaponData weapon = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(loadout.WeaponKey);

                                    if (weapon.TierIndex < GlobalManager.Get.m_currentSeledtedTier && m_uiManagerRef.IsRecommendationValid(loadout.MyWeaponType))
                                    {
                                        StartStopTweenAnimation(m_WeaponSlotsUIOfVehicle[i].m_buttonCTA, true);
                                    }
                                    else
                                    {
                                        StartStopTweenAnimation(m_WeaponSlotsUIOfVehicle[i].m_buttonCTA, false);
                                    }
                                }
                                else
                                {
                                    StartStopTweenAnimation(m_WeaponSlotsUIOfVehicle[i].m_buttonCTA, false);
                                }
                            }

                            if (m_WeaponSlotsUIOfVehicle[i].m_ImgAlert != null)
                            {
                                m_WeaponSlotsUIOfVehicle[i].m_ImgAlert.gameObject.SetActive(false);
                            }
                        }
                        // With the requirement met, the upgrade hint arrows are hidden.
                        DisableGO(m_arrowsGameObject);
                        ChangeTextColor(m_vehicleCurrentCombinedTR, ColorManager.Get.Green_Color);
                        EnableGO(m_btnLaunchVehicle.gameObject);
                        // Moves the tutorial on from the loadout-arrow step once the player's
                        // loadout meets the rating.
                        if (TutorialManager.Get != null)
                        {
                            if (TutorialManager.Get.CurrentState() == TutorialManager.TutorialState.S5_LOADOUT_ARROW)
                            {
                                TutorialManager.Get.GoToState(TutorialManager.TutorialState.S5_MET_THREAT_RATING, true, false);
                            }
                        }
                    }
                    else
                    {
                        // Requirement not met: the button stays visible but dimmed and disabled,
                        // and the hint arrows and the red rating color show the gap.
                        EnableGO(m_btnLaunchVehicle.gameObject);
                        m_launchBtnGroup.interactable = false;
                        m_launchBtnGroup.alpha = 0.5f;
                        m_rgaMissionLockUnlockParam2 = GlobalManager.Get.m_CurrentSelectedMission.MissionCategory + "_Locked";
                        DisableGO(m_threatRatingMatchContainer);
                        EnableGO(m_threatRatingNOTMatchContainer);
                        EnableGO(m_arrowsGameObject);
                        ChangeTextColor(m_vehicleCurrentCombinedTR, ColorManager.Get.Red_Color);

                        // Every slot with a button pulses and turns red. When a tutorial manager
                        // exists, the first branch is taken and the alert icons stay hidden.
                        // Without one, the alert icons are shown as well.
                        for (int j = 0; j < m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots.Count; j++)
                        {
                            if (TutorialManager.Get != null && m_WeaponSlotsUIOfVehicle[j].m_WeaponMiniLoadOutButton != null)
                            {
                                StartStopTweenAnimation(m_WeaponSlotsUIOfVehicle[j].m_buttonCTA, true);
                                ChangeImageColor(m_WeaponSlotsUIOfVehicle[j].m_WeaponMiniLoadOutButton.image, ColorManager.Get.Red_Color);
                            }
                            else if (m_WeaponSlotsUIOfVehicle[j].m_WeaponMiniLoadOutButton != null)
                            {
                                StartStopTweenAnimation(m_WeaponSlotsUIOfVehicle[j].m_buttonCTA, true);
                                if (m_WeaponSlotsUIOfVehicle[j].m_ImgAlert != null)
                                {
                                    m_WeaponSlotsUIOfVehicle[j].m_ImgAlert.gameObject.SetActive(true);
                                }
                                ChangeImageColor(m_WeaponSlotsUIOfVehicle[j].m_WeaponMiniLoadOutButton.image, ColorManager.Get.Red_Color);
                            }
                        }
                        // Picks the hint text under the rating according to why the requirement
                        // failed.
                        CheckMaxthreatRating();
                    }
                }
                else
                {
                    VehicleNotBoughtUI();
                }
                m_vehiclePipsController.SetUpPips(m_AllVehiclesForReqVehicleType.Count);
                m_vehiclePipsController.SetCurrentIndex(m_currentIndexOfAllVehicles);
                break;
            // Grind missions have no threat rating gate, so the match container is forced on and
            // the rating info is hidden.
            case eMissionCategory.Grind:
                DisableGO(m_threatRatingNOTMatchContainer);
                EnableGO(m_threatRatingMatchContainer);
                m_RenderTextureImage.GetComponent<DOTweenAnimation>().DORestartById("VehicleYoyo");
                EnableGO(m_progressionPanel);
                EnableGO(m_topPanelForMissionDetails);
                DisableGO(m_trInfoContainer);
                // While the grind cooldown runs, the premium skip price is shown: the HA cost for
                // HIGHALTITUDE and the LA cost for any other required type. Setting
                // m_isMissionTimeLocked makes Update start ticking the timer.
                if (!m_uiManagerRef.IsGrindMissionPlayable(GlobalManager.Get.m_CurrentSelectedMission))
                {
                    m_rgaMissionLockUnlockParam2 = GlobalManager.Get.m_CurrentSelectedMission.MissionCategory + "_Locked";
                    if (GlobalManager.Get.m_CurrentSelectedMission.RequiredVehicle == eVehicleType.HIGHALTITUDE)
                    {
                        m_grindMissionUnlockContainer.ShowCurrency(eCurrencyType.PREMIUM, m_grindHAUnlockCost);
                    }
                    else
                    {
                        m_grindMissionUnlockContainer.ShowCurrency(eCurrencyType.PREMIUM, m_grindLAUnlockCost);
                    }
                    EnableGO(m_timerLockedPanel);
                    m_isMissionTimeLocked = true;
                }
                else
                {
                    m_rgaMissionLockUnlockParam2 = GlobalManager.Get.m_CurrentSelectedMission.MissionCategory + "_Unlocked";
                    m_isMissionTimeLocked = false;
                    // Once playable, launch still requires owning the vehicle under the cursor.
                    if (GlobalManager.Get.m_playerProfile.IsVehicleBought(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].Key))
                    {
                        EnableGO(m_progressionPanel);
                        EnableGO(m_btnLaunchVehicle.gameObject);
                    }
                    else
                    {
                        VehicleNotBoughtUI();
                    }
                }
                m_vehiclePipsController.SetUpPips(m_AllVehiclesForReqVehicleType.Count);
                m_vehiclePipsController.SetCurrentIndex(m_currentIndexOfAllVehicles);
                break;
            // Try_Before_Buy missions pause the preview animation, hide the arrows and always
            // report "_Locked" for analytics.
            case eMissionCategory.Try_Before_Buy:
                DisableGO(m_threatRatingNOTMatchContainer);
                EnableGO(m_threatRatingMatchContainer);
                m_RenderTextureImage.GetComponent<DOTweenAnimation>().DOPause();
                m_rgaMissionLockUnlockParam2 = GlobalManager.Get.m_CurrentSelectedMission.MissionCategory + "_Locked";
                DisableGO(m_trInfoContainer);
                DisableGO(m_btnLeftArrow.gameObject);
                DisableGO(m_btnRightArrow.gameObject);
                EnableGO(m_tbbPanel);
                EnableGO(m_btnLaunchVehicle.gameObject);
                // Cleared before refilling so that repeated refreshes do not stack duplicate
                // weapons.
                _inGameWeapons.Clear();
                // Only one trial kind is handled, checked in order: vehicle, then weapon, then
                // consumable.
                if (!string.IsNullOrEmpty(GlobalManager.Get.m_CurrentSelectedMission.VehicleToTry))
                {
                    SendRGA("TBB_Menu", "Vehicle_Trial", GlobalManager.Get.m_CurrentSelectedMission.VehicleToTry, null, null);
                    // Swaps the preview to the trial vehicle's model, even when the carousel shows
                    // a different vehicle.
                    m_uiManagerRef.Instantiate3DGameObject(ref m_instantiated3DVehicle, Resources.Load("Prefabs/GameObjects/UI/Vehicles/" + GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(GlobalManager.Get.m_CurrentSelectedMission.VehicleToTry).ModelName) as GameObject, null, m_3DVehicleTransformRef.position, m_3DVehicleTransformRef.rotation, m_3DVehicleTransformRef.localScale);
                    m_instantiated3DVehicle.GetComponent<UI3DVehicle>().HideShadow(true);
                    EnableGO(m_tbbVehicleFeaturePanel);
                    // An unowned trial vehicle uses its base data. An owned one is loaded with the
                    // upgrade recorded in the player's vehicle loadout.
                    if (!GlobalManager.Get.m_playerProfile.IsVehicleBought(GlobalManager.Get.m_CurrentSelectedMission.VehicleToTry))
                    {
                        GlobalManager.Get.m_inGamePlayerVehicle = GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(GlobalManager.Get.m_CurrentSelectedMission.VehicleToTry);
                    }
                    else
                    {
                        GlobalManager.Get.m_inGamePlayerVehicle = GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetVehicleWithUpgrade(GlobalManager.Get.m_CurrentSelectedMission.VehicleToTry, GlobalManager.Get.m_playerProfile.GetVehicleLoadoutForKey(GlobalManager.Get.m_CurrentSelectedMission.VehicleToTry).UpgradeKey);
                    }

                    // Builds one weapon per slot of the trial vehicle from the player's equipped
                    // weapon of that group, including its upgrades.
                    for (int i = 0; i < GlobalManager.Get.m_inGamePlayerVehicle.WeaponsSlots.Count; i++)
                    {
                        _inGameWeapons.Add(GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(GlobalManager.Get.m_playerProfile.GetEquippedWeaponOfType(GlobalManager.Get.m_inGamePlayerVehicle.WeaponsSlots[i].MyWeaponType).WeaponKey, GlobalManager.Get.m_playerProfile.GetEquippedWeaponOfType(GlobalManager.Get.m_inGamePlayerVehicle.WeaponsSlots[i].MyWeaponType).WeaponUpgrades.AllUpgrades));
                    }
                }
                else if (!string.IsNullOrEmpty(GlobalManager.Get.m_CurrentSelectedMission.WeaponsToTry))
                {
                    EnableGO(m_tbbWeaponFeaturePanel);
                    // Replaces the 3D preview with the trial weapon's model before the in-game
                    // list is built.
                    SetUIDataForTBBWeaponTrial();
                    // Only HIGHALTITUDE and LOWALITITUDE missions add weapons here. Any other type
                    // leaves the list empty.
                    if (GlobalManager.Get.m_CurrentSelectedMission.RequiredVehicle == eVehicleType.HIGHALTITUDE)
                    {
                        TBBWeaponFeatureDataLoad(eVehicleType.HIGHALTITUDE);
                    }
                    else if (GlobalManager.Get.m_CurrentSelectedMission.RequiredVehicle == eVehicleType.LOWALITITUDE)
                    {
                        TBBWeaponFeatureDataLoad(eVehicleType.LOWALITITUDE);
                    }
                    // The "purchased" panel is shown while the mission is not yet complete in this
                    // tier, or once the weapon is owned. The buy offer, with launch hidden,
                    // appears only after completion without ownership.
                    if (!GlobalManager.Get.m_playerProfile.IsMissionComplete(GlobalManager.Get.m_CurrentSelectedMission.Key, GlobalManager.Get.m_currentSeledtedTier) || GlobalManager.Get.m_playerProfile.IsWeaponBought(GlobalManager.Get.m_CurrentSelectedMission.WeaponsToTry))
                    {
                        EnableGO(m_tbbWeaponPurPanel);
                        m_weaponFulltUpgradeText.text = ScriptLocalization.Get("key_full_upgraded") + " " + m_uiManagerRef.GetWeaponClassNameByWeaponGroup(GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(GlobalManager.Get.m_CurrentSelectedMission.WeaponsToTry).MyType);
                        DisableGO(m_tbbWeaponNotPurPanel);
                    }
                    else
                    {
                        CurrencyItem cost = null;
                        // The displayed price is the weapon cost's non-zero currency, and
                        // BuyWeaponByCurrency later reads it back from the container.
                        cost = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(GlobalManager.Get.m_CurrentSelectedMission.WeaponsToTry).Cost.GetNonZeroCurrency();
                        m_weaponMissionUnlockContainer.ShowCurrency(cost.type, cost.value);
                        m_weaponTBBName.text = ScriptLocalization.Get("key_getWeapon") + " " + m_uiManagerRef.GetWeaponClassNameByWeaponGroup(GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(GlobalManager.Get.m_CurrentSelectedMission.WeaponsToTry).MyType);
                        EnableGO(m_tbbWeaponNotPurPanel);
                        DisableGO(m_tbbWeaponPurPanel);
                        DisableGO(m_btnLaunchVehicle.gameObject);
                    }
                }
                else if (GlobalManager.Get.m_CurrentSelectedMission.ConsumableToTry)
                {
                    EnableGO(m_tbbConsumableFeaturePanel);
                    // The same rule as the weapon trial: the buy offer appears only after the
                    // mission is completed in this tier while no consumable of the vehicle type's
                    // range is owned.
                    if (!GlobalManager.Get.m_playerProfile.IsMissionComplete(GlobalManager.Get.m_CurrentSelectedMission.Key, GlobalManager.Get.m_currentSeledtedTier) || IsAnyConsumableOfTypePurchased(GlobalManager.Get.m_CurrentSelectedMission.RequiredVehicle))
                    {
                        m_tbbPerkPurPanel.SetActive(true);
                        m_tbbPerkNotPurPanel.SetActive(false);
                    }
                    else
                    {
                        CurrencyItem cost = null;
                        switch (GlobalManager.Get.m_CurrentSelectedMission.RequiredVehicle)
                        {
                            case eVehicleType.LOWALITITUDE:
                                cost = GlobalManager.Get.m_dataWarehouse.PacksDataManager.GetPackForKey(m_tbbPerkLAKey).Cost.GetNonZeroCurrency();
                                break;
                            case eVehicleType.HIGHALTITUDE:
                                cost = GlobalManager.Get.m_dataWarehouse.PacksDataManager.GetPackForKey(m_tbbPerkHAKey).Cost.GetNonZeroCurrency();
                                break;
                        }
                        m_perkMissionUnlockContainer.ShowCurrency(cost.type, cost.value);
                        m_tbbPerkNotPurPanel.SetActive(true);
                        DisableGO(m_btnLaunchVehicle.gameObject);
                        m_tbbPerkPurPanel.SetActive(false);
                    }
                    // Consumable trials hide the 3D preview entirely.
                    SetUIDataForTBBConsumableTrial();
                }
                // Hands the trial weapons to GlobalManager. A consumable trial hands over an empty
                // list because nothing was added after the Clear.
                GlobalManager.Get.ClearAndAddInGamePlayerWeaponsList(_inGameWeapons);
                break;
            default:
                break;
        }

        // Sends the mission impression event with the lock state chosen above.
        SendRGA("Single_Player_Menu", "Mission", GlobalManager.Get.m_CurrentSelectedMission.Key, m_rgaMissionLockUnlockParam2, null);

        SetUIDataForMission();

        // Pips are only useful with more than one vehicle to page through.
        if (m_AllVehiclesForReqVehicleType.Count > 1)
        {
            m_vehiclePipsController.gameObject.SetActive(true);
        }
        else
        {
            m_vehiclePipsController.gameObject.SetActive(false);
        }

        // The flags are cleared before the popup check so that a refresh with no popup leaves no
        // stale pulse behavior.
        m_SuggestiveUpgradeCTA = false;
        m_SuggestiveWeaponCTA = false;

        // The suggestive popup is considered at most until the manager flags it as shown, and
        // never right after an aborted mission.
        if (!m_uiManagerRef.m_isSuggestivePopupShown && !GlobalManager.Get.m_IsAbortedMission)
        {
            CheckSuggestivePopup();
        }
    }

    /// <summary>
    /// Marks the popup as shown only when the current mission is the suggestive mission. The popup
    /// type then decides which CTA flag is set. Each shown popup logs an impression and calls
    /// ReplayFunctionality when it closes.
    /// </summary>
    private void CheckSuggestivePopup()
    {
        if (GlobalManager.Get.m_SuggestiveMissionName == GlobalManager.Get.m_CurrentSelectedMission.Key)
        {
            m_uiManagerRef.m_isSuggestivePopupShown = true;
        }

        switch (m_uiManagerRef.IsSuggestivePopToShow(GlobalManager.Get.m_CurrentSelectedMission.Key))
        {
            case eSuggestivePopType.None:
                m_SuggestiveUpgradeCTA = false;
                m_SuggestiveWeaponCTA = false;
                break;
            case eSuggestivePopType.UpgradeWarning:
                m_SuggestiveUpgradeCTA = true;
                SuggestiveSystemPopup upgradeSystem = PopupController.Instance.ActivatePopup("SuggestiveSystemPopup", null, SlideFrom.RIGHTSIDE) as SuggestiveSystemPopup;
                upgradeSystem.OnClosed = ReplayFunctionality;
                // true asks for the upgrade variant. The weapon-warning cases pass false with the
                // group the player lacks.
                upgradeSystem.SetPopupInfo(true, TypeInfoScript.WeaponGroup.Bomb);
                SendRGAForSuggestionPopup("Upgrade", "Impression");
                break;
            case eSuggestivePopType.WeaponWarning_AMR:
                m_SuggestiveWeaponCTA = true;
                SuggestiveSystemPopup suggestiveSystemAMR = PopupController.Instance.ActivatePopup("SuggestiveSystemPopup", null, SlideFrom.RIGHTSIDE) as SuggestiveSystemPopup;
                suggestiveSystemAMR.OnClosed = ReplayFunctionality;
                suggestiveSystemAMR.SetPopupInfo(false,TypeInfoScript.WeaponGroup.AMR);
                SendRGAForSuggestionPopup("Buy", "Impression");
                break;
            case eSuggestivePopType.WeaponWarning_Bomb:
                m_SuggestiveWeaponCTA = true;
                SuggestiveSystemPopup suggestiveSystemBomb = PopupController.Instance.ActivatePopup("SuggestiveSystemPopup", null, SlideFrom.RIGHTSIDE) as SuggestiveSystemPopup;
                suggestiveSystemBomb.OnClosed = ReplayFunctionality;
                suggestiveSystemBomb.SetPopupInfo(false, TypeInfoScript.WeaponGroup.Bomb);
                SendRGAForSuggestionPopup("Buy", "Impression");
                break;
        }
    }

    /// <summary>
    /// After a suggestion popup closes, pulses slot buttons again. With the upgrade flag set, a
    /// slot pulses when its equipped weapon's upgraded threat rating differs from the weapon's
    /// total threat rating. With the weapon flag set, empty slots pulse.
    /// </summary>
    private void ReplayFunctionality()
    {
        for (int i = 0; i < m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots.Count; i++)
        {
            WeaponSlotData slot = m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[i];
            WeaponLoadout loadout = GlobalManager.Get.m_playerProfile.GetEquippedWeaponOfType(slot.MyWeaponType);
            if (loadout != null)
            {
                WeaponLoadout loadoutFromDB = GlobalManager.Get.m_playerProfile.GetWeaponLoadoutForKey(loadout.WeaponKey);
                int weaponThreatRatingMoney = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(loadoutFromDB.WeaponKey, loadoutFromDB.WeaponUpgrades.AllUpgrades).ThreatRating;
                WeaponData weaponFromDB = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(loadoutFromDB.WeaponKey);

                if (weaponThreatRatingMoney != weaponFromDB.GetTotalThreatRatingForWeapon())
                {
                    if (m_SuggestiveUpgradeCTA)
                    {
                        StartStopTweenAnimation(m_WeaponSlotsUIOfVehicle[i].m_buttonCTA, true);
                    }
                }
            }
            else
            {
                if (m_SuggestiveWeaponCTA)
                {
                    StartStopTweenAnimation(m_WeaponSlotsUIOfVehicle[i].m_buttonCTA, true);
                }
            }
        }
    }

    /// <summary>
    /// Loads every vehicle whose class matches the mission's required type and refreshes the
    /// player's vehicle weapon loadout in GlobalManager.
    /// </summary>
    private void PopulateVehiclesForReqVehicleType()
    {
        m_AllVehiclesForReqVehicleType = GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetAllVehiclesOfClassByType(GlobalManager.Get.m_CurrentSelectedMission.RequiredVehicle);
        GlobalManager.Get.RefreshVehicleWeaponLoadout();
    }

    /// <summary>
    /// Fills each slot of the current vehicle. An equipped slot outside Try_Before_Buy gets the
    /// normal sprite, the upgrade label, the weapon icon, the name and its upgraded power. Any
    /// other slot gets the premium sprite, a gold tint, a get-weapon label and a pulse.
    /// </summary>
    private void SetVehicleWeaponForMission()
    {
        for (int i = 0; i < m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots.Count; i++)
        {
            if (GlobalManager.Get.m_CurrentSelectedMission.MissionCategory != eMissionCategory.Try_Before_Buy && GlobalManager.Get.m_playerProfile.GetEquippedWeaponOfType(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[i].MyWeaponType) != null)
            {
                if (m_WeaponSlotsUIOfVehicle[i] != null)
                {
                    // Resolves the full loadout, including upgrades, from the key of the equipped
                    // weapon of this slot's group.
                    WeaponLoadout loadout = GlobalManager.Get.m_playerProfile.GetWeaponLoadoutForKey(GlobalManager.Get.m_playerProfile.GetEquippedWeaponOfType(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[i].MyWeaponType).WeaponKey);

                    m_WeaponSlotsUIOfVehicle[i].m_WeaponSlot1eName.enabled = true;
                    m_WeaponSlotsUIOfVehicle[i].m_lblBuyForWeaponPremium.text = ScriptLocalization.Get("key_upgrade");
                    m_WeaponSlotsUIOfVehicle[i].m_WeaponSlot1ThreatRating.enabled = true;
                    StartStopTweenAnimation(m_WeaponSlotsUIOfVehicle[i].m_premiumButtonCTA, false);
                    m_WeaponSlotsUIOfVehicle[i].m_buttonImage.sprite = m_normalWeaponImageBtn;
                    m_WeaponSlotsUIOfVehicle[i].m_VehicleWeaponSlot1Image.sprite = Resources.Load<Sprite>("UIIcons/WeaponsIcon/" + GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(loadout.WeaponKey).IconName);
                    Color textColor = ColorManager.Get.White_Color;
                    if (i == 2)
                    {
                        textColor = ColorManager.Get.White_Color;
                    }
                    m_WeaponSlotsUIOfVehicle[i].m_WeaponSlot1eName.text = ColorManager.Get.SetColor(textColor, m_uiManagerRef.GetWeaponClassNameByWeaponGroup(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[i].MyWeaponType));
                    // The power shown includes the upgrades. For example, a loadout whose upgraded
                    // weapon rates 1500 shows "power" followed by 1500 formatted through ToUnit,
                    // and the star rating uses the same number.
                    int weaponThreatRating = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(loadout.WeaponKey, loadout.WeaponUpgrades.AllUpgrades).ThreatRating;
                    m_WeaponSlotsUIOfVehicle[i].m_WeaponSlot1ThreatRating.text = ColorManager.Get.SetColor(textColor, ScriptLocalization.Get("key_power")) + " " + weaponThreatRating.ToUnit();
                    if (m_WeaponSlotsUIOfVehicle[i].m_StarRating != null)
                    {
                        m_WeaponSlotsUIOfVehicle[i].m_StarRating.SetRating(weaponThreatRating);
                    }
                }
            }
            else
            {
                if (m_WeaponSlotsUIOfVehicle[i] != null)
                {
                    // During the tutorial, the premium pulse is off for states strictly between
                    // PVE_MAIN_STARTS and PVE_ENDS, and the slot pulse is off for states from
                    // PVE_PERK_UNLOCKED_L5 through PVE_EXP_UNLOCKED_L5 inclusive. With no tutorial
                    // manager, only the premium pulse is started.
                    if (TutorialManager.Get != null)
                    {
                        if (TutorialManager.Get.CurrentState() > TutorialManager.TutorialState.PVE_MAIN_STARTS && TutorialManager.Get.CurrentState() < TutorialManager.TutorialState.PVE_ENDS)
                        {
                            StartStopTweenAnimation(m_WeaponSlotsUIOfVehicle[i].m_premiumButtonCTA, false);
                        }
                        else
                        {
                            StartStopTweenAnimation(m_WeaponSlotsUIOfVehicle[i].m_premiumButtonCTA, true);
                        }

                        if (TutorialManager.Get.CurrentState() >= TutorialManager.TutorialState.PVE_PERK_UNLOCKED_L5 && TutorialManager.Get.CurrentState() <= TutorialManager.TutorialState.PVE_EXP_UNLOCKED_L5)
                        {
                            StartStopTweenAnimation(m_WeaponSlotsUIOfVehicle[i].m_buttonCTA, false);
                        }
                        else
                        {
                            StartStopTweenAnimation(m_WeaponSlotsUIOfVehicle[i].m_buttonCTA, true);
                        }
                    }
                    else
                    {
                        StartStopTweenAnimation(m_WeaponSlotsUIOfVehicle[i].m_premiumButtonCTA, true);
                    }
                    m_WeaponSlotsUIOfVehicle[i].m_buttonImage.sprite = m_premiumWeaponImageBtn;

                    // Bomb and AMR slots preview the first weapon of that group whose tier equals
                    // the selected tier. If none matches, the icon and stars keep their previous
                    // values. Other groups show the class icon.
                    if (m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[i].MyWeaponType == TypeInfoScript.WeaponGroup.Bomb || m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[i].MyWeaponType == TypeInfoScript.WeaponGroup.AMR)
                    {
                        List<WeaponData> wepons = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponsOfType(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[i].MyWeaponType);
                        for (int j = 0; j < wepons.Count; j++)
                        {
                            if (wepons[j].TierIndex == GlobalManager.Get.m_currentSeledtedTier)
                            {
                                m_WeaponSlotsUIOfVehicle[i].m_VehicleWeaponSlot1Image.sprite = Resources.Load<Sprite>("UIIcons/WeaponsIcon/" + wepons[j].IconName);
                                int weaponThreatRating = wepons[j].ThreatRating;
                                m_WeaponSlotsUIOfVehicle[i].m_StarRating.SetRating(weaponThreatRating);
                                break;
                            }
                        }
                    }
                    else
                    {
                        m_WeaponSlotsUIOfVehicle[i].m_VehicleWeaponSlot1Image.sprite = m_uiManagerRef.GetWeaponClassIcon(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[i].MyWeaponType).sprite;
                    }
                    m_WeaponSlotsUIOfVehicle[i].m_WeaponSlot1eName.text = m_uiManagerRef.GetWeaponClassNameByWeaponGroup(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[i].MyWeaponType);
                    m_WeaponSlotsUIOfVehicle[i].m_WeaponSlot1eName.enabled = true;
                    m_WeaponSlotsUIOfVehicle[i].m_lblBuyForWeaponPremium.enabled = true;
                    m_WeaponSlotsUIOfVehicle[i].m_lblBuyForWeaponPremium.text = ScriptLocalization.Get("key_getWeapon") + " " + m_uiManagerRef.GetWeaponClassNameByWeaponGroup(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[i].MyWeaponType);
                    ChangeImageColor(m_WeaponSlotsUIOfVehicle[i].m_WeaponMiniLoadOutButton.image, ColorManager.Get.Gold_Color);
                    m_WeaponSlotsUIOfVehicle[i].m_WeaponSlot1ThreatRating.enabled = false;
                }
            }
        }
        // Sets the small class icon for every slot, in both the equipped and the empty case.
        for (int i = 0; i < m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots.Count; i++)
        {
            if (m_slotIcons[i] != null)
                m_slotIcons[i].sprite = m_uiManagerRef.GetWeaponClassIcon(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[i].MyWeaponType).sprite;
        }
    }

    /// <summary>
    /// 0 moves to the next vehicle and 1 to the previous. The ends do not wrap, and a refresh only
    /// runs when the index actually changes. For example, with 3 vehicles at index 2, passing 0
    /// changes nothing. Any other argument changes nothing either, but the arrow states are always
    /// recomputed.
    /// </summary>
    public void IncrementDecrementIndex(int increOrDecre)
    {
        if (m_currentIndexOfAllVehicles <= m_AllVehiclesForReqVehicleType.Count - 1 && m_currentIndexOfAllVehicles >= 0)
        {
            if (increOrDecre == 0)
            {
                if (m_currentIndexOfAllVehicles < m_AllVehiclesForReqVehicleType.Count - 1)
                {
                    m_currentIndexOfAllVehicles++;
                    if (m_currentIndexOfAllVehicles >= 0)
                        SetAllUIInfo();
                }
            }
            else if (increOrDecre == 1 && m_currentIndexOfAllVehicles > 0)
            {
                m_currentIndexOfAllVehicles--;
                if (m_currentIndexOfAllVehicles >= 0)
                    SetAllUIInfo();
            }
        }
        LeftRightArrowStateCheck();
    }
    /// <summary>
    /// Loads the mission level whenever any cinematic clip ends. The clip id is not checked.
    /// </summary>
    private void CinematicEnded(CinematicController.CinematicConfiguration.ClipID clipid)
    {
        m_uiManagerRef.LoadLevel(GlobalManager.Get.m_CurrentSelectedMission.LevelToLoad);

    }

    private void OnDestroy()
    {
        m_CinematicController.CinematicEndEventList -= new Action<CinematicController.CinematicConfiguration.ClipID>(CinematicEnded);
    }

    /// <summary>
    /// Logs the launch with an "HA" or "LA" tag (null for other types). It records grind plays,
    /// equips the carousel vehicle except for vehicle or weapon trials, which only record the
    /// required type, and then picks the consumables screen or the takeoff cinematic based on
    /// tutorial progress.
    /// </summary>
    public void EnterGamePlay()
    {
        string _haOrLa = null;

        if (GlobalManager.Get.m_CurrentSelectedMission.RequiredVehicle == eVehicleType.HIGHALTITUDE)
        {
            _haOrLa = "HA";
        }
        else if (GlobalManager.Get.m_CurrentSelectedMission.RequiredVehicle == eVehicleType.LOWALITITUDE)
        {
            _haOrLa = "LA";
        }

        SendRGA("Mission_Menu", "Launch", GlobalManager.Get.m_CurrentSelectedMission.Key, m_rgaMissionLockUnlockParam2, _haOrLa);

        AudioController.Instance.PlayUISound("button_click", false);
        // A grind launch updates the grind counter for the vehicle type before the vehicle is
        // equipped.
        if (GlobalManager.Get.m_CurrentSelectedMission.MissionCategory == eMissionCategory.Grind)
        {
            HandleGrindMissionPlay();
        }
        if (GlobalManager.Get.m_CurrentSelectedMission.MissionCategory != eMissionCategory.Try_Before_Buy)
        {
            GlobalManager.Get.SetEquippedHAORLAVehicle(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].Key, m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].MyType);
        }
        else if (GlobalManager.Get.m_CurrentSelectedMission.ConsumableToTry)
        {
            GlobalManager.Get.SetEquippedHAORLAVehicle(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].Key, m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].MyType);
        }
        else
        {
            GlobalManager.Get.SetLastUsedVehicleType(GlobalManager.Get.m_CurrentSelectedMission.RequiredVehicle);
        }

        m_CinematicController.gameObject.SetActive(true);

        // Past the COMPONENT_ADDED_UPGRADE tutorial state, or with no tutorial, launch always goes
        // through the consumables screen.
        if (TutorialManager.Get == null || TutorialManager.Get.CurrentState() >= TutorialManager.TutorialState.COMPONENT_ADDED_UPGRADE)
        {
            ParentManager.ParentManager.SwitchState("UGUIConsumables", true, false, false);
        }
        else
        {
            if (m_uiManagerRef.CanShowConsumableScreen(GlobalManager.Get.m_currentEquippedVehicle.MyType))
            {
                ParentManager.ParentManager.SwitchState("UGUIConsumables", true, false, false);
            }
            else if (!m_TakingOff)
            {
                m_TakingOff = true;
                StartCoroutine(StartTakeOffAnimation());
            }
        }
        // Advances tutorial steps that wait for a launch and logs the start of the fourth and
        // fifth tutorial missions.
        if (TutorialManager.Get != null)
        {
            if (TutorialManager.Get.CurrentState() == TutorialManager.TutorialState.S4_MAPSCREEN_MSG_1_HIDE || TutorialManager.Get.CurrentState() == TutorialManager.TutorialState.S5_MET_THREAT_RATING)
            {
                TutorialManager.Get.SetNextState();
            }

            if (TutorialManager.Get.CurrentState() == TutorialManager.TutorialState.S4_CONSUMABLE)
            {
                TutorialManager.Get.SendRGA("FTUE_4", "Mission_4_Start");
            }

            if (TutorialManager.Get.CurrentState() == TutorialManager.TutorialState.S5_GO_TO_MISSION)
            {
                TutorialManager.Get.SendRGA("FTUE_5", "Mission_5_Start");
            }
        }
    }

    private bool m_TakingOff = false;
    /// <summary>
    /// Waits until the cinematic clips are loaded, starts unloading unused assets in parallel,
    /// plays the takeoff clip and then turns off the main canvas camera after the frame renders.
    /// The clip's end event then reaches CinematicEnded.
    /// </summary>
    IEnumerator StartTakeOffAnimation()
    {
        yield return new WaitUntil(() => m_CinematicController.ClipsLoaded == true);
        StartCoroutine(removeUnusedAssets());
        
        m_CinematicController.StartCinematic(CinematicController.CinematicConfiguration.ClipID.TAKEOFF);
        
        yield return new WaitForEndOfFrame();
        m_uiManagerRef.m_mainCanvas.worldCamera.enabled = false;
    }
    /// <summary>
    /// Waits for the frame to end, then polls Resources.UnloadUnusedAssets once per frame until its
    /// operation reports done.
    /// </summary>
    public IEnumerator removeUnusedAssets()
    {
        yield return new WaitForEndOfFrame();
        AsyncOperation unload = Resources.UnloadUnusedAssets();
        while (!unload.isDone)
        {
            yield return null;
        }
        yield return new WaitForEndOfFrame();
        Debug.LogError("mm scene to load1=" + GlobalManager.Get.m_CurrentSelectedMission.LevelToLoad);
    }
    /// <summary>
    /// Any completed weapon upgrade triggers a full refresh. The keys passed in are not used.
    /// </summary>
    private void OnUpgradeComplete(string[] keys = null)
    {
        SetAllUIInfo();
    }

    /// <summary>
    /// Deactivates the cinematic object, drops the upgrade listener and destroys the preview. The
    /// next refresh instantiates a new one.
    /// </summary>
    public override void OnDisable()
    {
        m_CinematicController.gameObject.SetActive(false);
        base.OnDisable();
        MessageManagerScript.WeaponUpgradeCompleteEventList -= OnUpgradeComplete;
        Destroy(m_instantiated3DVehicle);
    }


    #region Show Weapon And vehicle depending on Mission Type section

    /// <summary>
    /// Slot buttons pass their slot index. The work is deferred to a coroutine so it starts on a
    /// later frame.
    /// </summary>
    public void GotoMiniLoadOut(int index)
    {
        AudioController.Instance.PlayUISound("button_click", false);
        StartCoroutine(StartMiniloadoutCalc(index));
    }

    /// <summary>
    /// Chooses what the mini loadout opens on: the equipped weapon of this slot's group, or the
    /// showcase weapon from that group when nothing is equipped. A click on a button that is still
    /// pulsing from a suggestion is logged as a conversion. It then waits another frame, clears the
    /// prefab stack and switches state.
    /// </summary>
    IEnumerator StartMiniloadoutCalc(int index)
    {
        yield return null;
        if (GlobalManager.Get.m_playerProfile.GetEquippedWeaponOfType(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[index].MyWeaponType) != null)
        {
            m_uiManagerRef.m_WeaponGrpSelected = m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[index].MyWeaponType;
            m_uiManagerRef.m_selectedKey = GlobalManager.Get.m_playerProfile.GetEquippedWeaponOfType(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[index].MyWeaponType).WeaponKey;
            if (m_SuggestiveUpgradeCTA && m_WeaponSlotsUIOfVehicle[index].m_buttonCTA.tween.IsPlaying())
            {
                SendRGAForSuggestionPopup("Upgrade", "Conversion");
            }

        }
        else
        {
            m_uiManagerRef.m_WeaponGrpSelected = m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[index].MyWeaponType;
            m_uiManagerRef.m_selectedKey = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponsOfType(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[index].MyWeaponType)[m_showcaseUnpurchasedWeaponIndex].Key;

            if (m_SuggestiveWeaponCTA && m_WeaponSlotsUIOfVehicle[index].m_buttonCTA.tween.IsPlaying())
            {
                SendRGAForSuggestionPopup("Buy", "Conversion");
            }
        }

        m_uiManagerRef.m_selectedVehicle = m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].Key;
        m_uiManagerRef.m_miniLoadOutScreenRef.m_miniLoadOutOpenedVia = "UGUICampaignDetailsMissionBreif";
        yield return null;
        ParentManager.EmptyPrefabStack();
        ParentManager.SwitchState("MiniLoadOut", false, false, false);
        string _haOrLa = null;
        if (m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].MyType == eVehicleType.HIGHALTITUDE)
        {
            _haOrLa = "HA";
        }
        else if (m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].MyType == eVehicleType.LOWALITITUDE)
        {
            _haOrLa = "LA";
        }
        // Logs the slot click with the weapon group's name, the chosen weapon key and the vehicle
        // type tag.
        SendRGA("Mission_Menu", m_uiManagerRef.m_WeaponGrpSelected.ToString(), m_uiManagerRef.m_selectedKey, null, _haOrLa);
    }


    #endregion

    #region UI Setuptions section

    /// <summary>
    /// Hides all three reward icons, copies the mission's currency reward into a fresh holder and
    /// lets GetNonZeroCurrency choose one currency. Only that currency's icon is shown, next to its
    /// amount. For example, an INTEL result shows just the intel icon and its value.
    /// </summary>
    private void CheckForCurrencyReward()
    {
        m_currencyGrindIcon.enabled = false;
        m_currencyPremiumIcon.enabled = false;
        m_currencyIntellIcon.enabled = false;

        CurrencyHolder holder = new CurrencyHolder();
        CurrencyItem item = new CurrencyItem();

        holder.GrindCurrency = GlobalManager.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.GrindCurrency;
        holder.PremiumCurrecny = GlobalManager.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.PremiumCurrecny;
        holder.IntelCurrency = GlobalManager.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.IntelCurrency;

        item = holder.GetNonZeroCurrency();
        switch (item.type)
        {
            case eCurrencyType.GRIND:
                m_currencyGrindIcon.enabled = true;
                break;
            case eCurrencyType.INTEL:
                m_currencyIntellIcon.enabled = true;
                break;
            case eCurrencyType.PREMIUM:
                m_currencyPremiumIcon.enabled = true;
                break;
        }
        m_missionRewardCurr.text = item.value.ToUnit();

       
    }

    /// <summary>
    /// Fills mission and vehicle text. The combined rating is computed for the carousel vehicle.
    /// For a vehicle trial, the trial vehicle's name and description replace it in the trial panel.
    /// The slot UI is filled last.
    /// </summary>
    private void SetUIDataForMission()
    {
        m_missionRewardPlayerXp.text = GlobalManager.Get.m_CurrentSelectedMission.MissionReward.PlayerXPReward.ToUnit();
        m_equippedVehicleName.text = ColorManager.Get.SetColor(ColorManager.Get.Orange_Color, ScriptLocalization.Get(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].Name));
        m_equippedVehicleThreatRating.text = ColorManager.Get.SetColor(ColorManager.Get.Orange_Color, ScriptLocalization.Get("key_power")) + " " + m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].ThreatRating.ToUnit();
        // Shown next to the mission's required rating, and colored green or red by the threat
        // check in SetAllUIInfo.
        m_vehicleCurrentCombinedTR.text = GlobalManager.Get.GetThreatRatingForLoadout(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles], true).ToUnit();
        m_missionRequiredTR.text = GlobalManager.Get.m_CurrentSelectedMission.RequiredThreatRating.ToUnit();

        VehicleData tbbVehicle = m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles];
        if (!string.IsNullOrEmpty(GlobalManager.Get.m_CurrentSelectedMission.VehicleToTry))
        {
            tbbVehicle = GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(GlobalManager.Get.m_CurrentSelectedMission.VehicleToTry);
            m_weaponOrVehiclefeatureInfo.text = ScriptLocalization.Get(tbbVehicle.VehicleDesc);
        }

        m_TBBVehicleName.text = ScriptLocalization.Get(tbbVehicle.Name);
        m_TBBVehicleThreatRating.text = GlobalManager.Get.GetCurrentThreatRatingForLoadout().ToUnit();
        SetVehicleWeaponForMission();
    }

    /// <summary>
    /// Disables each arrow at its end of the list. For example, with a single vehicle at index 0,
    /// both arrows become non-interactable. An empty list also disables both, since 0 is at least
    /// Count - 1, which is -1.
    /// </summary>
    private void LeftRightArrowStateCheck()
    {
        //For Left arrow
        if (m_currentIndexOfAllVehicles <= 0)
        {
            m_btnLeftArrow.interactable = false;
        }
        else
        {
            m_btnLeftArrow.interactable = true;
        }

        //For Right arrow
        if (m_currentIndexOfAllVehicles >= m_AllVehiclesForReqVehicleType.Count - 1)
        {
            m_btnRightArrow.interactable = false;
        }
        else
        {
            m_btnRightArrow.interactable = true;
        }
    }
    #endregion
    #region  Mission TBB UI SETTINGS
    /// <summary>
    /// Loads the trial weapon model into the same preview field the vehicle uses, adds a rotate
    /// component at speed 20 and shows the weapon's total power twice, as "power X/X", with the
    /// second value orange.
    /// </summary>
    private void SetUIDataForTBBWeaponTrial()
    {
        WeaponData weaponData = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(GlobalManager.Get.m_CurrentSelectedMission.WeaponsToTry) as WeaponData;
        m_weaponOrVehiclefeatureInfo.text = ScriptLocalization.Get(weaponData.WeaponDesc);

        m_uiManagerRef.Instantiate3DGameObject(ref m_instantiated3DVehicle, Resources.Load("Prefabs/GameObjects/UI/" + weaponData.ModelName) as GameObject, null, m_3DWeaponTransformRef.position, m_3DWeaponTransformRef.rotation, m_3DWeaponTransformRef.localScale);
        m_instantiated3DVehicle.AddComponent<rotate>().m_fSpeed = 20.0f;
        m_tbbWeaponName.text = ScriptLocalization.Get(weaponData.Name);
        string weaponTr = weaponData.GetTotalThreatRatingForWeapon().ToUnit();
        m_tbbWeaponTR.text = ScriptLocalization.Get("key_power") + " " + weaponTr + "/" + ColorManager.Get.SetColor(ColorManager.Get.Orange_Color, weaponTr);
    }

    /// <summary>
    /// Consumable trials show fixed localized text and no 3D preview.
    /// </summary>
    private void SetUIDataForTBBConsumableTrial()
    {
        m_RenderTextureImage.SetActive(false);
        m_tbbConsumableHeader.text = ScriptLocalization.Get("key_ConsumableFieldHeader");
        m_weaponOrVehiclefeatureInfo.text = ScriptLocalization.Get("key_ConsumableFieldFeatureInfo");
    }

    #endregion

    #endregion
    #region private Methods

    /// <summary>
    /// Records a grind play for the selected tier: the HA counter for HIGHALTITUDE, and the LA
    /// counter for any other required type.
    /// </summary>
    private void HandleGrindMissionPlay()
    {
        MissionData data = GlobalManager.Get.m_CurrentSelectedMission;
        if (data != null)
        {
            if (data.RequiredVehicle == eVehicleType.HIGHALTITUDE)
            {
                m_uiManagerRef.SetGrindHACounter(GlobalManager.Get.m_currentSeledtedTier);
            }
            else
            {
                m_uiManagerRef.SetGrindLACounter(GlobalManager.Get.m_currentSeledtedTier);
            }
        }
    }

    /// <summary>
    /// The trial loadout uses the player's last used vehicle of the given type with its upgrade.
    /// Each slot keeps the player's equipped, upgraded weapon, except slots of the trial weapon's
    /// group, which get the trial weapon at maximum upgrades.
    /// </summary>
    private void TBBWeaponFeatureDataLoad(eVehicleType _vehicleType)
    {
        GlobalManager.Get.m_inGamePlayerVehicle = GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetVehicleWithUpgrade(GlobalManager.Get.m_playerProfile.GetlastUsedVehicle(_vehicleType).VehicleKey, GlobalManager.Get.m_playerProfile.GetlastUsedVehicle(_vehicleType).UpgradeKey);
        SendRGA("TBB_Menu", "Weapon_Trial", GlobalManager.Get.m_CurrentSelectedMission.WeaponsToTry, null, null);

        for (int i = 0; i < GlobalManager.Get.m_inGamePlayerVehicle.WeaponsSlots.Count; i++)
        {
            if (GlobalManager.Get.m_inGamePlayerVehicle.WeaponsSlots[i].MyWeaponType != GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(GlobalManager.Get.m_CurrentSelectedMission.WeaponsToTry).MyType)
            {
                _inGameWeapons.Add(GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(GlobalManager.Get.m_playerProfile.GetEquippedWeaponOfType(GlobalManager.Get.m_inGamePlayerVehicle.WeaponsSlots[i].MyWeaponType).WeaponKey, GlobalManager.Get.m_playerProfile.GetEquippedWeaponOfType(GlobalManager.Get.m_inGamePlayerVehicle.WeaponsSlots[i].MyWeaponType).WeaponUpgrades.AllUpgrades));
            }
            else
            {
                WeaponData data = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(GlobalManager.Get.m_CurrentSelectedMission.WeaponsToTry);
                List<eUprgradableProps> propertyTypes = data.GetAllPropertyTypesForWeapon();
                // Seven entries indexed by each eUprgradableProps integer value. Properties the
                // weapon lacks keep string.Empty. For example, a property whose enum value is 2
                // puts its maximum upgrade key at index 2.
                string[] upgrades = new string[7];
                for (int k = 0; k < 7; k++)
                {
                    upgrades[k] = string.Empty;
                }

                foreach (eUprgradableProps _propType in propertyTypes)
                {
                    upgrades[(int)_propType] = data.GetMaxWeaponUpgradeKey(_propType);
                }

                data = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(GlobalManager.Get.m_CurrentSelectedMission.WeaponsToTry, upgrades);
                _inGameWeapons.Add(data);
            }
        }
    }

    /// <summary>
    /// Reads the displayed perk price. If the player cannot afford it, the insufficient-currency
    /// popup opens with this same method as its callback, and the method returns. Otherwise it
    /// charges first and then adds every Consumable item in the pack for the mission's vehicle
    /// type; other item types in the pack are ignored. It ends with a refresh and a purchase event.
    /// </summary>
    public void BuyPerkByCurrency()
    {
        CurrencyItem cost = m_perkMissionUnlockContainer.GetCurrencyItem();
        if (!GlobalManager.Get.m_playerProfile.CanBuy(cost))
        {
            PopupController.Instance.ActivateInsufficientCurrencyPopup(cost, BuyPerkByCurrency, false);
            return;
        }
        string packKey = string.Empty;
        GlobalManager.Get.m_playerProfile.OnSuccessfulPurchase(cost);

        switch (GlobalManager.Get.m_CurrentSelectedMission.RequiredVehicle)
        {
            case eVehicleType.LOWALITITUDE:
                packKey = m_tbbPerkLAKey;
                break;
            case eVehicleType.HIGHALTITUDE:
                packKey = m_tbbPerkHAKey;
                break;
        }

        foreach (PackItem v in GlobalManager.Get.m_dataWarehouse.PacksDataManager.GetPackForKey(packKey).PackItems)
        {
            switch (v.ItemType)
            {
                case TypeInfoScript.eItemType.Consumable:
                    GlobalManager.Get.m_playerProfile.AddConsumables(GlobalManager.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(v.ItemKey).MyType, v.ItemCount);
                    break;
            }
        }
        SetAllUIInfo();
        SendRGAOnAssetBuy(cost, "Consumable", packKey);
    }

    /// <summary>
    /// Charges the displayed weapon price. It then adds the trial weapon to the inventory and
    /// equips it, but only when it is not already owned, and refreshes so that the purchased panel
    /// appears.
    /// </summary>
    public void BuyWeaponByCurrency()
    {
        CurrencyItem cost = m_weaponMissionUnlockContainer.GetCurrencyItem();
        if (!GlobalManager.Get.m_playerProfile.CanBuy(cost))
        {
            PopupController.Instance.ActivateInsufficientCurrencyPopup(cost, BuyWeaponByCurrency, false);
            return;
        }
        GlobalManager.Get.m_playerProfile.OnSuccessfulPurchase(cost);

        if (!GlobalManager.Get.m_playerProfile.IsWeaponBought(GlobalManager.Get.m_CurrentSelectedMission.WeaponsToTry))
        {
            GlobalManager.Get.m_playerProfile.AddWeaponToInventory(GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(GlobalManager.Get.m_CurrentSelectedMission.WeaponsToTry));
            GlobalManager.Get.m_playerProfile.SetEquippedWeapon(GlobalManager.Get.m_CurrentSelectedMission.WeaponsToTry);
            GlobalManager.Get.RefreshWeaponLoadout();
        }
        SetAllUIInfo();
        SendRGAOnAssetBuy(cost, "Weapon", GlobalManager.Get.m_CurrentSelectedMission.WeaponsToTry);
    }

    /// <summary>
    /// Charges the displayed skip price, removes the grind timer for the selected tier and vehicle
    /// type, and resets the matching counter. The unlock event is logged before the refresh redraws
    /// the screen.
    /// </summary>
    public void UnlockGrindByCurrency()
    {
        CurrencyItem cost = m_grindMissionUnlockContainer.GetCurrencyItem();

        if (!GlobalManager.Get.m_playerProfile.CanBuy(cost))
        {
            PopupController.Instance.ActivateInsufficientCurrencyPopup(cost, UnlockGrindByCurrency, false);
            return;
        }
        GlobalManager.Get.m_playerProfile.OnSuccessfulPurchase(cost);
        MissionData data = GlobalManager.Get.m_CurrentSelectedMission;
        if (data != null)
        {
            if (data.RequiredVehicle == eVehicleType.HIGHALTITUDE)
            {
                AsyncController.Instance.m_timeManager.RemoveTimerForKey(m_uiManagerRef.GetGrindTimerKey(GlobalManager.Get.m_currentSeledtedTier, eVehicleType.HIGHALTITUDE));
                m_uiManagerRef.ResetHACounter();
            }
            else
            {
                AsyncController.Instance.m_timeManager.RemoveTimerForKey(m_uiManagerRef.GetGrindTimerKey(GlobalManager.Get.m_currentSeledtedTier, eVehicleType.LOWALITITUDE));
                m_uiManagerRef.ResetLACounter();
            }
            SendRGAForGrindTimerUnlock();
        }
        SetAllUIInfo();
    }

    /// <summary>
    /// Shown for an unowned vehicle. The launch button stays hidden because the refresh already
    /// disabled it.
    /// </summary>
    void VehicleNotBoughtUI()
    {
        EnableGO(m_tbbPanel);
        EnableGO(m_tbbVehicleFeaturePanel);
        EnableGO(m_availableInStoreInfo);
    }

    private void ChangeImageColor(Image _image, Color _color)
    {
        _image.color = _color;
    }

    private void ChangeTextColor(Text _text, Color _color)
    {
        _text.color = _color;
    }

    /// <summary>
    /// Starting always plays the tween. Stopping rewinds it and then pauses it, so it rests at its
    /// first frame. The stop only happens when the component is active and enabled.
    /// </summary>
    void StartStopTweenAnimation(DOTweenAnimation _tweenComponent, bool _startStopAnimation)
    {
        if (_startStopAnimation)
        {
            _tweenComponent.DOPlay();
        }
        else
        {
            if (_tweenComponent.isActiveAndEnabled)
            {
                _tweenComponent.DORewind();
                _tweenComponent.DOPause();
            }
        }
    }
    /// <summary>
    /// Adds the vehicle's rating and each equipped weapon's total rating. For example, a vehicle at
    /// 100 with weapons at 50 and 60 gives 210. Any equipped weapon from a tier below the selected
    /// one chooses the buy-new text first. Otherwise, a required rating below the sum (200 &lt;
    /// 210) chooses the upgrade text. The text is cleared in all other cases.
    /// </summary>
    void CheckMaxthreatRating()
    {
        int calculatedThreatRating = 0;
        calculatedThreatRating += GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].Key).ThreatRating;
        bool deservesNewWeaponText = false;
        for (int i = 0; i < m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots.Count; i++)
        {
            if (GlobalManager.Get.m_playerProfile.GetEquippedWeaponOfType(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[i].MyWeaponType) != null)
            {
                string _weaponKey = GlobalManager.Get.m_playerProfile.GetEquippedWeaponOfType(m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[i].MyWeaponType).WeaponKey;
                WeaponData _weaponData = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_weaponKey);
                if (_weaponData != null)
                {
                    calculatedThreatRating += _weaponData.GetTotalThreatRatingForWeapon();

                    if (!deservesNewWeaponText && _weaponData.TierIndex < GlobalManager.Get.m_currentSeledtedTier)
                    {
                        deservesNewWeaponText = true;
                    }
                }
            }
        }

        if (deservesNewWeaponText)
        {
            m_TextUpgradeWeaponsPart2.text = ScriptLocalization.Get("key_purchase_new_weapons");
        }
        else if (GlobalManager.Get.m_CurrentSelectedMission.RequiredThreatRating < calculatedThreatRating)
        {
            m_TextUpgradeWeaponsPart2.text = ScriptLocalization.Get("KEY_upgradeWeaponsInfoForCampaignDetails_line2");
        }
        else
        {
            m_TextUpgradeWeaponsPart2.text = string.Empty;
        }
    }

    /// <summary>
    /// For each slot whose group still has a valid recommendation, an equipped weapon below the
    /// selected tier dims the icon to alpha 0.3 and shows the "get new" marker. Otherwise the icon
    /// is full white and the marker is hidden. The CTA image's alpha is set to 0 in every case.
    /// </summary>
    private void WeaponPurchaseRecommendation()
    {

        for (int i = 0; i < m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots.Count; i++)
        {
            TypeInfoScript.WeaponGroup loadoutWeaponGrp;
                loadoutWeaponGrp = m_AllVehiclesForReqVehicleType[m_currentIndexOfAllVehicles].WeaponsSlots[i].MyWeaponType;

                if (m_uiManagerRef.IsRecommendationValid(loadoutWeaponGrp))
                {
                    string _presentKey = GlobalManager.Get.m_playerProfile.GetEquippedWeaponOfType(loadoutWeaponGrp).WeaponKey;
                    WeaponData weaponPresent = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_presentKey);

                    if (weaponPresent.TierIndex < GlobalManager.Get.m_currentSeledtedTier)
                    {
                        m_WeaponSlotsUIOfVehicle[i].m_VehicleWeaponSlot1Image.color = SetAlphaColor(ColorManager.Get.White_Color, 0.3f);
                            ((UnityEngine.UI.Graphic)m_WeaponSlotsUIOfVehicle[i].m_buttonCTA.GetComponent<UnityEngine.UI.Image>()).color = SetAlphaColor(ColorManager.Get.Red_Color, 0f);
                            m_WeaponSlotsUIOfVehicle[i].m_getNewObj.SetActive(true);
                    }
                    else
                    {
                        m_WeaponSlotsUIOfVehicle[i].m_VehicleWeaponSlot1Image.color = ColorManager.Get.White_Color;
                        ((UnityEngine.UI.Graphic)m_WeaponSlotsUIOfVehicle[i].m_buttonCTA.GetComponent<UnityEngine.UI.Image>()).color = SetAlphaColor(ColorManager.Get.White_Color, 0f);
                        m_WeaponSlotsUIOfVehicle[i].m_getNewObj.SetActive(false);
                    }
                }
                else
                {
                    m_WeaponSlotsUIOfVehicle[i].m_VehicleWeaponSlot1Image.color = ColorManager.Get.White_Color;
                ((UnityEngine.UI.Graphic)m_WeaponSlotsUIOfVehicle[i].m_buttonCTA.GetComponent<UnityEngine.UI.Image>()).color = SetAlphaColor(ColorManager.Get.White_Color, 0f);
                    m_WeaponSlotsUIOfVehicle[i].m_getNewObj.SetActive(false);
                }
        }
    }

    /// <summary>
    /// Color is a struct, so the argument is a copy. Only the returned value carries the new alpha.
    /// </summary>
    private Color SetAlphaColor(Color tmpcol, float alphatoset)
    {
        tmpcol.a = alphatoset;
        return tmpcol;
    }

    /// <summary>
    /// Looks at owned consumables with a count above zero and compares the integer value of each
    /// one's type with 50. HIGHALTITUDE matches values above 50, and LOWALITITUDE matches 50 or
    /// below. Any other vehicle type returns false.
    /// </summary>
    bool IsAnyConsumableOfTypePurchased(eVehicleType _typeOfVehicle)
    {
        for (int i = 0; i < GlobalManager.Get.m_playerProfile.OwnedConsumables.Count; i++)
        {
            if (GlobalManager.Get.m_playerProfile.OwnedConsumables[i].Count > 0)
            {
                switch (_typeOfVehicle)
                {
                    case eVehicleType.HIGHALTITUDE:
                        if ((int)GlobalManager.Get.m_playerProfile.OwnedConsumables[i].ConusmableType > 50)
                            return true;
                        break;
                    case eVehicleType.LOWALITITUDE:
                        if ((int)GlobalManager.Get.m_playerProfile.OwnedConsumables[i].ConusmableType <= 50)
                            return true;
                        break;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Builds one analytics event from the four caller parameters plus the player's last mission,
    /// result, boss and winning mission in slots 5 to 8. Slot 4 is left unset.
    /// </summary>
    void SendRGA(string _RGAEventName, string param0, string param1, string param2, string param3)
    {
        RGAEvent rgaEventObj = new RGAEvent
        {
            EventName = _RGAEventName,
            Param_0 = param0,
            Param_1 = param1,
            Param_2 = param2,
            Param_3 = param3,
            Param_5 = GlobalManager.Get.m_playerProfile.LastPlayedMission,
            Param_6 = GlobalManager.Get.m_playerProfile.LastMissionResult,
            Param_7 = GlobalManager.Get.m_playerProfile.LastPlayedBoss,
            Param_8 = GlobalManager.Get.m_playerProfile.LastPlayedWinMission
        };
        rgaEventObj.SendEvent();
    }

    /// <summary>
    /// Logs the skip with the price read back from the container. The currency id is "1" for GRIND,
    /// "2" for INTEL and "3" for PREMIUM. The balance is read after OnSuccessfulPurchase has run.
    /// </summary>
    void SendRGAForGrindTimerUnlock()
    {
        string _currencyID = string.Empty;
        string _accountBalance = string.Empty;

        CurrencyItem unlockCost = m_grindMissionUnlockContainer.GetCurrencyItem();
        switch (unlockCost.type)
        {
            case eCurrencyType.GRIND:
                _currencyID = "1";
                _accountBalance = GlobalManager.Get.m_playerProfile.Wallet.GrindCurrency.ToString();
                break;
            case eCurrencyType.INTEL:
                _currencyID = "2";
                _accountBalance = GlobalManager.Get.m_playerProfile.Wallet.IntelCurrency.ToString();
                break;
            case eCurrencyType.PREMIUM:
                _currencyID = "3";
                _accountBalance = GlobalManager.Get.m_playerProfile.Wallet.PremiumCurrecny.ToString();
                break;
        }

        RGAEvent rgaEventObj = new RGAEvent
        {
            EventName = "Grind_Unlock",
            Param_0 = "Skip_Timer",
            Param_5 = GlobalManager.Get.m_playerProfile.LastPlayedMission,
            Param_6 = GlobalManager.Get.m_playerProfile.LastMissionResult,
            Param_7 = GlobalManager.Get.m_playerProfile.LastPlayedBoss,
            Param_8 = GlobalManager.Get.m_playerProfile.LastPlayedWinMission,
            Param_10 = "Sink",
            currencyID = _currencyID,
            currencyAmount = unlockCost.value.ToString(),
            accountBalance = _accountBalance
        };
        rgaEventObj.SendEvent();
    }

    /// <summary>
    /// Same currency id mapping as the grind unlock event. The amount and balance are built by
    /// string concatenation, and the balance is taken after the charge.
    /// </summary>
    void SendRGAOnAssetBuy(CurrencyItem item, string param0, string m_weaponOrConsumableKey)
    {
        RGAEvent RgaEventObj = new RGAEvent
        {
            EventName = "Asset_Buy",
            Param_0 = param0,
            Param_1 = m_weaponOrConsumableKey,
            Param_5 = GlobalManager.Get.m_playerProfile.LastPlayedMission,
            Param_6 = GlobalManager.Get.m_playerProfile.LastMissionResult,
            Param_7 = GlobalManager.Get.m_playerProfile.LastPlayedBoss,
            Param_8 = GlobalManager.Get.m_playerProfile.LastPlayedWinMission,
            Param_9 = " TBB_Loadout",
            Param_10 = "Sink"
        };
        switch (item.type)
        {
            case eCurrencyType.GRIND:
                RgaEventObj.currencyID = "1";
                RgaEventObj.currencyAmount = string.Empty + item.value;
                RgaEventObj.accountBalance = string.Empty + GlobalManager.Get.m_playerProfile.Wallet.GrindCurrency;
                break;
            case eCurrencyType.INTEL:
                RgaEventObj.currencyID = "2";
                RgaEventObj.currencyAmount = string.Empty + item.value;
                RgaEventObj.accountBalance = string.Empty + GlobalManager.Get.m_playerProfile.Wallet.IntelCurrency;
                break;
            case eCurrencyType.PREMIUM:
                RgaEventObj.currencyID = "3";
                RgaEventObj.currencyAmount = string.Empty + item.value;
                RgaEventObj.accountBalance = string.Empty + GlobalManager.Get.m_playerProfile.Wallet.PremiumCurrecny;
                break;
        }
        RgaEventObj.SendEvent();
    }

    /// <summary>
    /// subev is "Upgrade" or "Buy", and param1 is "Impression" when the popup opens or "Conversion"
    /// when a pulsing slot is clicked.
    /// </summary>
    void SendRGAForSuggestionPopup(string subev, string param1 = "Impression")
    {
        RGAEvent RgaEventObj = new RGAEvent
        {
            EventName = "Recommendation_Popup",
            Param_0 = subev,
            Param_1 = param1,
            Param_5 = GlobalManager.Get.m_playerProfile.LastPlayedMission,
            Param_6 = GlobalManager.Get.m_playerProfile.LastMissionResult,
            Param_7 = GlobalManager.Get.m_playerProfile.LastPlayedBoss,
            Param_8 = GlobalManager.Get.m_playerProfile.LastPlayedWinMission
        };
        RgaEventObj.SendEvent();
    }

    #endregion


}
