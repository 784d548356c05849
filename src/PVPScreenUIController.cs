/*
 * Runs the PvP lobby screen: it shows the player's last-used high- and low-altitude vehicles as 3D
 * models, lets the player swap which one is selected, and fills in the weapon slots, energy pips,
 * refill timer, match cost and combined power. m_currentlySwitchedVehicleData is the shared state
 * that drives everything. Awake sets it, TogglePlayerHALAVehicle flips it, and the mesh loaders,
 * SetAllUIInfo, SetVehicleWeaponForMission and GotoMiniLoadOut all read it. Awake must therefore
 * run before OnEnable. OnEnable subscribes to energy updates and spawns the models, and OnDisable
 * undoes both. FindAMatch charges intel, advances the tutorial when needed, and navigates to the
 * match-finding screen.
 */
using DG.Tweening;
using I2.Loc;
using Utils;
using System.Collections;
using System.Collections.Generic;
using System.Extension;
using UnityEngine;
using UnityEngine.UI;
using RG_Async;

public class PVPScreenUIController : BaseUIController
{
    /// <summary>
    /// SetVehicleWeaponForMission puts the premium sprite on slots with no equipped weapon and the
    /// normal sprite on slots that have one.
    /// </summary>
    public Sprite m_premiumWeaponImageBtn;
    public Sprite m_normalWeaponImageBtn;

    /// <summary>
    /// OnEnable always hides this panel first, then shows it again only at tutorial step
    /// S6_REWARD_6, while the single-player button is also made non-interactable.
    /// </summary>
    public GameObject m_DisablePanel;
    /// <summary>
    /// These three panels are driven by their DOTween animation IDs "In" and "Out" through
    /// DORestartById.
    /// </summary>
    public DOTweenAnimation m_multiplayerPanel;
    public DOTweenAnimation m_baseUpgradePanel;
    public DOTweenAnimation m_leagueEventPanel;
    public GameObject m_loadingForVehicles;
    public GameObject m_pvpFTUEInfoContainer;
    public GameObject m_pvpArrows;
    public GameObject m_switchVehicleButton;
    /// <summary>
    /// Records whether model 1 is at the first anchor, so the next switch knows which waypoint path
    /// each model takes; it flips on every switch.
    /// </summary>
    bool m_isVehicle1AtPoint1 = false;
    /// <summary>
    /// Used as the DOPath duration in seconds and also as the delay before the switch button
    /// reappears, so the button returns when the tween ends.
    /// </summary>
    public float m_speedOfVehicleSwitching;
    /// <summary>
    /// Waypoint objects whose world positions are read at each switch; model 1 and model 2 swap
    /// between these two paths.
    /// </summary>
    public GameObject[] m_circularMotion1;
    public GameObject[] m_circularMotion2;
    /// <summary>
    /// Index into the weapon list for a slot's group, used by GotoMiniLoadOut when that slot has
    /// nothing equipped; it must be less than that list's length.
    /// </summary>
    public int m_showcaseUnpurchasedWeaponIndex;
    public Text m_energyTimer;
    /// <summary>
    /// Refreshed from the UI manager in every OnEnable; it is both displayed and charged by
    /// FindAMatch.
    /// </summary>
    public int m_amountToFindMatch;
    /// <summary>
    /// The vehicle whose name, power, class icon and weapon slots the screen currently shows.
    /// </summary>
    VehicleData m_currentlySwitchedVehicleData;
    public AltitudeIndicators m_altitudeIndicatorPvp;
    public Text m_txtCombinedTRValue;
    public Text m_txtFindMatchValue;
    public GameObject m_btnSinglePlayer;

    /// <summary>
    /// Only the world position, local rotation and local scale of these anchors are used, to place
    /// the spawned models.
    /// </summary>
    public GameObject m_3DPlayerVehicleRef_1;
    public GameObject m_3DPlayerVehicleRef_2;

    /// <summary>
    /// Models spawned by LoadMesh1 and LoadMesh2; OnDisable destroys them, so each enable creates
    /// fresh ones.
    /// </summary>
    GameObject m_3DPlayerVehicle_1;
    GameObject m_3DPlayerVehicle_2;

    public Text m_playerEquipedVehicleName;
    public Text m_playerEquipedVehicleTR;

    public Image m_vehicleClassIcon;

    /// <summary>
    /// Entry i is paired with WeaponsSlots[i] of the current vehicle, so the vehicle needs at least
    /// as many weapon slots as this list has entries.
    /// </summary>
    [SerializeField]
    public List<MapScreen.VehicleWeaponSlotsUIDetails> m_WeaponSlotsUIOfVehicle;

