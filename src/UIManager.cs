/*
 * Supplies the menu screens with values derived from global game state: icons, localized labels,
 * filtered store lists, weapon upgrade levels, formatted times, and costs for skipping timers and
 * finding PvP matches. On Start it re-attaches grind-reset and pending weapon-upgrade callbacks to
 * AsyncController's time manager, loads the skip-cost coefficients and the remote loss thresholds,
 * and turns multi-touch off until the component is disabled. The timer callbacks recover their
 * context by splitting the key of the timer that is currently firing. Those keys must therefore
 * keep the formats built by GetGrindTimerKey and RegisterPlayerOwnedWeaponUpgradeKeys. Player,
 * mission and tier state is read from and written to GlobalManager.Get. The class itself keeps
 * only Inspector-assigned sprites and references, remote-tunable percentages and the PvP attempt
 * multiplier table.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZalreLia;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using I2.Loc;
//Class To handle all UI Manager
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Searched linearly by GetUpgradePopertyIcon. The first entry whose property matches is
    /// returned, so a later duplicate for the same property is never used.
    /// </summary>
    public List<UpgradeTypeAndIcon> m_upgradePropAndIcons;
    /// <summary>
    /// Searched by GetDimensionsForMissionIcon. A mission category with no entry here falls back to
    /// a 50×50 size.
    /// </summary>
    public List<MissionIconDimensions> m_missionIconDimensions;
    /// <summary>
    /// Returned instead of the list entry for Try_Before_Buy missions whose weapon type is None.
    /// This happens only when m_missionIconDimensions contains a Try_Before_Buy entry, because the
    /// substitution is made inside the matching loop.
    /// </summary>
    public Vector2 m_consumableTBBIconDimen;
    /// <summary>
    /// Intel amount granted by RefundIntellDueToPvpMatchFailure. It starts at 0, so a refund
    /// requested before SetPvpRefundAmount is called adds nothing.
    /// </summary>
    int m_pvpRefundAmt = 0;
    public GameObject m_nonInteractiveTansparentPanel;
    public GameObject m_missionDetailsDescription;
    public MissionDetailsDescription m_descriptionRef;
    public CampaignDetailsScreen m_campaignDetailsScreenRef;
    public MapScreen m_mapScreenRef;
    public MapScreenUIController m_mapScreenUIControllerRef;
    public MiniLoadOutScreen m_miniLoadOutScreenRef;
    public UIHeaderConstant m_headerRef;
    public Canvas m_mainCanvas;

    [HideInInspector]
    public string m_selectedKey;

    [HideInInspector]
    public string m_selectedVehicle;

    [HideInInspector]
    public int m_selectedIndex = -1;

    [HideInInspector]
    public TypeInfoScript.WeaponGroup m_WeaponGrpSelected = TypeInfoScript.WeaponGroup.Missile;

    [HideInInspector]
    public TypeInfoScript.ConsumableType m_selectedConsumable = TypeInfoScript.ConsumableType.NONE;

    public Image[] m_arrWeaponClassIcon;

    public Image[] m_arrVehicleClassIcon;

    public Sprite[] m_consumableImages;

    public Sprite[] m_currencyIcons;

    public Sprite m_progressionIcon;

    public Sprite m_bossTier1Icon;

    public Sprite m_bossTier2Icon;

    public Sprite m_bossTier3Icon;

    public Sprite m_grindIcon;

    public Sprite m_tbbConsumableIcon;

    /// <summary>
    /// Percentages of the full currency reward that GetTBBMissionRewardValue pays when a mission is
    /// not eligible to display. Both default to 10. A remote override is written into the field, so
    /// it persists for later calls even if the remote value later becomes empty.
    /// </summary>
    double m_rewardPercentForTBBConsumable = 10;
    double m_rewardPercentForTBBWeapon = 10;


    public bool toshowWeaponScanlines;
	public bool m_isSuggestivePopupShown;

    /// <summary>
    /// Slope and intercept pairs used by GetSkipTimerCost: one pair for durations of 3600 seconds
    /// or less, one pair for longer ones. They stay 0 until GetBackendSkipTimerValues runs from
    /// Start, and with zeros every cost is clamped to 1.
    /// </summary>
    double X_less3600, Y_less3600, X_more3600, Y_more3600;

    /// <summary>
    /// Upper bound on the stored PvP attempt value. SetPlayersNoOfAttemptValue stores at most this
    /// value minus one (9), which is the last valid index of the ten-entry multiplier table, so the
    /// two must change together.
    /// </summary>
    int m_totalNoPlayerCanAttemptMultiplayer = 10;

    /// <summary>
    /// Fraction of the tier's ROIntelGeneration charged for finding a match, indexed by the attempt
    /// value: attempt 0 pays 0.1 of it and attempt 9 pays all of it. HideInInspector only hides the
    /// field. Unity still serializes public fields, so values saved in a scene or prefab replace
    /// this initializer.
    /// </summary>
    [HideInInspector]
    public float[] m_findMatchAttemptMultiplierValues = { 
												0.1f,0.2f,0.3f,0.4f,0.5f,0.6f,0.7f,0.8f,0.9f,1.0f
												};

    /// <summary>
    /// Loss thresholds for IsSuggestivePopToShow. A repeat count equal to NLosses (2 by default)
    /// can produce UpgradeWarning. A count equal to NLosses + ZLosses (3 by default) can produce a
    /// weapon or upgrade warning. Start may replace both from remote variables.
    /// </summary>
    public int NLosses = 2;
    public int ZLosses = 1;
    void Start()
    {
        // These three calls dereference GlobalManager's player profile, AsyncController's time
        // manager and the data warehouse without null checks, so all of them must already exist
        // when this component starts.
        RegisterGrindTimers();
        RegisterPlayerOwnedWeaponUpgradeKeys();
        GetBackendSkipTimerValues();

        GlobalManager.Get.SetMissionHealthDataToNull();
        // Multi-touch stays off while this component is enabled. OnDisable switches it back on.
        Input.multiTouchEnabled = false;

        // A missing or empty remote value keeps the serialized default. A non-empty value that is
        // not an integer makes Convert.ToInt32 throw FormatException.
        if(!string.IsNullOrEmpty(PluginsManager.GetVariableValue("Succesive_NLosses")))
		{
			NLosses = Convert.ToInt32(PluginsManager.GetVariableValue("Succesive_NLosses"));
		}
        if(!string.IsNullOrEmpty(PluginsManager.GetVariableValue("Succesive_ZLosses")))
        {
            ZLosses = Convert.ToInt32(PluginsManager.GetVariableValue("Succesive_ZLosses"));
        }
    }

    /// <summary>
    /// Maps input to header shortcuts. Releasing the "Cancel" button opens global navigation, and
    /// releasing "Consume" opens the IAP section.
    /// </summary>
    private void OnUpdate()
    {
        if (Input.GetButtonUp("Cancel"))
        {
            EnableGlobalNavigation();
        }

        if (Input.GetKeyUp("Consume"))
        {
            EnableIAPSection();
        }
    }

    void EnableGlobalNavigation()
    {
        // The header object must carry a CanvasGroup. While that group is not interactable, the
        // shortcut does nothing.
        if (m_headerRef && m_headerRef.GetComponent<CanvasGroup>().interactable)
        {
            m_headerRef.GlobalNavigationBtnClicked();
        }
    }

    void EnableIAPSection()
    {
        if (m_headerRef && m_headerRef.GetComponent<CanvasGroup>().interactable)
        {
            m_headerRef.GoToIAP();
        }
    }

    private void OnDisable()
    {
        // Restores the multi-touch setting that Start switched off.
        Input.multiTouchEnabled = true;
    }

    /// <summary>
    /// If the mission is eligible to display for the current tier, the full non-zero reward is
    /// returned. Otherwise only a percentage is paid: the consumable percentage when
    /// ConsumableToTry is set, the weapon percentage when it is not. The mission key must resolve,
    /// because the result is dereferenced without a null check.
    /// </summary>
    public int GetTBBMissionRewardValue(string _tbbMissionKey)
    {
        MissionData tbbMission = GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetMissionForKey(_tbbMissionKey);
        if (GlobalManager.Get.IsMissionEligibleToDisplay(tbbMission, GlobalManager.Get.m_currentSeledtedTier))
        {
            return tbbMission.MissionReward.CurrencyReward.GetNonZeroCurrency().value;
        }
        else
        {
            if (tbbMission.ConsumableToTry)
            {
                if (!string.IsNullOrEmpty(PluginsManager.GetVariableValue("RewardPercentTBBConsumable")))
                {
                    // Each call re-reads the remote value, so a change takes effect the next time
                    // the reward is computed.
                    m_rewardPercentForTBBConsumable = Convert.ToDouble(PluginsManager.GetVariableValue("RewardPercentTBBConsumable"));
                }
                // Example: a reward of 125 at 10% gives 12.5. Convert.ToInt16 rounds to the
                // nearest value with ties going to even, giving 12, while 135 gives 13.5, which
                // rounds to 14. The result must fit in the Int16 range (up to 32767), or Convert
                // throws OverflowException.
                return Convert.ToInt16(tbbMission.MissionReward.CurrencyReward.GetNonZeroCurrency().value * m_rewardPercentForTBBConsumable / 100.0f);
            }
            else
            {
                if(!string.IsNullOrEmpty(PluginsManager.GetVariableValue("RewardPercentTBBWeapon")))
                {
                    m_rewardPercentForTBBWeapon = Convert.ToDouble(PluginsManager.GetVariableValue("RewardPercentTBBWeapon"));
                }
                return Convert.ToInt16(tbbMission.MissionReward.CurrencyReward.GetNonZeroCurrency().value * m_rewardPercentForTBBWeapon / 100.0f);
            }

        }
    }

    /// <summary>
    /// Reads the currently selected tier. A HIGHALTITUDE mission needs GrindLoopHA above 0, and any
    /// other vehicle type needs GrindLoopLA above 0. ResetHACounter and ResetLACounter refill these
    /// counts from the tier's LoopCountHA and LoopCountLA.
    /// </summary>
    public bool IsGrindMissionPlayable(MissionData _mission)
    {
        if (_mission.RequiredVehicle == eVehicleType.HIGHALTITUDE)
        {
            if (GlobalManager.Get.m_playerProfile.GetTierDataOfPlayer(GlobalManager.Get.m_currentSeledtedTier).GrindLoopHA > 0)
            {
                return true;
            }
        }
        else
        {
            if (GlobalManager.Get.m_playerProfile.GetTierDataOfPlayer(GlobalManager.Get.m_currentSeledtedTier).GrindLoopLA > 0)
            {
                return true;
            }

        }
        return false;
    }

    /// <summary>
    /// Boss and Mini_Boss reuse the Progression description. Any category not listed returns null,
    /// so callers that display the result have to handle null.
    /// </summary>
    public string GetMissionTRDesc(eMissionCategory _missionCategory, bool _isTBBVehicleTrial = false)
    {
        switch (_missionCategory)
        {
            case eMissionCategory.Progression:
                return ScriptLocalization.Get("KEY_MissionTypeDesc_Progression");
            case eMissionCategory.Grind:
                return ScriptLocalization.Get("KEY_MissionTypeDesc_Grind");
            case eMissionCategory.Try_Before_Buy:
                if (_isTBBVehicleTrial)
                {
                    return ScriptLocalization.Get("KEY_MissionTypeDesc_TBBVehicleTrial");
                }
                else
                {
                    return ScriptLocalization.Get("KEY_MissionTypeDesc_TBBWeaponTrial");
                }
            case eMissionCategory.Boss:
                return ScriptLocalization.Get("KEY_MissionTypeDesc_Progression");
            case eMissionCategory.Mini_Boss:
                return ScriptLocalization.Get("KEY_MissionTypeDesc_Progression");
            default:
                return null;
        }
    }

    /// <summary>
    /// Grants whatever SetPvpRefundAmount last stored. The stored amount is not cleared here, so it
    /// stays until SetPvpRefundAmount replaces it.
    /// </summary>
    public void RefundIntellDueToPvpMatchFailure()
    {
        CurrencyHolder cost = new CurrencyHolder();
        cost.IntelCurrency = m_pvpRefundAmt;
        GlobalManager.Get.AddCurrency(cost);
    }

    /// <summary>
    /// Clamps into the table's index range. For example, 4 is stored as 4, while 10 or 12 is stored
    /// as 9. Negative values are stored unchanged.
    /// </summary>
    public void SetPlayersNoOfAttemptValue(int _noOfAttempt)
    {
        if(_noOfAttempt < m_totalNoPlayerCanAttemptMultiplayer)
        {
            GlobalManager.Get.m_playerProfile.m_pvpAttemptVal = _noOfAttempt;
        }
        else
        {
            GlobalManager.Get.m_playerProfile.m_pvpAttemptVal = m_totalNoPlayerCanAttemptMultiplayer - 1;
        }        
    }

    public int GetPlayersNoOfAttemptValue()
    {
        return GlobalManager.Get.m_playerProfile.m_pvpAttemptVal;
    }

    /// <summary>
    /// Cost of the current attempt: the tier's ROIntelGeneration times the multiplier for the
    /// stored attempt value, rounded up. Example: generation 100 at attempt 4 gives 0.5 × 100 = 50.
    /// An out-of-range attempt value makes the multiplier 0, so the cost becomes 0.
    /// </summary>
    public int GetFindMatchPayableIntelAmount()
    {
       return Mathf.CeilToInt( GlobalManager.Get.m_dataWarehouse.PvPProgressionManager.GetBaseEconomyDataForTier(GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_tierIndex).ROIntelGeneration * GetAttemptMultiplierValues());
    }

    /// <summary>
    /// Uses the multiplier of the attempt before the stored one (index attempt − 1). It requires an
    /// attempt value of at least 1, because index −1 makes the array access throw
    /// IndexOutOfRangeException, which is not caught here.
    /// </summary>
    public int GetPreviousFindMatchPayableIntelAmount()
    {
        return Mathf.CeilToInt(GlobalManager.Get.m_dataWarehouse.PvPProgressionManager.GetBaseEconomyDataForTier(GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_tierIndex).ROIntelGeneration * m_findMatchAttemptMultiplierValues[(GlobalManager.Get.m_playerProfile.m_pvpAttemptVal - 1)]);
    }

    /// <summary>
    /// Below the bound of 10, this equals GetFindMatchPayableIntelAmount. At 10 or more (a value
    /// SetPlayersNoOfAttemptValue never stores), it charges index attempt − 1. For exactly 10 that
    /// is the last entry, 1.0.
    /// </summary>
    public int GetFindNewMatchPayableIntelAmount()
    {
        if (GlobalManager.Get.m_playerProfile.m_pvpAttemptVal < m_totalNoPlayerCanAttemptMultiplayer)
        {
            return Mathf.CeilToInt(GlobalManager.Get.m_dataWarehouse.PvPProgressionManager.GetBaseEconomyDataForTier(GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_tierIndex).ROIntelGeneration * GetAttemptMultiplierValues());
        }
        else
        {
            return Mathf.CeilToInt(GlobalManager.Get.m_dataWarehouse.PvPProgressionManager.GetBaseEconomyDataForTier(GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_tierIndex).ROIntelGeneration * m_findMatchAttemptMultiplierValues[(GlobalManager.Get.m_playerProfile.m_pvpAttemptVal - 1)]);
        }
    }

    public void SetPvpRefundAmount(int _refundAmt)
    {
        m_pvpRefundAmt = _refundAmt;
    }

    /// <summary>
    /// An index outside the table is caught: an error is logged and 0 is returned. Callers that
    /// multiply by this value therefore yield a cost of 0 instead of throwing.
    /// </summary>
    float GetAttemptMultiplierValues()
    {
        try
        {
            return m_findMatchAttemptMultiplierValues[GlobalManager.Get.m_playerProfile.m_pvpAttemptVal];
        }
        catch (Exception)
        {
            Debug.LogError("m_playersAttemptValue value exceeds m_totalNoPlayerCanAttemptMultiplayer");
        }
        return 0;
    }

    /// <summary>
    /// For every mission-progress entry, checks whether a grind timer key for its tier already
    /// exists in the time manager for each vehicle type. Where one exists, it registers the event
    /// again through SetGrindHACounter or SetGrindLACounter, so the reset callback on this instance
    /// is attached.
    /// </summary>
    void RegisterGrindTimers()
    {
        for (int i = 0; i < GlobalManager.Get.m_playerProfile.MissionProgressList.Count; i++)
        {

            string HAgrindCounterKey = GetGrindTimerKey(GlobalManager.Get.m_playerProfile.MissionProgressList[i].TierIndex, eVehicleType.HIGHALTITUDE);
            // IsKeyExist takes the key by ref, so the separate local variable per vehicle type
            // keeps the HA and LA keys apart.
            if (AsyncController.Instance.m_timeManager.IsKeyExist(ref HAgrindCounterKey))
            {
                SetGrindHACounter(GlobalManager.Get.m_playerProfile.MissionProgressList[i].TierIndex);
            }

            string LAgrindCounterKey = GetGrindTimerKey(GlobalManager.Get.m_playerProfile.MissionProgressList[i].TierIndex, eVehicleType.LOWALITITUDE);
            if (AsyncController.Instance.m_timeManager.IsKeyExist(ref LAgrindCounterKey))
            {
                SetGrindLACounter(GlobalManager.Get.m_playerProfile.MissionProgressList[i].TierIndex);
            }
        }
    }

    /// <summary>
    /// Registers a timer of the tier's GrindTimerHA seconds under the key from GetGrindTimerKey.
    /// The callback, ResetHACounter, reads the tier back out of that same key.
    /// </summary>
    public void SetGrindHACounter(int _tierIndex)
    {

        string grindCounterKey = GetGrindTimerKey(_tierIndex, eVehicleType.HIGHALTITUDE);

        AsyncController.Instance.m_timeManager.RegisterTimeEvent(grindCounterKey, ResetHACounter, TimerManager.eUnitType.SECONDS, GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetTierForIndex(_tierIndex).GrindTimerHA);
    }

    /// <summary>
    /// Low-altitude counterpart of SetGrindHACounter. It uses GrindTimerLA and calls back into
    /// ResetLACounter.
    /// </summary>
    public void SetGrindLACounter(int _tierIndex)
    {
        string grindCounterKey = GetGrindTimerKey(_tierIndex, eVehicleType.LOWALITITUDE);

        AsyncController.Instance.m_timeManager.RegisterTimeEvent(grindCounterKey, ResetLACounter, TimerManager.eUnitType.SECONDS, GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetTierForIndex(_tierIndex).GrindTimerLA);
    }

    /// <summary>
    /// Builds the timer key as the notification type, "|", the player key, then "HAGrindTimer_" or
    /// "LAGrindTimer_" followed by the tier index. For tier 2 the key ends in "HAGrindTimer_2".
    /// ResetHACounter and ResetLACounter take the tier from the text after the first underscore.
    /// </summary>
    public string GetGrindTimerKey(int _tierIndex, eVehicleType _type)
    {
        if (_type == eVehicleType.HIGHALTITUDE)
        {
            return LocalPushNotificationManager.Type.GrindHA + "|" + GlobalManager.Get.m_playerProfile.PlayerKey + "HAGrindTimer_" + _tierIndex;
        }
        else if(_type == eVehicleType.LOWALITITUDE)
        {
            return LocalPushNotificationManager.Type.GrindLA + "|" + GlobalManager.Get.m_playerProfile.PlayerKey + "LAGrindTimer_" + _tierIndex;
        }
        // Any other vehicle type, such as NONE, yields null.
        return null;
    }

    /// <summary>
    /// These accessors read GlobalManager.Get.m_currentEquippedVehicle directly, so they require an
    /// equipped vehicle to be set.
    /// </summary>
    public String GetCurrentEquipedVehicleName()
    {
        return GlobalManager.Get.m_currentEquippedVehicle.Name;
    }

    public String GetCurrentEquipedVehicleImageName()
    {
        return GlobalManager.Get.m_currentEquippedVehicle.IconName;
    }

    public String GetCurrentEquipedVehicle3DModelName()
    {
        return GlobalManager.Get.m_currentEquippedVehicle.ModelName;
    }
    public int GetCurrentEquipedVehicleThreatRating()
    {
        return GlobalManager.Get.GetCurrentThreatRatingForLoadout();
    }

    /// <summary>
    /// Sets the mission that CheckMissionAndPlayerThreatRating (when no mission is passed),
    /// IsRecommendationValid and CheckCompletedClusterMissions read back.
    /// </summary>
    public void SetCurrentSelectedMission(MissionData _missionData)
    {
        GlobalManager.Get.m_CurrentSelectedMission = _missionData;
    }

    public void SetCurrentSelectedTier(int _tierIndex)
    {
        // Sets the tier read by GetTBBMissionRewardValue, IsGrindMissionPlayable and
        // IsSuggestivePopToShow.
        GlobalManager.Get.m_currentSeledtedTier = _tierIndex;
    }

    // check mission is playable or not
    public bool CheckMissionAndPlayerThreatRating(VehicleData _vehicle, MissionData _mission = null)
    {
        if (_mission == null)
        {
            // With no mission argument, the globally selected mission is used, so one of the two
            // must be non-null.
            _mission = GlobalManager.Get.m_CurrentSelectedMission;
        }


        // Equal ratings count as playable. For example, a required rating of 40 against a loadout
        // rating of 40 returns true.
        if (_mission.RequiredThreatRating <= GlobalManager.Get.GetThreatRatingForLoadout(_vehicle,true))
        {
            return true;
        }
        return false;
    }

    public void LoadLevel(string _sceneName, bool isPVP = false)
    {
        // The PvP flag and the target scene name must both be stored before the "loading" scene
        // starts. The name is saved in PlayerPrefs under "NextLevelToLoad".
        GlobalManager.Get.IsPVP = isPVP;
        PlayerPrefs.SetString("NextLevelToLoad", _sceneName);
        Application.LoadLevel("loading");
    }

    void Instantiate3DGameObject(ref GameObject _refgameObject, GameObject _goToBeInstantiated, GameObject _parentGO, Vector3 _goPosition, Quaternion _goRotation, Vector3 _goScale)
    {
        // Replaces any previous instance held in the ref variable. Unity's Destroy takes effect at
        // the end of the frame, so the old object still exists briefly alongside the new one.
        Destroy(_refgameObject);
        _refgameObject = Instantiate(_goToBeInstantiated) as GameObject;
        // Instantiate names the copy with a "(Clone)" suffix. Copying the prefab's name removes
        // that suffix.
        _refgameObject.name = _goToBeInstantiated.name;
        if (_parentGO)
        {
            // Assigning transform.parent keeps the world pose. The local position and rotation set
            // next then place the object relative to the parent.
            _refgameObject.transform.parent = _parentGO.transform;
        }
        _refgameObject.transform.localPosition = _goPosition;
        _refgameObject.transform.localRotation = _goRotation;

        // Vector3.zero means "keep the prefab's scale" rather than collapsing the object to
        // nothing.
        if (_goScale != Vector3.zero)
        {
            _refgameObject.transform.localScale = _goScale;
        }
    }

    /// <summary>
    /// Inside this class, a six-argument call binds to the private overload, because C# prefers the
    /// candidate that needs no default argument. Outside callers reach this one. With the flag set,
    /// it also copies the parent, position and non-zero scale into an AttachToParentScript on the
    /// new object, if it has one.
    /// </summary>
    public void Instantiate3DGameObject(ref GameObject _refgameObject, GameObject _goToBeInstantiated, GameObject _parentGO, Vector3 _goPosition, Quaternion _goRotation, Vector3 _goScale, bool _hasAttachToparentScript = false)
    {
        if (_hasAttachToparentScript)
        {
            Instantiate3DGameObject(ref _refgameObject, _goToBeInstantiated, _parentGO, _goPosition, _goRotation, _goScale);
            AttachToParentScript attachToParentScript = _refgameObject.GetComponent<AttachToParentScript>();
            if (attachToParentScript)
            {
                if (_parentGO)
                {
                    _refgameObject.GetComponent<AttachToParentScript>().m_ParentRef = _parentGO;
                }
                _refgameObject.GetComponent<AttachToParentScript>().m_OverrideLocalPosition = _goPosition;
                if (_goScale != Vector3.zero)
                {
                    _refgameObject.GetComponent<AttachToParentScript>().m_overriddenScale = _goScale;
                }
            }
        }
        else
        {
            Instantiate3DGameObject(ref _refgameObject, _goToBeInstantiated, _parentGO, _goPosition, _goRotation, _goScale);
        }
    }

    /// <summary>
    /// To Check that item can be shown in store or not 
    /// </summary>
    protected virtual bool CanShowExclusive(ExclusiveDataItem _item)
    {
        // Decides whether an exclusive item is currently offered. PACKS and GATCHA items need
        // their container key among the packs for the player's current tier. EVENTS items need the
        // key to equal the selected league id. Any other exclusive type returns false.
        switch (_item.m_exclusiveType)
        {
            case ExclusiveItemDataManager.eExclusiveType.PACKS:
                {
                    return GlobalManager.Get.m_dataWarehouse.PacksDataManager.IsPackExist(GlobalManager.Get.m_dataWarehouse.PacksDataManager.GetPacksForTier(GlobalManager.Get.m_playerProfile.CurrentTierIndex), _item.m_containerKey);
                }
            case ExclusiveItemDataManager.eExclusiveType.GATCHA:
                {
                    return GlobalManager.Get.m_dataWarehouse.GatchaDataManager.IsPackExist(GlobalManager.Get.m_dataWarehouse.GatchaDataManager.GetGatchaPacksForTier(GlobalManager.Get.m_playerProfile.CurrentTierIndex), _item.m_containerKey);
                }
            case ExclusiveItemDataManager.eExclusiveType.EVENTS:
                {
                    return (AsyncController.Instance.Currentleaguedata.currentSelectedleague.id == _item.m_containerKey);
                }
        }
        return false;
    }

    /// <summary>
    /// Builds a new list and leaves the input unchanged. An item is kept if it is bought, or if its
    /// UnlockAtTier is at or below the given tier and CanBeShownInStore is set. An empty input
    /// yields an empty list.
    /// </summary>
    public List<WeaponData> RemoveTierLockedWeapons(List<WeaponData> _weapons, int _tierIndex)
    {
        List<WeaponData> weapons = new List<WeaponData>();
        for (int i = 0; i < _weapons.Count; i++)
        {
            ExclusiveDataItem exclusiveItem = GlobalManager.Get.m_exclsvItemManager.GetExclusiveItemData(_weapons[i].Key, TypeInfoScript.eItemType.None);

            // The exclusive check runs before the ownership check, so an exclusive that
            // CanShowExclusive rejects is dropped even when the player has bought it.
            if (exclusiveItem != null && !CanShowExclusive(exclusiveItem))
            {
                continue;
            }
            if(GlobalManager.Get.m_playerProfile.IsWeaponBought(_weapons[i].Key))
            {
                weapons.Add(_weapons[i]);
				continue;
            }
            else if (_weapons[i].UnlockAtTier <= _tierIndex && _weapons[i].CanBeShownInStore)
            {
                weapons.Add(_weapons[i]);
            }
        }
        return weapons;
    }

    /// <summary>
    /// Returns keys rather than data. A weapon is kept only if it passes the exclusive check, is
    /// not bought, and is unlocked and shown in the store for the tier.
    /// </summary>
    public List<String> RemoveWeaponsWithInvalidDiscount(List<WeaponData> _weapons, int _tierIndex)
    {
        List<String> weaponKeys = new List<String>();
        for (int i = 0; i < _weapons.Count; i++)
        {
            ExclusiveDataItem exclusiveItem = GlobalManager.Get.m_exclsvItemManager.GetExclusiveItemData(_weapons[i].Key, TypeInfoScript.eItemType.None);

            if (exclusiveItem != null && !CanShowExclusive(exclusiveItem))
            {
                continue;
            }

            if (GlobalManager.Get.m_playerProfile.IsWeaponBought(_weapons[i].Key))
            {
                continue;
            }
            else if (GlobalManager.Get.m_playerProfile.PlayerData.Level >= _weapons[i].LevelRequired && _weapons[i].Cost.GrindCurrency > 0)
            {
                continue;
            }
            else if (_weapons[i].UnlockAtTier <= _tierIndex && _weapons[i].CanBeShownInStore)
            {
                weaponKeys.Add(_weapons[i].Key);
            }
        }
        return weaponKeys;
    }

    /// <summary>
    /// Follows the same keep rules as RemoveTierLockedWeapons. Ownership is tested by passing the
    /// vehicle key to IsWeaponBought.
    /// </summary>
    public List<VehicleData> RemoveTierLockedVehicles(List<VehicleData> _vehicles, int _tierIndex)
    {
        List<VehicleData> vehicles = new List<VehicleData>();
        for (int i = 0; i < _vehicles.Count; i++)
        {
            ExclusiveDataItem exclusiveItem = GlobalManager.Get.m_exclsvItemManager.GetExclusiveItemData(_vehicles[i].Key, TypeInfoScript.eItemType.None);
            if (exclusiveItem != null && !CanShowExclusive(exclusiveItem))
            {
                continue;
            }

            if (GlobalManager.Get.m_playerProfile.IsWeaponBought(_vehicles[i].Key))
            {
                vehicles.Add(_vehicles[i]);
				continue;
            }
            else if (_vehicles[i].UnlockAtTier <= _tierIndex && _vehicles[i].CanBeShownInStore)
            {
                vehicles.Add(_vehicles[i]);
            }
        }
        return vehicles;
    }

    /// <summary>
    /// Bubble sort by ascending Index, done in place on the passed list. Each outer pass moves the
    /// largest remaining Index to the end.
    /// </summary>
    public void RearrangeList(ref List<WeaponData> _weapons)
    {
        for (int write = 0; write < _weapons.Count - 1; write++)
        {
            for (int sort = 0; sort < _weapons.Count - write - 1; sort++)
            {
                // Because the test is >=, two weapons with the same Index swap places on each
                // comparison, so their relative order is not kept.
                if (_weapons[sort].Index >= _weapons[sort + 1].Index)
                {
                    WeaponData temp = _weapons[sort];
                    _weapons[sort] = _weapons[sort + 1];
                    _weapons[sort + 1] = temp;
                }
            }
        }
    }

    /// <summary>
    /// Returns the lowest upgrade level across the weapon's upgradable properties, where level
    /// means the upgrade's index plus one. Example: Damage at index 2 and Accuracy at index 0 give
    /// levels 3 and 1, so the result is 1. An unbought weapon, or one with no upgrades applied,
    /// gives 0.
    /// </summary>
    public int GetMinUpgradeLevelForWeapon(string _weapon)
    {
        if (!GlobalManager.Get.m_playerProfile.IsWeaponBought(_weapon))
        {
            return 0;
        }

        WeaponData wpdata = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(_weapon, GlobalManager.Get.m_playerProfile.GetWeaponLoadoutForKey(_weapon).WeaponUpgrades.AllUpgrades);
        int upgradelevel = -1;
        foreach (eUprgradableProps type in wpdata.GetAllPropertyTypesForWeapon())
        {
            // Empty slots are skipped, so they do not pull the minimum down. The minimum is taken
            // only over properties that have an upgrade applied.
            if (GlobalManager.Get.m_playerProfile.GetWeaponLoadoutForKey(_weapon).WeaponUpgrades.AllUpgrades[(int)type] == null || GlobalManager.Get.m_playerProfile.GetWeaponLoadoutForKey(_weapon).WeaponUpgrades.AllUpgrades[(int)type] == string.Empty)
            {
                continue;
            }
            if (upgradelevel == -1)
            {
                upgradelevel = (wpdata.GetWeaponUpgradeIndex(type, GlobalManager.Get.m_playerProfile.GetWeaponLoadoutForKey(_weapon).WeaponUpgrades.AllUpgrades[(int)type])) + 1;
            }
            else
            {
                // Keeps the smaller value. The first non-empty property seeds upgradelevel from
                // its sentinel of −1.
                if (upgradelevel >= (wpdata.GetWeaponUpgradeIndex(type, GlobalManager.Get.m_playerProfile.GetWeaponLoadoutForKey(_weapon).WeaponUpgrades.AllUpgrades[(int)type])) + 1)
                    upgradelevel = (wpdata.GetWeaponUpgradeIndex(type, GlobalManager.Get.m_playerProfile.GetWeaponLoadoutForKey(_weapon).WeaponUpgrades.AllUpgrades[(int)type])) + 1;
            }
        }
        if (upgradelevel == -1)
            upgradelevel = 0;
        return upgradelevel;
    }

    /// <summary>
    /// Returns the index of the loadout's upgrade for the given property, or −1 when no loadout is
    /// given or that property slot is null or empty.
    /// </summary>
    public int GetUpgradeLevel(WeaponData selWeaponData, WeaponLoadout PlayerWeaponLoadOut = null, eUprgradableProps props = eUprgradableProps.None)
    {
        int upgradelevel = -1;
        if (PlayerWeaponLoadOut != null && PlayerWeaponLoadOut.WeaponUpgrades.AllUpgrades[(int)props] != null && PlayerWeaponLoadOut.WeaponUpgrades.AllUpgrades[(int)props] != string.Empty)
        {
            upgradelevel = selWeaponData.GetWeaponUpgradeIndex(props, PlayerWeaponLoadOut.WeaponUpgrades.AllUpgrades[(int)props]);
        }
        return upgradelevel;
    }
    // To Get Weapon Lcoked At Level
    public int GetWeaponLockedAtLevel(WeaponData _currentWeaponData, WeaponLoadout _SelectedWeaponLoadOut = null)
    {
        // A missing weapon or loadout reports 0.
        if (_SelectedWeaponLoadOut == null || _currentWeaponData == null)
        {
            return 0;
        }

        List<int> uplvlindex = new List<int>();
        int CurupglvlIndex = -1;
        eUprgradableProps prop_type = eUprgradableProps.None;
        uplvlindex.Clear();
        // Collects one index per upgradable property, in the order GetAllPropertyTypesForWeapon
        // returns them, using −1 for an empty or unknown upgrade. The first property is remembered
        // to size the upgrade table checked below.
        foreach (eUprgradableProps type in _currentWeaponData.GetAllPropertyTypesForWeapon())
        {
            if (prop_type == eUprgradableProps.None)
                prop_type = type;
            string currentUpgrade = _SelectedWeaponLoadOut.WeaponUpgrades.AllUpgrades[(int)type];

            if (currentUpgrade != null && currentUpgrade != string.Empty && _currentWeaponData.GetUpgrade(type, currentUpgrade) != null)
            {
                uplvlindex.Add(_currentWeaponData.GetUpgrade(type, currentUpgrade).Index);
            }
            else
            {
                uplvlindex.Add(-1);
            }
        }
        // Requires the weapon to expose at least one property type. With none, the list is empty
        // and indexing element 0 throws ArgumentOutOfRangeException.
        CurupglvlIndex = uplvlindex[0];
        bool EqualUplevels = true;
        // Any entry different from the first marks the levels as unequal, and CurupglvlIndex ends
        // as the highest index. Example: [1, 3, 2] returns 3.
        for (int i = 0; i < uplvlindex.Count; i++)
        {
            if (uplvlindex[0] != uplvlindex[i])
            {
                if (uplvlindex[i] > CurupglvlIndex)
                {
                    CurupglvlIndex = uplvlindex[i];
                }
                EqualUplevels = false;
            }
        }
        // When all properties share one level that is not the last index of the first property's
        // upgrade table, the next level is returned. Example: [1, 1, 1] with five upgrades returns
        // 2, while [4, 4] with five upgrades stays at 4. All −1 values become 0.
        if (EqualUplevels && CurupglvlIndex != _currentWeaponData.GetWeaponUpgrades(prop_type).m_upgradeData.Count - 1)
        {
            CurupglvlIndex++;
        }
        return CurupglvlIndex;
    }

    /// <summary>
    /// Timer callback, so it must run while AsyncController's time manager has a current event. The
    /// key, stripped of its notification type, is expected as "weaponKey,upgradeKey,propertyName",
    /// the format RegisterPlayerOwnedWeaponUpgradeKeys writes.
    /// </summary>
    public void WeaponUpgradeComplete()
    {
        string longkey = LocalPushNotificationManager.Instance.GetKeyRemovingLPNtype(AsyncController.Instance.m_timeManager.Current.m_key);
        string[] args = longkey.Split(',');
        // Enum.Parse throws ArgumentException if the third part is not an eUprgradableProps name.
        eUprgradableProps type = (eUprgradableProps)Enum.Parse(typeof(eUprgradableProps), args[2]);
        // The pending entry is removed before the applied upgrade is set, so the profile does not
        // hold the same upgrade as both pending and applied.
        GlobalManager.Get.m_playerProfile.RemovePendingUpgradeKeyForWeapon(args[0], args[1], type);
        GlobalManager.Get.m_playerProfile.SetUpgradeKeyForWeapon(args[0], args[1], type);
        // The popup appears only in the "MainUI" scene and only for a weapon other than
        // m_selectedKey. The events below fire in every scene.
        if (Application.loadedLevelName == "MainUI")
        {
            if (args[0] != m_selectedKey)
            {
                WeaponUpgradeCompletePopup popup = (WeaponUpgradeCompletePopup)PopupController.Instance.ActivatePopup("WeaponUpgradeCompletePopup");
                popup.SetPopupInfo(args[0], type);
            }
        }
        Debug.LogError("weapon upgradeComplete");
        MessageManagerScript.WeaponUpgradeCompleteEvent(args);
        MessageManagerScript.OnUpgradeStateChange(args[1]);
    }

    /// <summary>
    /// Timer callback whose key, split on commas, must give a tier index, an upgrade type and a
    /// level as integers, plus the upgrade key as a fourth part. int.Parse throws FormatException
    /// on anything else.
    /// </summary>
    public void PVPUpgradeComplete()
    {
        string longkey = LocalPushNotificationManager.Instance.GetKeyRemovingLPNtype(AsyncController.Instance.m_timeManager.Current.m_key);
        string[] args = longkey.Split(',');
        int levelIndex = int.Parse(args[0]);
        int upgradeType = int.Parse(args[1]);
        int upgreadLevel = int.Parse(args[2]);
        // When the player base screen and its data exist, the screen applies the upgrade itself.
        // Otherwise the profile fields are written directly and saved.
        if(PlayerBaseUIController._Instance != null && PlayerBaseUIController._Instance.playerData != null)
        {
            PlayerBaseUIController._Instance.SetUpgradeCompletePopUp(((BASECURRENTUPGRADE)upgradeType));
            PlayerBaseUIController._Instance.playerData.UpgradeNextUpgradeLevel(upgradeType);
            if (PlayerBaseUIController._Instance.upgradePopup != null && PlayerBaseUIController._Instance.upgradePopup.gameObject.activeSelf)
            {
                MessageManagerScript.PVPUpgradeCompletePopUp((int)PlayerBaseUIController._Instance._currentUpgrade);
            }
        }
        else
        {
            // The tier index from the key is written to the carrier upgrade record, whatever the
            // upgrade type.
            GlobalManager.Get.m_playerProfile.m_carrierUpgrade.m_tierIndex = levelIndex;
            switch ((BASECURRENTUPGRADE)upgradeType)
            {
                case BASECURRENTUPGRADE.CARRIER:
                    {
                        GlobalManager.Get.m_playerProfile.m_carrierUpgrade.m_upgradeKey = args[3];
                        GlobalManager.Get.m_playerProfile.m_carrierUpgrade.m_upgradeLevel = upgreadLevel;
                        GlobalManager.Get.m_playerProfile.m_carrierUpgrade.m_pendingUpgradekey = null;
                    } break;
                case BASECURRENTUPGRADE.SHIELD:
                    {
                        GlobalManager.Get.m_playerProfile.m_shieldUpgradeData.m_upgradeKey = args[3];
                        GlobalManager.Get.m_playerProfile.m_shieldUpgradeData.m_upgradeLevel = upgreadLevel;
                        GlobalManager.Get.m_playerProfile.m_shieldUpgradeData.m_pendingUpgradekey = null;
                    } break;
                case BASECURRENTUPGRADE.DESTROYER:
                    {
                        GlobalManager.Get.m_playerProfile.m_destroyerUpgrade.m_upgradeKey = args[3];
                        GlobalManager.Get.m_playerProfile.m_destroyerUpgrade.m_upgradeLevel = upgreadLevel;
                        GlobalManager.Get.m_playerProfile.m_destroyerUpgrade.m_pendingUpgradekey = null;
                    } break;
                case BASECURRENTUPGRADE.ECONOMY:
                    {
                        GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey = args[3];
                        GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_upgradeLevel = upgreadLevel;
                        GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_pendingUpgradekey = null;
                    } break;
                // LEVELUP clears the level and key of all four upgrade records and the pending
                // level-up key, so every record starts over at 0.
                case BASECURRENTUPGRADE.LEVELUP:
                    {
                        GlobalManager.Get.m_playerProfile.m_carrierUpgrade.m_upgradeLevel = 0;
                        GlobalManager.Get.m_playerProfile.m_carrierUpgrade.m_upgradeKey = string.Empty;
                        GlobalManager.Get.m_playerProfile.m_shieldUpgradeData.m_upgradeLevel = 0; 
                        GlobalManager.Get.m_playerProfile.m_shieldUpgradeData.m_upgradeKey = string.Empty;
                        GlobalManager.Get.m_playerProfile.m_destroyerUpgrade.m_upgradeLevel = 0;
                        GlobalManager.Get.m_playerProfile.m_destroyerUpgrade.m_upgradeKey = string.Empty;
                        GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_upgradeLevel = 0;
                        GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey = string.Empty;
                        GlobalManager.Get.m_playerProfile.m_pendingUpgradeLevelkey = null;
                    } break;
                default: break;
            }
            
            // Only the direct-write path saves PvP data here.
            GlobalManager.Get.m_playerProfile.SavePvpData();
        }
    }

    /// <summary>
    /// To get formated time in Day, Hours, min, sec
    /// </summary>
    /// <param name="TimeSec"></param>
    /// <returns></returns>
    public string GetFormatedTime(float TimeSec)
    {
        StringBuilder temp = new StringBuilder();
        // The cast to long drops fractional seconds, and "#00" pads each part to at least two
        // digits. Examples: 3725.9 gives "01:02:05", 90061 gives "01:01:01:01", 45 gives "45", and
        // 0 gives "00". Leading zero parts are omitted.
        TimeSpan t = TimeSpan.FromSeconds((long)TimeSec);
        if (t.Days > 0)
        {
            temp.Append(t.Days.ToString("#00"))
                .Append(":").Append(t.Hours.ToString("#00"))
                .Append(":").Append(t.Minutes.ToString("#00"))
                .Append(":").Append(t.Seconds.ToString("#00"));
        }
        else if (t.Hours > 0)
        {
            temp.Append(t.Hours.ToString("#00"))
                .Append(":").Append(t.Minutes.ToString("#00"))
                .Append(":").Append(t.Seconds.ToString("#00"));
        }
        else if (t.Minutes > 0)
        {
            temp.Append(t.Minutes.ToString("#00"))
                .Append(":").Append(t.Seconds.ToString("#00"));
        }
        else if (t.Seconds >= 0)
        {
            temp.Append(t.Seconds.ToString("#00"));
        }
        return temp.ToString();
    }

    /// <summary>
    /// Cost is X × seconds + Y, using the lower-rate pair up to and including 3600 seconds and the
    /// other pair above that. The cast truncates, and a result of 0 or less becomes 1.
    /// </summary>
    public int GetSkipTimerCost(float timeinsec)
    {
        double X, Y;

        if (timeinsec <= 3600)
        {
            X = X_less3600;
            Y = Y_less3600;
        }
        else
        {
            X = X_more3600;
            Y = Y_more3600;
        }

        // Example with defaults: 7200 s gives 0.002 × 7200 + 13 = 27.4, which truncates to 27. The
        // default 0.005f is a float slightly below 0.005 when widened to double, so 1800 s gives
        // 9.9999998, which truncates to 9 rather than 10.
        int cost = (int)(X * timeinsec + Y);

        if (cost <= 0)
        {
            cost = 1;// free cant be a option
        }

        return cost;
    }

    /// <summary>
    /// Reads the coefficient pairs from the pricing items "SkipTimerLess3600" and
    /// "SkipTimerMore3600", using Extra_1 as the slope and Extra_2 as the intercept. A missing
    /// collection or item falls back to the literals below for that pair only.
    /// </summary>
    void GetBackendSkipTimerValues()
    {
        String key = "SkipTimerLess3600";
        ZalreLia.PricingTool.Item fetched = null;
        if(GlobalManager.ItemCollection!=null)
        fetched = GlobalManager.ItemCollection.GetItem(key);
        if (fetched != null)
        {
            X_less3600 = Convert.ToDouble(fetched.Extra_1);
            Y_less3600 = Convert.ToDouble(fetched.Extra_2);
        }
        else
        {
            X_less3600 = 0.005f;
            Y_less3600 = 1;
        }

        key = "SkipTimerMore3600";
        fetched = null;
        if (GlobalManager.ItemCollection != null)
            fetched = GlobalManager.ItemCollection.GetItem(key);
        if (fetched != null)
        {
            X_more3600 = Convert.ToDouble(fetched.Extra_1);
            Y_more3600 = Convert.ToDouble(fetched.Extra_2);
        }
        else
        {
            X_more3600 = 0.002f;
            Y_more3600 = 13;
        }
    }

    /// <summary>
    /// Walks the preference list in order and returns the first listed currency whose amount in the
    /// cost is positive. Example: list [INTEL, PREMIUM] with premium 5 and intel 0 returns PREMIUM
    /// 5. If none is positive, the freshly constructed default item is returned.
    /// </summary>
    public CurrencyItem GetCurrencyItem(CurrencyHolder ObjCost, List<eCurrencyType> lst)
    {
        CurrencyItem obj = new CurrencyItem();
        for (int i = 0; i < lst.Count; i++)
        {
            if (lst[i] == eCurrencyType.PREMIUM)
            {
                if (ObjCost.PremiumCurrecny > 0)
                {
                    obj.type = lst[i];
                    obj.value = ObjCost.PremiumCurrecny;
                    break;
                }
            }
            else if (lst[i] == eCurrencyType.INTEL)
            {
                if (ObjCost.IntelCurrency > 0)
                {
                    obj.type = lst[i];
                    obj.value = ObjCost.IntelCurrency;
                    break;
                }
            }
            else if (lst[i] == eCurrencyType.GRIND)
            {
                if (ObjCost.GrindCurrency > 0)
                {
                    obj.type = lst[i];
                    obj.value = ObjCost.GrindCurrency;
                    break;
                }
            }
        }
        return obj;
    }

    /// <summary>
    /// Timer callback for the high-altitude grind timer. Splitting the current key on '_' and
    /// taking the second part yields the tier index for keys from GetGrindTimerKey whose player key
    /// has no underscore. Every progress entry of that tier gets its GrindLoopHA refilled to the
    /// tier's LoopCountHA.
    /// </summary>
    public void ResetHACounter()
    {
        string longkey = LocalPushNotificationManager.Instance.GetKeyRemovingLPNtype(AsyncController.Instance.m_timeManager.Current.m_key);
        string[] args = longkey.Split('_');
        string leveltype = args[1];
        switch (leveltype)
        {
            // The "7" case and the default case perform the same refill and refresh.
            case "7":
                {
                    for (int i = 0; i < GlobalManager.Get.m_playerProfile.MissionProgressList.Count; i++)
                    {
                        // TierIndex is compared as text, while int.Parse converts the same text to
                        // look up the tier. A non-numeric part throws FormatException when a match
                        // is found.
                        if (GlobalManager.Get.m_playerProfile.MissionProgressList[i].TierIndex.ToString() == leveltype)
                            GlobalManager.Get.m_playerProfile.MissionProgressList[i].GrindLoopHA = GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetTierForIndex(int.Parse(leveltype)).LoopCountHA;
                    }
                    //refreshing UI
                    if (m_campaignDetailsScreenRef && Mainscript.ActiveScreen == "UGUICampaignDetailsMissionBreif")
                    {
                        m_campaignDetailsScreenRef.SetAllUIInfo();
                    }
                }
                break;
            default:
                {
                    for (int i = 0; i < GlobalManager.Get.m_playerProfile.MissionProgressList.Count; i++)
                    {
                        if (GlobalManager.Get.m_playerProfile.MissionProgressList[i].TierIndex.ToString() == leveltype)
                            GlobalManager.Get.m_playerProfile.MissionProgressList[i].GrindLoopHA = GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetTierForIndex(int.Parse(leveltype)).LoopCountHA;
                    }

                    if (m_campaignDetailsScreenRef && Mainscript.ActiveScreen == "UGUICampaignDetailsMissionBreif")
                    {
                        m_campaignDetailsScreenRef.SetAllUIInfo();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Low-altitude counterpart of ResetHACounter. It refills GrindLoopLA from the tier's
    /// LoopCountLA.
    /// </summary>
    public void ResetLACounter()
    {
        string longkey = LocalPushNotificationManager.Instance.GetKeyRemovingLPNtype(AsyncController.Instance.m_timeManager.Current.m_key);
        string[] args = longkey.Split('_');
        string leveltype = args[1];
        switch (leveltype)
        {
            case "7":
                {
                    for (int i = 0; i < GlobalManager.Get.m_playerProfile.MissionProgressList.Count; i++)
                    {
                        if (GlobalManager.Get.m_playerProfile.MissionProgressList[i].TierIndex.ToString() == leveltype)
                            GlobalManager.Get.m_playerProfile.MissionProgressList[i].GrindLoopLA = GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetTierForIndex(int.Parse(leveltype)).LoopCountLA;
                    }
                    //refreshing UI
                    if (m_campaignDetailsScreenRef && Mainscript.ActiveScreen == "UGUICampaignDetailsMissionBreif")
                    {
                        m_campaignDetailsScreenRef.SetAllUIInfo();
                    }
                }
                break;
            default:
                {
                    for (int i = 0; i < GlobalManager.Get.m_playerProfile.MissionProgressList.Count; i++)
                    {
                        if (GlobalManager.Get.m_playerProfile.MissionProgressList[i].TierIndex.ToString() == leveltype)
                            GlobalManager.Get.m_playerProfile.MissionProgressList[i].GrindLoopLA = GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetTierForIndex(int.Parse(leveltype)).LoopCountLA;
                    }

                    if (m_campaignDetailsScreenRef && Mainscript.ActiveScreen == "UGUICampaignDetailsMissionBreif")
                    {
                        m_campaignDetailsScreenRef.SetAllUIInfo();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Requires at least six icons, ordered Missile, Bomb, Machinegun, Cannon, Rocket, AMR. Any
    /// other group, including None, gets the Missile icon.
    /// </summary>
    public Image GetWeaponClassIcon(TypeInfoScript.WeaponGroup Wpgrp)
    {
        switch (Wpgrp)
        {
            case TypeInfoScript.WeaponGroup.Missile:
                {
                    return m_arrWeaponClassIcon[0];
                }

            case TypeInfoScript.WeaponGroup.Bomb:
                {
                    return m_arrWeaponClassIcon[1];
                }
            case TypeInfoScript.WeaponGroup.Machinegun:
                {
                    return m_arrWeaponClassIcon[2];
                }
            case TypeInfoScript.WeaponGroup.Cannon:
                {
                    return m_arrWeaponClassIcon[3];
                }
            case TypeInfoScript.WeaponGroup.Rocket:
                {
                    return m_arrWeaponClassIcon[4];
                }
            case TypeInfoScript.WeaponGroup.AMR:
                {
                    return m_arrWeaponClassIcon[5];
                }
            default:
                {
                    return m_arrWeaponClassIcon[0];
                }
        }
    }

    /// <summary>
    /// Index 0 holds the HIGHALTITUDE icon and index 1 the LOWALITITUDE icon. Other types return
    /// null.
    /// </summary>
    public Image GetVehicleClassIcon(eVehicleType _vehicleType)
    {
        switch (_vehicleType)
        {
            case eVehicleType.HIGHALTITUDE:
                {
                    return m_arrVehicleClassIcon[0];
                }
            case eVehicleType.LOWALITITUDE:
                {
                    return m_arrVehicleClassIcon[1];
                }
            default:
                {
                    return null;
                }
        }
    }

    public bool IsPlayerMaxIntelLimitReached()
    {
        // True once the wallet's intel reaches the vault capacity of the current economy upgrade,
        // so an amount equal to capacity already counts as full.
        if (GlobalManager.Get.m_playerProfile.Wallet.IntelCurrency >= GlobalManager.Get.m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).VaultCapacity)
        {
            return true;
        }
        return false;
    }

    public String GetWeaponClassNameByWeaponGroup(TypeInfoScript.WeaponGroup _weaponGroup)
    {
        // Unlisted groups, including None, return null.
        switch (_weaponGroup)
        {
            case TypeInfoScript.WeaponGroup.Machinegun:
                {
                    return ScriptLocalization.Get("KEY_machinegun");
                }
            case TypeInfoScript.WeaponGroup.Bomb:
                {
                    return ScriptLocalization.Get("KEY_bomb");
                }
            case TypeInfoScript.WeaponGroup.Cannon:
                {
                    return ScriptLocalization.Get("KEY_cannon");
                }
            case TypeInfoScript.WeaponGroup.Missile:
                {
                    return ScriptLocalization.Get("KEY_missile");
                }
            case TypeInfoScript.WeaponGroup.Rocket:
                {
                    return ScriptLocalization.Get("KEY_rocket");
                }
            case TypeInfoScript.WeaponGroup.AMR:
                {
                    return ScriptLocalization.Get("KEY_amr");
                }
            default:
                {
                    return null;
                }
        }
    }

    public eVehicleType GetVehicleGroupForWeapon(TypeInfoScript.WeaponGroup _weapontype)
    {
        // Cannon, Missile and Bomb belong to HIGHALTITUDE, while Machinegun, Rocket and AMR belong
        // to LOWALITITUDE. Any other group maps to NONE.
        switch (_weapontype)
        {
            case TypeInfoScript.WeaponGroup.Cannon:
            case TypeInfoScript.WeaponGroup.Missile:
            case TypeInfoScript.WeaponGroup.Bomb:
                return eVehicleType.HIGHALTITUDE;
            case TypeInfoScript.WeaponGroup.Machinegun:
            case TypeInfoScript.WeaponGroup.Rocket:
            case TypeInfoScript.WeaponGroup.AMR:
                return eVehicleType.LOWALITITUDE;
            default:
                return eVehicleType.NONE;
        }
    }

    /// <summary>
    /// Matches the key case-insensitively. An unrecognised key returns a default item with the
    /// count ignored, and a null key throws NullReferenceException at ToLower.
    /// </summary>
    public CurrencyItem GetCurrencyItem(string _key, int _count)
    {
        CurrencyItem obj = new CurrencyItem();
        if (_key.ToLower() == "premium")
        {
            obj.type = eCurrencyType.PREMIUM;
            obj.value = _count;
        }
        else if (_key.ToLower() == "grind")
        {
            obj.type = eCurrencyType.GRIND;
            obj.value = _count;
        }
        else if (_key.ToLower() == "intel")
        {
            obj.type = eCurrencyType.INTEL;
            obj.value = _count;
        }
        return obj;
    }

    public Sprite GetConsumableImage(TypeInfoScript.ConsumableType _consumableType)
    {
        for (int i = 0; i < m_consumableImages.Length; i++)
        {
            // A sprite is matched when its name equals the enum name in lower case, so sprite
            // names must be lowercase. With no match, the first sprite is returned, so the array
            // must not be empty.
            if (m_consumableImages[i].name == _consumableType.ToString().ToLower())
                return m_consumableImages[i];
        }
        return m_consumableImages[0];
    }

    /// <summary>
    /// For LOWALITITUDE, checks consumable enum values 0 to 2. For any other vehicle type, checks
    /// values 51 to 53. Returns true as soon as one of them has a count above zero, and logs each
    /// count it checks.
    /// </summary>
    public bool CanShowConsumableScreen(eVehicleType _type)
    {
        if (_type == eVehicleType.LOWALITITUDE)
        {
            for (int i = 0; i < 3; i++)
            {
                Debug.Log("type : " + (TypeInfoScript.ConsumableType)i + " " + GlobalManager.Get.m_playerProfile.GetConsumableCount((TypeInfoScript.ConsumableType)i));
                if (GlobalManager.Get.m_playerProfile.GetConsumableCount((TypeInfoScript.ConsumableType)i) > 0)
                {
                    return true;
                }
            }
        }
        else
        {
            for (int i = 51; i < 54; i++)
            {
                Debug.Log("type : " + (TypeInfoScript.ConsumableType)i + " " + GlobalManager.Get.m_playerProfile.GetConsumableCount((TypeInfoScript.ConsumableType)i));
                if (GlobalManager.Get.m_playerProfile.GetConsumableCount((TypeInfoScript.ConsumableType)i) > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public Sprite GetCurrencyIcon(eCurrencyType _type)
    {
        switch (_type)
        {
            // The icon array must be ordered GRIND, PREMIUM, INTEL. Other types return null.
            case eCurrencyType.GRIND: return m_currencyIcons[0];
            case eCurrencyType.PREMIUM: return m_currencyIcons[1];
            case eCurrencyType.INTEL: return m_currencyIcons[2];
        }
        return null;
    }

    public float GetUpgradeUIValues(float val, eUprgradableProps prop)
    {
        // Accuracy is shown as 10 − value × 1000, so 0.004 displays as 6. Every other property is
        // shown as stored.
        return ((prop == eUprgradableProps.Accuracy) ? (10f - (val * 1000)) : val);        
    }

    public void IsLevelUp()
    {
        // CheckAndTriggerLevelUp is evaluated first, on every call. Popups and the ad follow only
        // when it returns true and the level is above 1.
        if (GlobalManager.Get.CheckAndTriggerLevelUp() && GlobalManager.Get.m_playerProfile.PlayerData.Level > 1)
        {
            // At level 4 the extra unlock popup is activated before the level-up popup.
            if (GlobalManager.Get.m_playerProfile.PlayerData.Level == 4)
            {
                PopupController.Instance.ActivatePopup("GrindAndTBBUnlockedPopup");
            }
            PopupController.Instance.ActivatePopup("LevelUpPopUp");
            RGAdSupportManager.ShowInterstitialAd("level_up");
        }
    }

    public int GetPurchasedWeaponMaxTier(TypeInfoScript.WeaponGroup wpgrp)
    {
        // Starts at 1, so a group with no purchased weapons, or only lower-tier ones, reports tier
        // 1.
        int UpgradeTier = 1;
        List<WeaponLoadout> wpLoads = GlobalManager.Get.m_playerProfile.GetWeaponsForType(wpgrp);
        foreach (WeaponLoadout wpLoad in wpLoads)
        {
            if (UpgradeTier < GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(wpLoad.WeaponKey).TierIndex) UpgradeTier = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(wpLoad.WeaponKey).TierIndex;
        }
        return UpgradeTier;
    }

    public bool IsRecommendationValid(TypeInfoScript.WeaponGroup type)
    {
        // AMR and Bomb never get recommendations. Other groups depend on the selected mission's
        // category: Progression, Boss and Mini_Boss allow them, while Grind, Try_Before_Buy and
        // any other category do not.
        if (type == TypeInfoScript.WeaponGroup.AMR || type == TypeInfoScript.WeaponGroup.Bomb)
        {
            return false;
        }
        switch (GlobalManager.Get.m_CurrentSelectedMission.MissionCategory)
        {
            case eMissionCategory.Progression: return true;
            case eMissionCategory.Grind: return false;
            case eMissionCategory.Try_Before_Buy: return false;
            case eMissionCategory.Boss: return true;
            case eMissionCategory.Mini_Boss: return true;
            default: return false;
        }
    }

    /// <summary>
    /// Only the mission named in m_SuggestiveMissionName is considered, and Try_Before_Buy missions
    /// never get a suggestion. Each weapon slot of the equipped vehicle matching the mission's
    /// vehicle type is inspected for an empty slot, for upgrades below the weapon's total threat
    /// rating, and for tiers.
    /// </summary>
    public eSuggestivePopType IsSuggestivePopToShow(string missionkey)
    {
        bool isMissionFailedCurrent = false;
        bool isloadoutEmpty = false;
        bool isTierGreater = true;

        if (missionkey != GlobalManager.Get.m_SuggestiveMissionName)
        {
            return eSuggestivePopType.None;
        }

        if (GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetMissionForKey(missionkey).MissionCategory == eMissionCategory.Try_Before_Buy)
        {
            return eSuggestivePopType.None;
        }
        List<WeaponSlotData> wps = null;
        // The vehicle type decides whether the equipped LOWALITITUDE or HIGHALTITUDE vehicle's
        // slots are inspected.
        eVehicleType type = GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetMissionForKey(missionkey).RequiredVehicle;
        if (type == eVehicleType.LOWALITITUDE)
        {
            wps = GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(GlobalManager.Get.m_playerProfile.EquippedLAVehicle.VehicleKey).WeaponsSlots;
        }
        else
        {
            wps = GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(GlobalManager.Get.m_playerProfile.EquippedHAVehicle.VehicleKey).WeaponsSlots;
        }

        for (int index = 0; index < wps.Count; index++)
        {
            WeaponLoadout wpLoad = GlobalManager.Get.m_playerProfile.GetEquippedWeaponOfType(wps[index].MyWeaponType);
            // A slot type with no equipped weapon marks the loadout as empty. That slot skips the
            // other checks.
            if (wpLoad == null)
            {
                isloadoutEmpty = true;
                continue;
            }

            int index1 = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(wpLoad.WeaponKey, GlobalManager.Get.m_playerProfile.GetWeaponLoadoutForKey(wpLoad.WeaponKey).WeaponUpgrades.AllUpgrades).ThreatRating;
            WeaponData data = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(wpLoad.WeaponKey);
            int index2 = data.GetTotalThreatRatingForWeapon();

            // A threat rating with the current upgrades that differs from
            // GetTotalThreatRatingForWeapon sets isMissionFailedCurrent, meaning upgrade headroom
            // remains for this weapon.
            if (index1 != index2)
            {
                isMissionFailedCurrent = true;
            }

            // Any non-AMR, non-Bomb weapon whose tier is below the selected tier clears
            // isTierGreater, which blocks every suggestion.
            if (wps[index].MyWeaponType != TypeInfoScript.WeaponGroup.AMR && wps[index].MyWeaponType != TypeInfoScript.WeaponGroup.Bomb && data.TierIndex < GlobalManager.Get.m_currentSeledtedTier)
            {
                isTierGreater = false;
            }
        }
        // The repeat count must equal a threshold exactly. With defaults, 2 can give
        // UpgradeWarning. 3 gives a weapon warning for an empty slot (AMR for LOWALITITUDE, Bomb
        // otherwise), or UpgradeWarning otherwise, and 4 gives None.
        if (GlobalManager.Get.m_SuggestiveMissionRepeatCnt == NLosses && isMissionFailedCurrent && isTierGreater)
        {
            return eSuggestivePopType.UpgradeWarning;
        }
        else if (GlobalManager.Get.m_SuggestiveMissionRepeatCnt == NLosses + ZLosses && (isTierGreater))
        {
            if (isloadoutEmpty)
            {
                if (type == eVehicleType.LOWALITITUDE)
                {
                    return eSuggestivePopType.WeaponWarning_AMR;
                }
                else
                {
                    return eSuggestivePopType.WeaponWarning_Bomb;
                }
            }
            else if (isMissionFailedCurrent)
            {
                return eSuggestivePopType.UpgradeWarning;
            }
        }
        return eSuggestivePopType.None;
    }

    public bool CheckForAllClusterComplete(int _tierIndex)
    {
        // Both conditions must hold: the player's current cluster has reached the tier's
        // ClusterCount, and the completed-mission check for Progression passes at that count.
        return (GlobalManager.Get.m_playerProfile.GetCurrentClusterForTier(_tierIndex) >= GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetTierForIndex(_tierIndex).ClusterCount
            && GlobalManager.Get.CheckCompletedMissionsOfPlayer(eMissionCategory.Progression, _tierIndex, GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetTierForIndex(_tierIndex).ClusterCount));
    }

    public void EnableDisableNonInteractivePanel(bool _enableDisable)
    {
        m_nonInteractiveTansparentPanel.SetActive(_enableDisable);
    }

    /// <summary>
    /// For each owned weapon and each property other than None that has a pending upgrade,
    /// registers a one-second timer. The key is the weapon notification type, "|", then
    /// "weaponKey,upgradeKey,property", so WeaponUpgradeComplete can parse it back.
    /// </summary>
    void RegisterPlayerOwnedWeaponUpgradeKeys()
    {
        for (int h = 0; h < GlobalManager.Get.m_playerProfile.OwnedWeapons.Count; h++)
        {
            foreach (eUprgradableProps type in Enum.GetValues(typeof(eUprgradableProps)))
            {
                if (type != eUprgradableProps.None)
                {
                    if (GlobalManager.Get.m_playerProfile.OwnedWeapons[h].PendingWeaponUpgrades.AllUpgrades[(int)type] != null && GlobalManager.Get.m_playerProfile.OwnedWeapons[h].PendingWeaponUpgrades.AllUpgrades[(int)type] != string.Empty)
                    {
                        string temp = GlobalManager.Get.m_playerProfile.OwnedWeapons[h].WeaponKey + "," + GlobalManager.Get.m_playerProfile.OwnedWeapons[h].PendingWeaponUpgrades.AllUpgrades[(int)type] + "," + type;
                        AsyncController.Instance.m_timeManager.RegisterTimeEvent(LocalPushNotificationManager.Type.Weapon + "|" + temp, WeaponUpgradeComplete, TimerManager.eUnitType.SECONDS, 1f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when a progress entry for the tier and cluster has exactly the given number of
    /// completed missions in that cluster and the selected mission is Progression. A count above
    /// the target does not match.
    /// </summary>
    public bool CheckCompletedClusterMissions(int _tierIndex, int _noOfMissionsToCheck, int _clusterIndexToCompare)
    {
        for (int i = 0; i < GlobalManager.Get.m_playerProfile.MissionProgressList.Count; i++)
        {
            if (GlobalManager.Get.m_playerProfile.MissionProgressList[i].TierIndex == _tierIndex && GlobalManager.Get.m_playerProfile.MissionProgressList[i].ClusterIndex == _clusterIndexToCompare)
            {
                int compMissionCount = GetCompletedMissionsOfCluster(_tierIndex, GlobalManager.Get.m_playerProfile.MissionProgressList[i].ClusterIndex);
                if (compMissionCount == _noOfMissionsToCheck && GlobalManager.Get.m_CurrentSelectedMission.MissionCategory == eMissionCategory.Progression)
                {
                    Debug.LogError(" GlobalManager.Get.m_playerProfile.MissionProgressList[0].CompletedMissions.Count " + GlobalManager.Get.m_playerProfile.MissionProgressList[i].CompletedMissions.Count);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Counts completed mission keys whose mission data lies in the cluster, over every progress
    /// entry of that tier and cluster. If several entries match, their counts are added together.
    /// </summary>
    public int GetCompletedMissionsOfCluster(int _tierIndex, int _clusterIndex)
    {
        int count = 0;
        for (int i = 0; i < GlobalManager.Get.m_playerProfile.MissionProgressList.Count; i++)
        {
            if (GlobalManager.Get.m_playerProfile.MissionProgressList[i].TierIndex == _tierIndex && GlobalManager.Get.m_playerProfile.MissionProgressList[i].ClusterIndex == _clusterIndex)
            {
                for (int j = 0; j < GlobalManager.Get.m_playerProfile.MissionProgressList[i].CompletedMissions.Count; j++)
                {
                    MissionData data = GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetMissionForKey(GlobalManager.Get.m_playerProfile.MissionProgressList[i].CompletedMissions[j]);
                    if (data.ClusterIndex == _clusterIndex)
                    {
                        count++;
                    }
                }
            }
        }
        return count;
    }

    public Sprite GetIconByMissionCategory(eMissionCategory _missionCategory, TypeInfoScript.WeaponGroup _weaponType = TypeInfoScript.WeaponGroup.None, int _tierIndex = 1)
    {
        switch (_missionCategory)
        {
            case eMissionCategory.Progression:
                return m_progressionIcon;
            case eMissionCategory.Grind:
                return m_grindIcon;
            case eMissionCategory.Try_Before_Buy:
                // A Try_Before_Buy mission with no weapon type shows the consumable icon.
                // Otherwise it shows the weapon class icon's sprite.
                if (_weaponType == TypeInfoScript.WeaponGroup.None)
                    return m_tbbConsumableIcon;
                else
                    return GetWeaponClassIcon(_weaponType).sprite;
            case eMissionCategory.Boss:
                // Boss and Mini_Boss use the tier icon, which exists only for tiers 1 to 3. Other
                // tiers give null.
                return GetTierIconByTierIndex(_tierIndex);
            case eMissionCategory.Mini_Boss:
                return GetTierIconByTierIndex(_tierIndex);
            default:
                return null;
        }
    }

    Sprite GetTierIconByTierIndex(int _tierIndex)
    {
        switch (_tierIndex)
        {
            case 1:
                return m_bossTier1Icon;
            case 2:
                return m_bossTier2Icon;
            case 3:
                return m_bossTier3Icon;
        }
        return null;
    }

    /// <summary>
    /// Returns the first entry matching the category, substituting the consumable size for a
    /// Try_Before_Buy mission with no weapon type. With no matching entry, the result is 50×50.
    /// </summary>
    public Vector2 GetDimensionsForMissionIcon(eMissionCategory _missionCategory, TypeInfoScript.WeaponGroup _weaponType = TypeInfoScript.WeaponGroup.None)
    {
        for (int i = 0; i < m_missionIconDimensions.Count; i++)
        {
            if (m_missionIconDimensions[i].m_missionType == _missionCategory)
            {
                if (_missionCategory == eMissionCategory.Try_Before_Buy && _weaponType == TypeInfoScript.WeaponGroup.None)
                    return m_consumableTBBIconDimen;
                else
                    return m_missionIconDimensions[i].m_iconDimensions;
            }
        }
        return new Vector2(50, 50);
    }

    public Sprite GetUpgradePopertyIcon(eUprgradableProps _upgradeProp)
    {
        // Returns null when no entry matches the property.
        for (int i = 0; i < m_upgradePropAndIcons.Count; i++)
        {
            if (m_upgradePropAndIcons[i].m_upgradeProperty == _upgradeProp)
            {
                return m_upgradePropAndIcons[i].m_upgradePropertyIcon;
            }
        }
        return null;
    }

    public string GetUpgradeName(eUprgradableProps _m_weaponUpgradeType)
    {
        // None and any unlisted property return null. The other properties map to their own "key_"
        // localization entries.
        switch (_m_weaponUpgradeType)
        {
            case eUprgradableProps.Accuracy:
                return ScriptLocalization.Get("key_Accuracy");
            case eUprgradableProps.AreaOfEffect:
                return ScriptLocalization.Get("key_AreaOfEffect");
            case eUprgradableProps.ClipSize:
                return ScriptLocalization.Get("key_ClipSize");
            case eUprgradableProps.Critical:
                return ScriptLocalization.Get("key_Critical");
            case eUprgradableProps.Damage:
                return ScriptLocalization.Get("key_Damage");
            case eUprgradableProps.Overheat:
                return ScriptLocalization.Get("key_Overheat");
            case eUprgradableProps.ReloadTime:
                return ScriptLocalization.Get("key_ReloadTime");
            case eUprgradableProps.None:
                return null;
            default:
                return null;
        }
    }

    /// <summary>
    /// Collects the last upgrade key of each upgrade table whose type the weapon supports. It then
    /// counts loadout slots holding one of those keys, and returns true when that count equals the
    /// number of supported properties. Example: Damage and Accuracy both at their final key give 2
    /// of 2, so the result is true. A weapon with no properties gives 0 of 0, which is also true.
    /// </summary>
    public bool CheckForMaxedUpgrade(WeaponLoadout WeaponLoadOutForUpgrades)
    {
        int count = 0;
        List<string> MaxedWeaponUpgradeKeys = new List<string>();
        WeaponData wd = GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(WeaponLoadOutForUpgrades.WeaponKey);
        List<eUprgradableProps> eups = wd.GetAllPropertyTypesForWeapon();
        List<WeaponUpgrades> weaponUpgradesList = new List<WeaponUpgrades>();
        weaponUpgradesList.Add(wd.DamageUpgrades);
        weaponUpgradesList.Add(wd.AccuracyUpgrades);
        weaponUpgradesList.Add(wd.AOEUpgrades);
        weaponUpgradesList.Add(wd.OverheatUpgrades);
        weaponUpgradesList.Add(wd.CriticalUpgrades);
        weaponUpgradesList.Add(wd.ReloadTimeUpgrades);
        weaponUpgradesList.Add(wd.ClipSizeUpgrades);
        for (int a = 0; a < eups.Count; a++)
        {
            for (int b = 0; b < weaponUpgradesList.Count; b++)
            {
                if (weaponUpgradesList[b].MyType == eups[a])
                {
                    MaxedWeaponUpgradeKeys.Add(weaponUpgradesList[b].m_upgradeData[weaponUpgradesList[b].m_upgradeData.Count - 1].Key);
                }
            }
        }
        for (int i = 0; i < WeaponLoadOutForUpgrades.WeaponUpgrades.AllUpgrades.Length; i++)
        {
            if (!string.IsNullOrEmpty(WeaponLoadOutForUpgrades.WeaponUpgrades.AllUpgrades[i]))
            {
                for (int j = 0; j < MaxedWeaponUpgradeKeys.Count; j++)
                {
                    if (MaxedWeaponUpgradeKeys[j] == WeaponLoadOutForUpgrades.WeaponUpgrades.AllUpgrades[i])
                    {
                        count++;
                    }
                }
            }
        }
        if (count == eups.Count)
        {
            return true;
        }
        return false;
    }

    public void ShowDiscount(PaidObjectData _object, OffertagHandler _offerTag)
    {

        // Nothing is done without a paid object, a loaded item collection and a pricing item for
        // the object's key.
        if (_object == null || GlobalManager.ItemCollection == null)
            return;

        var item = GlobalManager.ItemCollection.GetItem(_object.Key);

        if (item == null)
            return;

        string r_tag = UtilityClass.GetItemText(item, true);
        string s_tag = UtilityClass.GetItemText(item, false);


        // Priority: an active discount whose offer has started shows a countdown, then the text
        // from GetItemText(item, true), then the text from GetItemText(item, false). If none
        // applies, no branch hides the tag, so it keeps its previous active state.
        if (_object.IsItemOnDiscount() && UtilityClass.HasOfferStarted(item))
        {
            _offerTag.gameObject.SetActive(true);
            _offerTag.SetTimerValue(UtilityClass.GetTimeLeftInOffer(item));
        }
        else if (r_tag != null)
        {
            _offerTag.gameObject.SetActive(true);
            _offerTag.SetOffer(r_tag, false);
        }
        else if (s_tag != null)
        {
            _offerTag.gameObject.SetActive(true);
            _offerTag.SetOffer(s_tag, false);
        }
        return;
    }
}
