/*
 * Builds the pre-mission screen where the player picks consumables for the current vehicle, then
 * launches the mission. On enable, SetupConsumables instantiates one grid entry per consumable
 * type for the vehicle's altitude class and resets the selection counter. Button toggles an entry,
 * keeps the selected entries in m_activeList up to the vehicle's slot count, and re-locks or
 * unlocks the rest. OnAttack copies the selected types into GlobalManager, waits for the cinematic
 * clips to load and plays the takeoff clip; the clip's end event then loads the mission level.
 * Tutorial states and try-before-buy missions hide the attack button, buy buttons or entries at
 * several of these steps.
 */
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConsumableEquipScreen : BaseUIController
{
    /// <summary>
    /// Cleared together with hiding the record button each time the screen is enabled, so every
    /// visit starts with recording off.
    /// </summary>
    private bool m_isRecordingBtnOn;
    public Color m_recordBtnDisableColor;
    public Color m_recordBtnEnableColor;
    public Button m_recordButton;
    public Text m_recordBtnText;
    public Image m_recordBtnImage;
    public GameObject m_consumable;
    public GameObject m_grid;
    public GameObject m_textFTUE;
    public GameObject m_infoContainer;
    public Text m_infoHeading;
    public Text m_infoBody;
    public Text m_capacityCount;
    public Text m_vehicleName;
    public Text m_threatRating;
    public Text m_halaLabel;
    public Text m_selectedConsumableCount;

    /// <summary>
    /// Grid GameObjects currently selected, in the order they were picked. SetupConsumables creates
    /// it and OnDisable sets it to null, so it exists only between those two calls.
    /// </summary>
    List<GameObject> m_activeList;
    /// <summary>
    /// Every entry spawned into the grid, whether selected or not. Button walks it to refresh which
    /// entries can still be picked.
    /// </summary>
    List<ConsumableSelectController> m_spawnedConsumables;
    /// <summary>
    /// Slot count captured at setup and used only for the "selected/total" label. CanSelectAnother
    /// reads the live slot count from GlobalManager instead.
    /// </summary>
    int m_totalConsumableCount;
    public GameObject m_AttackButton;

    public CinematicController m_CinematicController;
    /// <summary>
    /// Set by OnAttack; Update only writes it to the log.
    /// </summary>
    bool m_AttackPressed;
    /// <summary>
    /// Guards OnAttack so the takeoff coroutine is started once even if Attack is pressed again.
    /// </summary>
    bool m_TakingOff;
    bool m_ShouldRecordVideo;

    public override void Awake()
    {
        // Created before base.Awake so the list exists before anything else runs, including
        // OnEnable, which adds to it.
        m_spawnedConsumables = new List<ConsumableSelectController>();
        base.Awake();
        // Loads the mission level when a cinematic ends. OnDestroy removes this handler so the
        // cinematic controller does not keep calling a destroyed screen.
        m_CinematicController.CinematicEndEventList += CinematicEnded;
    }

    private void OnDestroy()
    {
        m_CinematicController.CinematicEndEventList -= CinematicEnded;
    }

    private void CheckForRecordedVideoShare()
    {
        m_isRecordingBtnOn = false;
        m_recordButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets up the consumables and the tutorial state when the menu is enabled
    /// </summary>
    public override void OnEnable()
    {
        // Resets the record state before the grid is built. Back-key override is set so Update
        // intercepts Escape while this screen is shown.
        CheckForRecordedVideoShare();
        Mainscript.OverrideBackKey = true;
        m_CinematicController.gameObject.SetActive(true);
        // Runs before base.OnEnable, so the grid and the "0/N" label are ready before the base
        // class shows the screen.
        SetupConsumables();
        base.OnEnable();
        if (TutorialManager.Get != null)
        {
            // In these tutorial steps scrolling is frozen and Attack is hidden. Button shows
            // Attack again once a consumable is picked during S4_CONSUMABLE.
            if(TutorialManager.Get.CurrentState() == TutorialManager.TutorialState.S4_CONSUMABLE || TutorialManager.Get.CurrentState() == TutorialManager.TutorialState.S4_MAPSCREEN_MSG_1_HIDE)
            {
                m_grid.GetComponentInParent<ScrollRect>().enabled = false;
                m_AttackButton.SetActive(false);
            }
        }
        if (m_uiManagerRef)
        {
            m_uiManagerRef.m_headerRef.globalNavigationObj.SetActive(false);
        }
        // A try-before-buy mission with a consumable to try shows the hint text and hides Attack.
        // Button restores Attack as soon as at least one entry is selected.
        if(GlobalManager.Get.m_CurrentSelectedMission.MissionCategory == eMissionCategory.Try_Before_Buy)
        {
            if(GlobalManager.Get.m_CurrentSelectedMission.ConsumableToTry)
            {
                m_textFTUE.SetActive(true);
                m_AttackButton.SetActive(false);
            }
        }
    }

    public override void OnDisable()
    {
        Mainscript.OverrideBackKey = false;
        // Walks the children backwards because DestroyImmediate removes each child from the parent
        // at once, which shifts later indices. A forward loop would skip every other child.
        for (int i = m_grid.transform.childCount - 1; i >= 0; --i)
        {
            DestroyImmediate(m_grid.transform.GetChild(i).gameObject);
        }
        m_activeList.Clear();
        m_spawnedConsumables.Clear();
        // Dropped here so SetupConsumables creates a fresh list on the next enable.
        m_activeList = null;
        base.OnDisable();
    }

    public override void Start()
    {
        base.Start();

        // The suggestion popup is considered only if the UI manager has not shown one yet and the
        // mission was not aborted.
        if(!m_uiManagerRef.m_isSuggestivePopupShown && !GlobalManager.Get.m_IsAbortedMission)
         {
            CheckForSuggestivePopup();
        }
    }

    /// <summary>
    /// Dynamically adds the correct consumables to the UI
    /// </summary>
    void SetupConsumables()
    {
        VehicleData planeData = GlobalManager.Get.m_inGamePlayerVehicle;

        if (planeData != null)
        {
            m_activeList = new List<GameObject>();

            // Example: with 2 slots, the capacity text is formatted with 2 and the selection label
            // starts at "0/2".
            m_totalConsumableCount = planeData.ConsumableSlotCount;

            m_capacityCount.text = string.Format(ScriptLocalization.Get("key_cosumableMsg_1"), planeData.ConsumableSlotCount);

            m_vehicleName.text = ScriptLocalization.Get(planeData.Name);

            m_threatRating.text = ScriptLocalization.Get("key_power") + SingletonManager<ColorManager>.Get.SetColor(SingletonManager<ColorManager>.Get.White_Color,planeData.ThreatRating.ToString());

            m_selectedConsumableCount.text = ("0" + "/" + planeData.ConsumableSlotCount.ToString());

            bool m_IsMainMissionTut = false;
            // Depends on the tutorial enum order: every state from S4_CONSUMABLE up to, but not
            // including, S4_CONSUMABLE_SELECTED counts as the main-mission consumable step.
            if (TutorialManager.Get != null && TutorialManager.Get.CurrentState() >= TutorialManager.TutorialState.S4_CONSUMABLE && TutorialManager.Get.CurrentState()<TutorialManager.TutorialState.S4_CONSUMABLE_SELECTED)
            {
                m_IsMainMissionTut = true;
            }
            if (planeData.MyType == eVehicleType.LOWALITITUDE)
            {
                m_halaLabel.text = ScriptLocalization.Get("key_lowaltitude");
                // Low-altitude vehicles use consumable enum values 2, 1, 0. The countdown places
                // value 2 first in the grid.
                for (int i = 2; i > -1; --i)
                {
                    #region Tutorial
                    // During the tutorial step, types the player has none of are left out of the
                    // grid so only usable entries appear.
                    if (m_IsMainMissionTut && GlobalManager.Get.m_playerProfile.GetConsumableCount((TypeInfoScript.ConsumableType)i) <= 0)
                    {
                        continue;
                    }
                    #endregion
                    else
                    {
                        GameObject consObj = Instantiate(m_consumable);
                        consObj.SetActive(true);
                        consObj.transform.SetParent(m_grid.transform, false);

                        ConsumableSelectController consController = consObj.GetComponent<ConsumableSelectController>();
                        consController.m_consumableImage.sprite = m_uiManagerRef.GetConsumableImage((TypeInfoScript.ConsumableType)i);
                        consController.m_name.text = ScriptLocalization.Get("key_consumable_" + ((TypeInfoScript.ConsumableType)i).ToString());
                        consController.m_imageBG.color = ColorManager.GetColorForConusmableType((TypeInfoScript.ConsumableType)i);
                        consController.m_outerImg.color = ColorManager.GetColorForActiveConusmableType((TypeInfoScript.ConsumableType)i);
                        consController.m_activeRing.color = ColorManager.GetColorForActiveConusmableType((TypeInfoScript.ConsumableType)i);

                        consController.m_consumableDesc.text = ScriptLocalization.Get(GetDescForConsumable((TypeInfoScript.ConsumableType)i));

                        consController.m_count.text = GlobalManager.Get.m_playerProfile.GetConsumableCount((TypeInfoScript.ConsumableType)i).ToString();
                        consController.m_myType = (TypeInfoScript.ConsumableType)i;
                        // Lets the entry ask this screen whether a slot is still free.
                        consController.m_canActivateDel += CanSelectAnother;

                        // Selectability comes from the profile's real stock. CheckForTBBConsumable
                        // may then overwrite the count text, and Button later judges stock from
                        // that text.
                        if (GlobalManager.Get.m_playerProfile.GetConsumableCount((TypeInfoScript.ConsumableType)i) <= 0)
                            consController.SetToNonSelectable();
                        else consController.SetSelectable();

                        // In the low-altitude branch the buy button is hidden both in try missions
                        // and during the tutorial step.
                        if (!GlobalManager.Get.m_CurrentSelectedMission.ConsumableToTry && !m_IsMainMissionTut)
                        {
                            consController.SetUpBuyButton();
                        }
                        else
                        {
                            consController.HideBuyButton();
                        }

                        m_spawnedConsumables.Add(consController);

                        CheckForTBBConsumable(consController);
                    }
                }
            }
            else
            {
                m_halaLabel.text = ScriptLocalization.Get("key_highaltitude");
                // High-altitude vehicles use consumable enum values 53, 52, 51, in that order.
                for (int i = 53; i > 50; --i)
                {
                    #region Tutorial
                    if (m_IsMainMissionTut && GlobalManager.Get.m_playerProfile.GetConsumableCount((TypeInfoScript.ConsumableType)i) <= 0)
                    {
                        continue;
                    }
                    #endregion
                    else
                    {
                        GameObject consObj = Instantiate(m_consumable);
                        consObj.SetActive(true);
                        consObj.transform.SetParent(m_grid.transform, false);

                        ConsumableSelectController consController = consObj.GetComponent<ConsumableSelectController>();
                        consController.m_consumableImage.sprite = m_uiManagerRef.GetConsumableImage((TypeInfoScript.ConsumableType)i);
                        consController.m_name.text = ScriptLocalization.Get("key_consumable_" + ((TypeInfoScript.ConsumableType)i).ToString());
                        consController.m_imageBG.color = ColorManager.GetColorForConusmableType((TypeInfoScript.ConsumableType)i);
                        consController.m_outerImg.color = ColorManager.GetColorForActiveConusmableType((TypeInfoScript.ConsumableType)i);
                        consController.m_activeRing.color = ColorManager.GetColorForActiveConusmableType((TypeInfoScript.ConsumableType)i);
                        consController.m_count.text = GlobalManager.Get.m_playerProfile.GetConsumableCount((TypeInfoScript.ConsumableType)i).ToString();
                        consController.m_myType = (TypeInfoScript.ConsumableType)i;

                        consController.m_consumableDesc.text = ScriptLocalization.Get(GetDescForConsumable((TypeInfoScript.ConsumableType)i));

                        consController.m_canActivateDel += CanSelectAnother;

                        if (GlobalManager.Get.m_playerProfile.GetConsumableCount((TypeInfoScript.ConsumableType)i) <= 0)
                            consController.SetToNonSelectable();
                        else consController.SetSelectable();
                        // In this branch only ConsumableToTry decides whether the buy button is
                        // shown. The tutorial flag only filters out entries.
                        if(!GlobalManager.Get.m_CurrentSelectedMission.ConsumableToTry)
                        {
                            consController.SetUpBuyButton();
                        }
                        else
                        {
                            consController.HideBuyButton();
                        }

                        m_spawnedConsumables.Add(consController);

                        CheckForTBBConsumable(consController);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Judges stock from the displayed count text, not from the profile. This way the
    /// try-before-buy override is respected. An empty string, "0" or a single space count as none.
    /// </summary>
    bool CheckConsumableCountZero(ConsumableSelectController _controller)
    {
        bool consumableNoSelect = false;
        if (_controller.m_count.text == string.Empty || _controller.m_count.text == "0" || _controller.m_count.text == " ")
        {
            consumableNoSelect = true;
        }

        return consumableNoSelect;
    }

    /// <summary>
    /// Can Select Another consumable?
    /// </summary>
    public bool CanSelectAnother()
    {
        // Example: with 2 slots, 1 selected gives true and 2 selected gives false. Unlike the
        // label, it reads the vehicle's current slot count.
        return m_activeList.Count < GlobalManager.Get.m_inGamePlayerVehicle.ConsumableSlotCount;
    }

    /// <summary>
    /// Update TBB Count
    /// </summary>
    void CheckForTBBConsumable(ConsumableSelectController _controller)
    {
        // In a try-before-buy mission with a consumable to try, the displayed count is replaced.
        // The consumable being tried shows the trial amount from GlobalManager, and every other
        // type shows 1.
        if (GlobalManager.Get.m_CurrentSelectedMission.MissionCategory == eMissionCategory.Try_Before_Buy)
        {
            if (GlobalManager.Get.m_CurrentSelectedMission.ConsumableToTry)
            {
                if (GlobalManager.Get.IsActiveConsumable(_controller.m_myType))
                {
                    _controller.m_count.text = "" + GlobalManager.Get.TBBActiveConsumableCount;
                }
                else
                {
                    _controller.m_count.text = "" + 1;
                }
            }
        }
    }

    /// <summary>
    /// Called by a grid entry with its own GameObject. It toggles that entry, updates the counter
    /// label and attack button, and refreshes all other entries.
    /// </summary>
    public void Button(GameObject _controller)
    {
        // Once the tutorial has moved to S4_CONSUMABLE_SELECTED the selection is frozen and clicks
        // are ignored.
        if (TutorialManager.Get != null && TutorialManager.Get.CurrentState() == TutorialManager.TutorialState.S4_CONSUMABLE_SELECTED)
            return;

        AudioController.Instance.PlayUISound("button_click");

        ConsumableSelectController consController = _controller.GetComponent<ConsumableSelectController>();

        if(null != consController)
        {
            // Deselecting always succeeds and frees a slot.
            if (consController.m_currentlySelected)
            {
                consController.ToggleActive();
                if (m_activeList.Contains(_controller))
                    m_activeList.Remove(_controller);
            }
            else
            {
                if (CanSelectAnother())
                {
                    // An entry showing zero stock is not toggled. The tutorial still advances
                    // below, because that check sits only inside the free-slot branch.
                    if (!CheckConsumableCountZero(consController))
                    {
                        consController.ToggleActive();
                        m_activeList.Add(_controller);
                    }

                    if (TutorialManager.Get != null && TutorialManager.Get.CurrentState() == TutorialManager.TutorialState.S4_CONSUMABLE)
                    {
                        m_AttackButton.SetActive(true);
                        TutorialManager.Get.SetNextState();
                    }
                }
            }

            // Example: 1 selected on a 2-slot vehicle gives "1/2".
            m_selectedConsumableCount.text = (m_activeList.Count.ToString() + "/" + m_totalConsumableCount.ToString());

            if(GlobalManager.Get.m_CurrentSelectedMission.MissionCategory == eMissionCategory.Try_Before_Buy)
            {
                if(GlobalManager.Get.m_CurrentSelectedMission.ConsumableToTry)
                {
                    // In try missions Attack stays available only while at least one consumable is
                    // chosen.
                    if(m_activeList.Count > 0)
                    {
                        m_AttackButton.SetActive(true);
                        m_textFTUE.SetActive(false);
                    }
                    else
                    {
                        m_textFTUE.SetActive(true);
                        m_AttackButton.SetActive(false);
                    }
                }
            }

            // Example: with 2 slots and 2 selected, every unselected entry becomes non-selectable.
            // Deselecting one reopens those that still show stock.
            foreach (ConsumableSelectController controller in m_spawnedConsumables)
            {
                if (!controller.m_currentlySelected)
                {
                    if (CheckConsumableCountZero(controller) || m_activeList.Count >= GlobalManager.Get.m_inGamePlayerVehicle.ConsumableSlotCount)
                        controller.SetToNonSelectable();
                    else controller.SetSelectable();
                }
            }
        }
    }

    /// <summary>
    /// Any clip's end loads the selected mission level; the clip id is not checked.
    /// </summary>
    void CinematicEnded(CinematicController.CinematicConfiguration.ClipID clipid)
    {
        m_uiManagerRef.LoadLevel(GlobalManager.Get.m_CurrentSelectedMission.LevelToLoad,false);

    }

    public void OnAttack()
    {
        m_AttackPressed = true;
        // Keeps the back key intercepted by Update during takeoff.
        Mainscript.OverrideBackKey = true;
        if (TutorialManager.Get != null)
        {
            // Advances the tutorial unless it is in one of these later or completed states.
            if (TutorialManager.Get.CurrentState() != TutorialManager.TutorialState.S5_GO_TO_MISSION && TutorialManager.Get.CurrentState() != TutorialManager.TutorialState.S5_REWARDS_5 && TutorialManager.Get.CurrentState() != TutorialManager.TutorialState.TUTORIAL_COMPLETED && TutorialManager.Get.CurrentState() != TutorialManager.TutorialState.S6_REWARD_6 && TutorialManager.Get.CurrentState() != TutorialManager.TutorialState.PVE_ENDS)
            {
                TutorialManager.Get.SetNextState();
            }
			// Checked after SetNextState, so it tests the state just entered.
			if (TutorialManager.Get.CurrentState () == TutorialManager.TutorialState.S4_GO_TO_MISSION) {
				TutorialManager.Get.SendRGA ("FTUE_4", "Attack");
			}
        }
        AudioController.Instance.PlayUISound("button_click");

        // Rebuilt from scratch on each press, so the equipped list matches the current selection
        // in the order it was picked.
        GlobalManager.Get.m_equippedConsumables = new List<TypeInfoScript.ConsumableType>();
        if (null != m_activeList)
        {
            for (int i = 0; i < m_activeList.Count; ++i)
            {
                GlobalManager.Get.m_equippedConsumables.Add(m_activeList[i].GetComponent<ConsumableSelectController>().m_myType);
            }
        }

        if (!m_TakingOff)
        {
            m_TakingOff = true;
            StartCoroutine(StartTakeOffAnimation());
        }
    }

    IEnumerator StartTakeOffAnimation()
    {
        // Waits frame by frame until the cinematic controller reports its clips loaded.
        yield return new WaitUntil(() =>
        {
            bool b = true;
            return m_CinematicController.ClipsLoaded == b;
        });

        // Unloading unused assets runs as a separate coroutine, alongside the cinematic.
        StartCoroutine(removeUnusedAssets());
        m_CinematicController.StartCinematic(CinematicController.CinematicConfiguration.ClipID.TAKEOFF);
        // Waits for the end of the frame in which the cinematic starts before turning off the
        // canvas camera.
        yield return new WaitForEndOfFrame();
        m_uiManagerRef.m_mainCanvas.worldCamera.enabled = false;
    }

	public IEnumerator removeUnusedAssets(){
		yield return new WaitForEndOfFrame ();
		var unload = Resources.UnloadUnusedAssets ();
		// Polls the unload operation once per frame until it finishes.
		while (!unload.isDone)
			yield return null;
		yield return new WaitForEndOfFrame ();
        Debug.LogError("mm scene to load1=" + GlobalManager.Get.m_CurrentSelectedMission.LevelToLoad);
    }

    private void Update()
    {
        // Escape never leaves this screen. During the tutorial, or when no popup is open, a toast
        // with the blocked-back message appears; otherwise the top popup is closed.
        if (Mainscript.OverrideBackKey == true && Input.GetKeyUp(KeyCode.Escape))
        {
            Debug.LogWarning("Consumable backkey");
            if (TutorialManager.Get != null && TutorialManager.Get.CurrentState() < TutorialManager.TutorialState.TUTORIAL_COMPLETED)
            {
                Debug.LogError("#### trying to start google native popup");
                ZalreLia.Utilities.AndroidUtil.ShowToast(ScriptLocalization.Get("key_backkey_block"), ZalreLia.Utilities.ToastDuration.Short, ZalreLia.Utilities.ToastPosition.Bottom);
            }
            else
            {
                if(PopupController.Instance.popUpHistory.Count > 0)
                {
                    Debug.LogWarning("Consumable backkey pop up disable");
                    PopupController.Instance.DeactivatePopup();
                }
                else
                {
                    Debug.LogWarning("Consumable backkey m_AttackPressed " + m_AttackPressed);
                    Debug.LogWarning("Consumable backkey m_AttackPressed " + m_AttackPressed);
                    Debug.LogError("#### trying to start google native popup");
                    ZalreLia.Utilities.AndroidUtil.ShowToast(ScriptLocalization.Get("key_backkey_block"), ZalreLia.Utilities.ToastDuration.Short, ZalreLia.Utilities.ToastPosition.Bottom);
                }
            }
        }
    }

    /// <summary>
    /// Maps each of the six handled consumable types to its description localization key. Any other
    /// type yields null.
    /// </summary>
    private string GetDescForConsumable(TypeInfoScript.ConsumableType _type)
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

        }

        return null;
    }

    void CheckForSuggestivePopup()
    {
        // Asks the UI manager which suggestion applies to this mission. For types not listed
        // below, no popup is shown.
        eSuggestivePopType _type = m_uiManagerRef.IsSuggestivePopToShow(GlobalManager.Get.m_CurrentSelectedMission.Key);

        switch (_type)
        {
            case eSuggestivePopType.UpgradeWarning:
                SuggestiveSystemPopup sspopup = (PopupController.Instance.ActivatePopup("SuggestiveSystemPopup") as SuggestiveSystemPopup);
                // The upgrade warning passes true with the Bomb group. The two weapon warnings
                // pass false with their own group.
                sspopup.SetPopupInfo(true, TypeInfoScript.WeaponGroup.Bomb);
                break;
            case eSuggestivePopType.WeaponWarning_AMR:
                SuggestiveSystemPopup sspopup_AMR = (PopupController.Instance.ActivatePopup("SuggestiveSystemPopup") as SuggestiveSystemPopup);
                sspopup_AMR.SetPopupInfo(false, TypeInfoScript.WeaponGroup.AMR);
                break;
            case eSuggestivePopType.WeaponWarning_Bomb:
                SuggestiveSystemPopup sspopup_Bomb = (PopupController.Instance.ActivatePopup("SuggestiveSystemPopup") as SuggestiveSystemPopup);
                sspopup_Bomb.SetPopupInfo(false, TypeInfoScript.WeaponGroup.Bomb);
                break;

        }
    }

    /// <summary>
    /// Shows or hides the record icon and gives the button text and graphic the matching enabled or
    /// disabled color.
    /// </summary>
    private void RecordButtonEnableDisable(bool _enableDisable)
    {
        m_recordBtnImage.gameObject.SetActive(_enableDisable);

        if (_enableDisable)
        {
            var clr = m_recordBtnEnableColor;
            m_recordBtnText.color = clr;
            m_recordButton.targetGraphic.color = clr;
        }
        else
        {            
            var clr = m_recordBtnDisableColor;
            m_recordBtnText.color = clr;
            m_recordButton.targetGraphic.color = clr;
        }
    }

    /// <summary>
    /// Flips the record choice and mirrors it into the icon and m_isRecordingBtnOn. Colors are not
    /// changed here.
    /// </summary>
    public void OnRecordButtonClick()
    {
        m_ShouldRecordVideo = !m_ShouldRecordVideo;
        m_recordBtnImage.gameObject.SetActive(m_ShouldRecordVideo);
        m_isRecordingBtnOn = m_ShouldRecordVideo;
    }
}