    public Button battleLogButton;

    public Sprite filledTexture, unfilledTexture;
    /// <summary>
    /// FilledEnergy writes indices 0 to 2, so this array needs at least three images.
    /// </summary>
    public Image[] energyFill = new Image[3];
    public Text energyRefilltimertxt;

    public override void OnEnable()
    {
        // Restores interactivity, because the tutorial branch below may have turned the button off
        // on an earlier visit.
        m_btnSinglePlayer.GetComponent<Button>().interactable = true;
        m_switchVehicleButton.SetActive(true);
        SingletonManager<GlobalManager>.Get.EntryScreenforIapRGA = "PVP_Miniloadout";

        if (m_DisablePanel.activeInHierarchy)
        {
            m_DisablePanel.SetActive(false);
        }

        // When there is no TutorialManager, the FTUE info is hidden and single player is offered.
        if(SingletonManager<TutorialManager>.Get != null)
        {
            if (!SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsPvpFtueVisited)
            {
                EnableGO(m_pvpFTUEInfoContainer);
                DisableGO(m_btnSinglePlayer);
            }
            else
            {
                EnableGO(m_btnSinglePlayer);
                DisableGO(m_pvpFTUEInfoContainer);
            }

            // Only in tutorial state S6_REWARD_6, and only while the base button has not been
            // clicked, does this advance the tutorial and block the single-player button behind
            // the disable panel.
            if (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S6_REWARD_6 && !SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.BaseButtonClicked)
            {
                SingletonManager<TutorialManager>.Get.SetNextState();
                Debug.LogError(" S6_TAP_ON_BASE Current base on PVP UI CONTROLLER ");
                m_btnSinglePlayer.GetComponent<Button>().interactable = false;
                m_DisablePanel.SetActive(true);
            }
        }
        else
        {
            EnableGO(m_btnSinglePlayer);
            DisableGO(m_pvpFTUEInfoContainer);
        }

        // Fetched on each enable so that the cost shown and the amount charged by FindAMatch stay
        // the same.
        m_amountToFindMatch = m_uiManagerRef.GetFindMatchPayableIntelAmount();

        // Passes null when there is no multiplayer instance; BattleLogEvents then returns early
        // and leaves the battle log button as it was.
        BattleLogEvents(RG_AsyncMultiplayer.Instance != null ? RG_AsyncMultiplayer.Instance.CurrentPlayer.sessions.sessionList : null);
        UpdateInfo();
        // Paired with the removal in OnDisable, so energy changes refresh the pips only while the
        // screen is enabled and repeated enables do not stack handlers.
        SingletonManager<GlobalManager>.Get.EnergySystem.OnPlayerEnergyAdded += UpdateInfo;
        // A coroutine runs synchronously up to its first yield, so LoadMesh1 turns the loading
        // indicator on before LoadMesh2 starts; the indicator is hidden only when LoadMesh2
        // finishes.
        StartCoroutine(LoadMesh1());// load preferred vehicle
        StartCoroutine(LoadMesh2());// load its counterpart
        // The new models spawn at their own anchors, so the switch state resets to match.
        m_isVehicle1AtPoint1 = true;

        base.OnEnable();
    }

    /// <summary>
    /// OnLeagePanelSideOut reads this to decide whether the multiplayer panel should also slide
    /// out.
    /// </summary>
    public bool exitOnLeageOut { get; set; }

    /// <summary>
    /// True when the current league data passes the isNotNull check.
    /// </summary>
    bool leagueAvaliable
    {
        get
        {
            return AsyncController.Instance.Currentleaguedata.isNotNull();
        }
    }

    /// <summary>
    /// Only for players who can see leagues: shows and slides in the league panel when league data
    /// exists, otherwise the base upgrade panel.
    /// </summary>
    public void OnSlideIn()
    {
        if (AsyncController.Instance.IsPlayerCanSeeLeague)
        {
            var baseui = leagueAvaliable ? m_leagueEventPanel : m_baseUpgradePanel;
            baseui.gameObject.SetActive(true);
            baseui.DORestartById("In");
        }
    }
    /// <summary>
    /// The "Out" tween plays on the league panel when league data exists, otherwise on the
    /// multiplayer panel rather than the base upgrade panel.
    /// </summary>
    public void OnBattleUpgradeSlideOut()
    {
        if (AsyncController.Instance.IsPlayerCanSeeLeague)
            (leagueAvaliable ? m_leagueEventPanel : m_multiplayerPanel).DORestartById("Out");
    }

    public void OnLeagePanelSideOut()
    {
        if (exitOnLeageOut)
            m_multiplayerPanel.DORestartById("Out");
    }

    /// <summary>
    /// Shows the league panel only when the player can see leagues and league data exists.
    /// </summary>
    void EnableLeaguePanel()
    {
        if (AsyncController.Instance.IsPlayerCanSeeLeague && leagueAvaliable)
        {
            m_leagueEventPanel.transform.gameObject.SetActive(true);
            m_leagueEventPanel.DORestartById("In");
        }
    }

    /// <summary>
    /// Loads the selected vehicle's UI prefab asynchronously from Resources by model name, then
    /// spawns it through the UI manager at anchor 1 with its shadow hidden.
    /// </summary>
    IEnumerator LoadMesh1()
    {
        EnableGO(m_loadingForVehicles);

        string path = "Prefabs/GameObjects/UI/Vehicles/" + m_currentlySwitchedVehicleData.ModelName;
        ResourceRequest req = UtilityClass.LoadAsync(path, typeof(GameObject));
        yield return req;

        // The ref parameter lets the UI manager store the spawned instance straight into
        // m_3DPlayerVehicle_1.
        m_uiManagerRef.Instantiate3DGameObject(ref m_3DPlayerVehicle_1, (GameObject)req.asset, null, m_3DPlayerVehicleRef_1.transform.position, m_3DPlayerVehicleRef_1.transform.localRotation, m_3DPlayerVehicleRef_1.transform.localScale);
        m_3DPlayerVehicle_1.GetComponent<UI3DVehicle>().HideShadow(true);
    }
    /// <summary>
    /// Loads the opposite-altitude vehicle: a selected high-altitude vehicle pairs with the
    /// last-used low-altitude one, and the reverse also holds. The result is placed at anchor 2.
    /// </summary>
    IEnumerator LoadMesh2()
    {
        string path = string.Empty;

        if (m_currentlySwitchedVehicleData.MyType == eVehicleType.HIGHALTITUDE)
        {
            path = "Prefabs/GameObjects/UI/Vehicles/" + GetLastUsedLAVehicle().ModelName;
        }
        else if (m_currentlySwitchedVehicleData.MyType == eVehicleType.LOWALITITUDE)
        {
            path = "Prefabs/GameObjects/UI/Vehicles/" + GetLastUsedHAVehicle().ModelName;
        }
        ResourceRequest req = UtilityClass.LoadAsync(path, typeof(GameObject));
        yield return req;

        m_uiManagerRef.Instantiate3DGameObject(ref m_3DPlayerVehicle_2, (GameObject)req.asset, null, m_3DPlayerVehicleRef_2.transform.position, m_3DPlayerVehicleRef_2.transform.localRotation, m_3DPlayerVehicleRef_2.transform.localScale);
        m_3DPlayerVehicle_2.GetComponent<UI3DVehicle>().HideShadow(true);
        // Done here, after the second model, so the arrows appear once this load has finished.
        DisableGO(m_loadingForVehicles);
        EnableGO(m_pvpArrows);
    }
    /// <summary>
    /// Sets the selected vehicle before the first OnEnable, whose coroutines and UI refresh
    /// dereference it.
    /// </summary>
    public override void Awake()
    {
        m_currentlySwitchedVehicleData = GetLastUsedTypeVehicle();
        base.Awake();
    }
    /// <summary>
    /// Returns the last-used vehicle of whatever altitude type the profile last used, and null for
    /// any other type.
    /// </summary>
    VehicleData GetLastUsedTypeVehicle()
    {
        if (SingletonManager<GlobalManager>.Get.m_playerProfile.LastUsedVehicleType == eVehicleType.HIGHALTITUDE)
        {
            return GetLastUsedHAVehicle();
        }
        else if (SingletonManager<GlobalManager>.Get.m_playerProfile.LastUsedVehicleType == eVehicleType.LOWALITITUDE)
        {
            return GetLastUsedLAVehicle();
        }
        return null;
    }
    /// <summary>
    /// Turns the profile's last-used high-altitude vehicle key into vehicle data through the
    /// warehouse; GetLastUsedLAVehicle does the same for low altitude.
    /// </summary>
    VehicleData GetLastUsedHAVehicle()
    {
        return SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.GetlastUsedVehicle(eVehicleType.HIGHALTITUDE).VehicleKey);
    }
    VehicleData GetLastUsedLAVehicle()
    {
        return SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.GetlastUsedVehicle(eVehicleType.LOWALITITUDE).VehicleKey);
    }

    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Hands the single-player transition to the map screen controller.
    /// </summary>
    public void GoToSPSelect()
    {
        m_uiManagerRef.m_mapScreenUIControllerRef.SinglePlayerClickFromPvp();
    }
    public void GoToMPSelect()
    {

    }

    /// <summary>
    /// Refreshes every text and icon for the selected vehicle; TogglePlayerHALAVehicle calls it
    /// after each switch.
    /// </summary>
    public override void SetAllUIInfo()
    {
        base.SetAllUIInfo();

        m_energyTimer.text = "" + m_uiManagerRef.GetFormatedTime(SingletonManager<GlobalManager>.Get.EnergySystem.GetRemainingTimeInSeconds());

        m_txtFindMatchValue.text = Extensions.ToUnit(m_amountToFindMatch);
        m_altitudeIndicatorPvp.Show(m_currentlySwitchedVehicleData.MyType);
        m_vehicleClassIcon.sprite = m_uiManagerRef.GetVehicleClassIcon(m_currentlySwitchedVehicleData.MyType).sprite;

        // Combined power always sums the equipped high- and low-altitude vehicles, whichever one
        // is selected. For example, ratings of 1200 and 800 give 2000 before ToUnit formats it.
        m_txtCombinedTRValue.text = Extensions.ToUnit(SingletonManager<GlobalManager>.Get.GetThreatRatingForLoadout(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedHAVehicle.VehicleKey), false)
                    + SingletonManager<GlobalManager>.Get.GetThreatRatingForLoadout(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedLAVehicle.VehicleKey), false));

        // The vehicle Name is treated as a localization key.
        m_playerEquipedVehicleName.text = ScriptLocalization.Get(m_currentlySwitchedVehicleData.Name);

        // Shows the localized "key_power" label in orange, then two spaces, then the selected
        // vehicle's threat rating.
        m_playerEquipedVehicleTR.text = SingletonManager<ColorManager>.Get.SetColor(SingletonManager<ColorManager>.Get.Orange_Color, ScriptLocalization.Get("key_power")) + "  " + Extensions.ToUnit(m_currentlySwitchedVehicleData.ThreatRating);

        SetVehicleWeaponForMission();
    }

    /// <summary>
    /// Copies the current waypoint positions and sends both models along opposite paths, so they
    /// trade places.
    /// </summary>
    void SwitchVehicleCircularAnimation()
    {
        Vector3[] _tempArray1 = new Vector3[m_circularMotion1.Length], _tempArray2 = new Vector3[m_circularMotion2.Length];

        for (int i = 0; i < m_circularMotion1.Length; i++)
        {
            _tempArray1[i] = m_circularMotion1[i].transform.position;
        }

        for (int i = 0; i < m_circularMotion2.Length; i++)
        {
            _tempArray2[i] = m_circularMotion2[i].transform.position;
        }
        // Hides the switch button for the length of the tween, so a second switch cannot start
        // mid-path.
        m_switchVehicleButton.SetActive(false);
        // On the first switch model 1 follows motion path 1 and model 2 follows path 2; the next
        // switch reverses this, so the models alternate between the two positions.
        if (m_isVehicle1AtPoint1)
        {
            m_isVehicle1AtPoint1 = false;
            m_3DPlayerVehicle_1.transform.DOPath(_tempArray1, m_speedOfVehicleSwitching, PathType.Linear, PathMode.Full3D);
            m_3DPlayerVehicle_2.transform.DOPath(_tempArray2, m_speedOfVehicleSwitching, PathType.Linear, PathMode.Full3D);
        }
        else
        {
            m_isVehicle1AtPoint1 = true;
            m_3DPlayerVehicle_1.transform.DOPath(_tempArray2, m_speedOfVehicleSwitching, PathType.Linear, PathMode.Full3D);
            m_3DPlayerVehicle_2.transform.DOPath(_tempArray1, m_speedOfVehicleSwitching, PathType.Linear, PathMode.Full3D);
        }
        // Brings the switch button back after the same duration the tweens use.
        StartCoroutine(ToggleInteractivity(m_switchVehicleButton, true, m_speedOfVehicleSwitching));
    }

    /// <summary>
    /// Waits the given number of seconds, then sets the object's active state.
    /// </summary>
    IEnumerator ToggleInteractivity(GameObject _ref, bool _interactivity, float _timeToWait)
    {
        yield return new WaitForSeconds(_timeToWait);
        _ref.SetActive(_interactivity);
    }

    void GetAllVehiclesOfEquippedClass()
    {

    }

    /// <summary>
    /// Pays the intel match cost, or shows the insufficient-currency popup, before moving to the
    /// find-match screen.
    /// </summary>
    public void FindAMatch()
    {
        // The refund amount is recorded before the affordability check, so it is set even when the
        // purchase fails.
        m_uiManagerRef.SetPvpRefundAmount(m_amountToFindMatch);

        AudioController.Instance.PlayUISound("button_click");
        SendRGA("PVP_Menu", "Find_A_Match");

        CurrencyItem _item = new CurrencyItem();
        _item.type = eCurrencyType.INTEL;
        _item.value = m_amountToFindMatch;

        string _currencyType = string.Empty, _amount = string.Empty;

        // Maps the currency type to an analytics code and the wallet balance as a string. The type
        // is always INTEL here, so only the "2" branch runs.
        switch (_item.type)
        {
            case eCurrencyType.GRIND:
                _currencyType = "1";
                _amount = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency.ToString();

                break;

            case eCurrencyType.INTEL:
                _currencyType = "2";
                _amount = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency.ToString();

                break;

            case eCurrencyType.PREMIUM:
                _currencyType = "3";
                _amount = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny.ToString();
                break;
        }

        // In state S6_LOADOUT_MSG this sends the tutorial analytics event and advances the
        // tutorial. It happens before the affordability check, so it runs whether or not the
        // player can pay.
        if(SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S6_LOADOUT_MSG)
        {
            SingletonManager<TutorialManager>.Get.SendRGA("FTUE_PVP", "Find_Match", "Sink", _currencyType, "" + m_amountToFindMatch.ToString(), _amount);
            SingletonManager<TutorialManager>.Get.SetNextState();
        }
         

        if (!SingletonManager<GlobalManager>.Get.m_playerProfile.CanBuy(_item))
        {
            // Passes FindAMatch itself as the popup's callback.
            PopupController.Instance.ActivateInsufficientCurrencyPopup(_item, FindAMatch, false);
        }
        else
        {
            // Scores are updated with zero values and a Win result before the purchase is applied.
            AsyncController.Instance.UpdatePlayerProfileScores(0, 0, RG_AsyncMultiplayer.RG_Result_Type.Win);

            // If user comes directly to pvp - Auto equip HA
            SingletonManager<GlobalManager>.Get.SetEquippedHAORLAVehicle(SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedHAVehicle.VehicleKey, eVehicleType.HIGHALTITUDE);

            // Charges the intel and increments the attempt counter before switching screens.
            SingletonManager<GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase(_item);
            m_uiManagerRef.SetPlayersNoOfAttemptValue(m_uiManagerRef.GetPlayersNoOfAttemptValue() + 1);
            ((MapScreen)ParentManager).GoTo("UGUIFindMatchScreen(New)");
        }
    }

    public void EnergyPopup()
    {
        SendRGA("PVP_Menu", "Energy");
        AudioController.Instance.PlayUISound("button_click");
        // The popup returned by key is cast to RefillEnergyPopup and filled by SetInfo after
        // activation.
        RefillEnergyPopup _popup = (RefillEnergyPopup)PopupController.Instance.ActivatePopup("ReFillEnergyPopup", null, SlideFrom.RIGHTSIDE);
        _popup.SetInfo();
    }

    /// <summary>
    /// Destroys both spawned models and removes the energy handler added in OnEnable.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        DisableGO(m_pvpArrows);
        Destroy(m_3DPlayerVehicle_1);
        Destroy(m_3DPlayerVehicle_2);
        SingletonManager<GlobalManager>.Get.EnergySystem.OnPlayerEnergyAdded -= UpdateInfo;
    }

    /// <summary>
    /// Flips the selection to the last-used vehicle of the other altitude. The UI is refreshed
    /// first, then the models are animated, and finally the analytics event is sent.
    /// </summary>
    public void TogglePlayerHALAVehicle()
    {
        AudioController.Instance.PlayUISound("button_click");
        if (m_currentlySwitchedVehicleData.MyType == eVehicleType.HIGHALTITUDE)
        {
            m_currentlySwitchedVehicleData = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.GetlastUsedVehicle(eVehicleType.LOWALITITUDE).VehicleKey);
        }
        else if (m_currentlySwitchedVehicleData.MyType == eVehicleType.LOWALITITUDE)
        {
            m_currentlySwitchedVehicleData = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.GetlastUsedVehicle(eVehicleType.HIGHALTITUDE).VehicleKey);
        }

        SetAllUIInfo();
        SwitchVehicleCircularAnimation();
        SendRGA("PVP_Menu", "Switch_Altitude");
    }

    /// <summary>
    /// Fills each weapon slot for the selected vehicle. Equipped slots show the weapon's icon,
    /// upgraded power and stars with a white tint. Empty slots show a gold, premium-styled "Equip"
    /// prompt with a running call-to-action tween.
    /// </summary>
    void SetVehicleWeaponForMission()
    {
        for (int i = 0; i < m_WeaponSlotsUIOfVehicle.Count; i++)
        {
            if (SingletonManager<GlobalManager>.Get.m_playerProfile.GetEquippedWeaponOfType(m_currentlySwitchedVehicleData.WeaponsSlots[i].MyWeaponType) != null)
            {
                if (m_WeaponSlotsUIOfVehicle[i] != null)
                {
                    ChangeImageColor(m_WeaponSlotsUIOfVehicle[i].m_WeaponMiniLoadOutButton.image, SingletonManager<ColorManager>.Get.White_Color);

                    // Resolves the equipped weapon's loadout, whose key and upgrades supply the
                    // icon and the upgraded rating.
                    WeaponLoadout playerEquippedWeaponData = SingletonManager<GlobalManager>.Get.m_playerProfile.GetWeaponLoadoutForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.GetEquippedWeaponOfType(m_currentlySwitchedVehicleData.WeaponsSlots[i].MyWeaponType).WeaponKey);
                    m_WeaponSlotsUIOfVehicle[i].m_buttonImage.sprite = m_normalWeaponImageBtn;

                    m_WeaponSlotsUIOfVehicle[i].m_WeaponSlot1eName.enabled = true;
                    m_WeaponSlotsUIOfVehicle[i].m_lblBuyForWeaponPremium.text = ScriptLocalization.Get("key_upgrade");
                    Debug.LogError("premium btn cta stopped");
                    // Stops the call-to-action tween, which an earlier refresh may have started
                    // while this slot was empty.
                    StartCoroutine(StartStopTweenAnimation(m_WeaponSlotsUIOfVehicle[i].m_premiumButtonCTA, false));

                    m_WeaponSlotsUIOfVehicle[i].m_VehicleWeaponSlot1Image.sprite = UtilityClass.Load<Sprite>("UIIcons/WeaponsIcon/" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(playerEquippedWeaponData.WeaponKey).IconName);

                    Color _color = SingletonManager<ColorManager>.Get.Orange_Color;
                    if (i == 2)
                    {
                        _color = SingletonManager<ColorManager>.Get.Yellow_Color;
                    }

                    m_WeaponSlotsUIOfVehicle[i].m_WeaponSlot1eName.text = m_uiManagerRef.GetWeaponClassNameByWeaponGroup(m_currentlySwitchedVehicleData.WeaponsSlots[i].MyWeaponType);

                    // The rating of the weapon with all its upgrades applied is used both for the
                    // power text and for the star count.
                    int starrating = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(playerEquippedWeaponData.WeaponKey, playerEquippedWeaponData.WeaponUpgrades.AllUpgrades).ThreatRating;
                    m_WeaponSlotsUIOfVehicle[i].m_WeaponSlot1ThreatRating.text = ScriptLocalization.Get("key_power") + " " + Extensions.ToUnit(starrating);
                    m_WeaponSlotsUIOfVehicle[i].m_WeaponSlot1ThreatRating.enabled = true;
                    m_WeaponSlotsUIOfVehicle[i].m_StarRating.SetRating(starrating);
                }
            }
            else
            {
                if (m_WeaponSlotsUIOfVehicle[i] != null)
                {
                    m_WeaponSlotsUIOfVehicle[i].m_WeaponSlot1eName.enabled = true;

                    // Empty Bomb and AMR slots preview the first weapon of that group in the
                    // currently selected tier; other groups show only their class icon.
                    if (m_currentlySwitchedVehicleData.WeaponsSlots[i].MyWeaponType == TypeInfoScript.WeaponGroup.Bomb || m_currentlySwitchedVehicleData.WeaponsSlots[i].MyWeaponType == TypeInfoScript.WeaponGroup.AMR)
                    {
                        List<WeaponData> _weaponData = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponsOfType(m_currentlySwitchedVehicleData.WeaponsSlots[i].MyWeaponType);
                        // If no weapon matches the tier, the slot image and stars keep whatever
                        // they showed before.
                        for (int j = 0; j < _weaponData.Count; j++)
                        {
                            if (_weaponData[j].TierIndex == SingletonManager<GlobalManager>.Get.m_currentSeledtedTier)
                            {
                                m_WeaponSlotsUIOfVehicle[i].m_VehicleWeaponSlot1Image.sprite = UtilityClass.Load<Sprite>("UIIcons/WeaponsIcon/" + _weaponData[j].IconName);
                                int starrating = _weaponData[j].ThreatRating;
                                m_WeaponSlotsUIOfVehicle[i].m_StarRating.SetRating(starrating);
                                break;
                            }
                        }
                    }
                    else
                    {
                        m_WeaponSlotsUIOfVehicle[i].m_VehicleWeaponSlot1Image.sprite = m_uiManagerRef.GetWeaponClassIcon(m_currentlySwitchedVehicleData.WeaponsSlots[i].MyWeaponType).sprite;
                    }
                    m_WeaponSlotsUIOfVehicle[i].m_WeaponSlot1eName.text = m_uiManagerRef.GetWeaponClassNameByWeaponGroup(m_currentlySwitchedVehicleData.WeaponsSlots[i].MyWeaponType);
                    m_WeaponSlotsUIOfVehicle[i].m_buttonImage.sprite = m_premiumWeaponImageBtn;

                    StartCoroutine(StartStopTweenAnimation(m_WeaponSlotsUIOfVehicle[i].m_premiumButtonCTA, true));
                    Debug.LogError("premium btn cta started m_WeaponSlotsUIOfVehicle[i].m_premiumButtonCTA " + i);
                    m_WeaponSlotsUIOfVehicle[i].m_lblBuyForWeaponPremium.enabled = true;
                    m_WeaponSlotsUIOfVehicle[i].m_lblBuyForWeaponPremium.text = ScriptLocalization.Get("key_Equip") + " " + m_uiManagerRef.GetWeaponClassNameByWeaponGroup(m_currentlySwitchedVehicleData.WeaponsSlots[i].MyWeaponType);

                    ChangeImageColor(m_WeaponSlotsUIOfVehicle[i].m_WeaponMiniLoadOutButton.image, SingletonManager<ColorManager>.Get.Gold_Color);

                    // Empty slots hide the power text, which the equipped branch turns back on.
                    m_WeaponSlotsUIOfVehicle[i].m_WeaponSlot1ThreatRating.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Waits one frame, then either plays the tween or rewinds and pauses it, so a stopped button
    /// rests at its starting pose.
    /// </summary>
    IEnumerator StartStopTweenAnimation(DOTweenAnimation _tweenComponent, bool _startStopAnimation)
    {
        yield return null;
        if (_startStopAnimation)
        {
            _tweenComponent.DOPlay();
        }
        else
        {
            _tweenComponent.DORewind();
            _tweenComponent.DOPause();
        }
    }

    /// <summary>
    /// If the tutorial is in any of the four S6 find-match states, jumps it to PVE_ENDS.
    /// </summary>
    public void CheckForTutorialStates()
    {
        if(SingletonManager<TutorialManager>.Get != null)
        {
            if(SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S6_LOADOUT_MSG || SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S6_FIND_MATCH
                || SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S6_OPPONENT_INFO || SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S6_GO_TO_MISSION)
            {
                SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.PVE_ENDS, true, false);
            }
        }
    }
    /// <summary>
    /// Records the slot's weapon group, weapon key and vehicle on the UI manager, then opens the
    /// mini loadout. Equipped slots pass the equipped weapon; empty ones pass the showcase-indexed
    /// weapon of that group.
    /// </summary>
    public void GotoMiniLoadOut(int index)
    {
        AudioController.Instance.PlayUISound("button_click");
        if (SingletonManager<GlobalManager>.Get.m_playerProfile.GetEquippedWeaponOfType(m_currentlySwitchedVehicleData.WeaponsSlots[index].MyWeaponType) != null)
        {
            m_uiManagerRef.m_WeaponGrpSelected = m_currentlySwitchedVehicleData.WeaponsSlots[index].MyWeaponType;
            m_uiManagerRef.m_selectedKey = SingletonManager<GlobalManager>.Get.m_playerProfile.GetEquippedWeaponOfType(m_currentlySwitchedVehicleData.WeaponsSlots[index].MyWeaponType).WeaponKey;
        }
        else
        {
            m_uiManagerRef.m_WeaponGrpSelected = m_currentlySwitchedVehicleData.WeaponsSlots[index].MyWeaponType;
            m_uiManagerRef.m_selectedKey = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponsOfType(m_currentlySwitchedVehicleData.WeaponsSlots[index].MyWeaponType)[m_showcaseUnpurchasedWeaponIndex].Key;
        }
        m_uiManagerRef.m_selectedVehicle = m_currentlySwitchedVehicleData.Key;
        // Tells the mini loadout which screen opened it.
        m_uiManagerRef.m_miniLoadOutScreenRef.m_miniLoadOutOpenedVia = "UGUIPVPScreenPanel";
        // Clears the prefab stack before switching to the mini loadout state.
        ParentManager.EmptyPrefabStack();
        ParentManager.SwitchState("MiniLoadOut", false, false, false);
    }

    /// <summary>
    /// Each frame, refreshes the energy refill timer text and leaves it blank once no time remains;
    /// base.Update is not called.
    /// </summary>
    public override void Update()
    {
        if (m_uiManagerRef != null)
        {

            float remainingtime = SingletonManager<GlobalManager>.Get.EnergySystem.GetRemainingTimeInSeconds();
            energyRefilltimertxt.text = remainingtime > 0 ? remainingtime.ConvertToTimeString() : string.Empty;

        }
    }
    /// <summary>
    /// Enables the battle log button only when some session exists with a real opponent that the
    /// player did not create. For example, three sessions, one against "dummy_bot" and one created
    /// by the player, give a count of 1, so the button is enabled.
    /// </summary>
    public void BattleLogEvents(List<RG_Session> sessionlist)
    {
        int count = 0;

        if (sessionlist == null)
            return;

        foreach (var item in sessionlist)
        {
            if (item.OppnInfo.name == "dummy_bot" || item.UserInfo.bIsCreator)
                continue;

            count++;
        }

        if (SingletonManager<TutorialManager>.Get != null)
        {
            Debug.LogError("CURRENTSTATEEEEEEEEEEEEEEE" + SingletonManager<TutorialManager>.Get.CurrentState());
            // During the unvisited PvP FTUE in state PVE_ENDS or S6_LOADOUT_MSG, the button stays
            // disabled whatever the count is.
            if (!SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsPvpFtueVisited && (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.PVE_ENDS || SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S6_LOADOUT_MSG))
            {
                battleLogButton.interactable = false;
            }
            else
            {
                battleLogButton.interactable = count > 0 ? true : false;
            }

        }
        else
        {
            battleLogButton.interactable = count > 0 ? true : false;
        }

    }
    public void GotoBattleLog()
    {
        EmptyPrefabStack();
        ParentManager.SwitchState("UGUIBattleLogScreen", true, false, false);
    }

    /// <summary>
    /// Also runs as the OnPlayerEnergyAdded handler, so the pips follow energy changes while the
    /// screen is enabled.
    /// </summary>
    public void UpdateInfo()
    {
        if (SingletonManager<GlobalManager>.Get.EnergySystem != null)
        {
            FilledEnergy(SingletonManager<GlobalManager>.Get.EnergySystem.PlayerEnergy);
        }
    }
    /// <summary>
    /// Pip i-1 is filled when i is at most the energy value. Energy 2 fills pips 0 and 1 and leaves
    /// pip 2 empty; zero or less leaves all three empty, and more than three fills all of them.
    /// </summary>
    public void FilledEnergy(int playerfilled)
    {
        for (int i = 1; i <= 3; i++)
        {
            if (i <= playerfilled)
            {
                energyFill[i - 1].sprite = filledTexture;
            }
            else
            {
                energyFill[i - 1].sprite = unfilledTexture;
            }
        }
    }

    public void RGAForLeaderBoard()
    {
        SendRGA("PVP_Menu", "Leaderboard");
    }

    public void RGAForBattleLog()
    {
        SendRGA("PVP_Menu", "PVP_Log");
    }

    void ChangeImageColor(Image _image, Color _color)
    {
        _image.color = _color;
    }

    /// <summary>
    /// Saves the base-clicked FTUE flag only the first time, then switches state on the parent's
    /// own parent manager.
    /// </summary>
    public void GoToBase()
    {
        Debug.LogError("done");
        if (!SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.BaseButtonClicked)
        {
            SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.BaseButtonClicked = true;
            SingletonManager<GlobalManager>.Get.m_playerProfile.SavePlayerFTUEState();
        }
        ParentManager.ParentManager.SwitchState("UGUIPlayerBase(New)", true, false, false);
    }

    /// <summary>
    /// Builds and sends an analytics event with the given name and first parameter; parameters 5 to
    /// 8 carry the profile's last mission, result, boss and winning mission.
    /// </summary>
    void SendRGA(string _RGAEventName, string param0)
    {
        RGAEvent _rgaevent = new RGAEvent
        {
            EventName = _RGAEventName,
            Param_0 = param0,
            Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission,
            Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult,
            Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss,
            Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission
        };
        _rgaevent.SendEvent();
    }
}
