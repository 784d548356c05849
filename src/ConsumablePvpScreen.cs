/*
 * Runs the pre-mission consumable picker for a PvP match, with one ConsumableSection column for
 * the equipped low-altitude vehicle and one for the high-altitude vehicle. Each time the screen is
 * enabled, both sections destroy their old tiles, receive a back-reference to this screen, and
 * spawn one ConsumableSelectController tile per consumable type from a template. Tile clicks go to
 * SelectButtonLA or SelectButtonHA, which keep each section's m_activeList within the vehicle's
 * slot count. OnAttack copies the chosen types into GlobalManager.m_equippedConsumables and starts
 * the takeoff cinematic. When that cinematic ends, CinematicEnded loads the scene of the current
 * PvP mission.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using static TypeInfoScript;
using TutorialState = TutorialManager.TutorialState;
using I2.Loc;
using ZalreLia.PricingTool;
using Utils;

public class ConsumablePvpScreen : BaseUIController
{
	/// <summary>
	/// Set by OnAttack so the takeoff coroutine starts at most once; nothing in this class sets it
	/// back to false, so later Attack or Escape presses only rebuild the equipped list.
	/// </summary>
	bool m_TakingOff = false;

	public CinematicController m_CinematicController;

	private bool m_isRecordingBtnOn = false;
	public Color m_recordBtnDisableColor;
	public Color m_recordBtnEnableColor;
	public Button m_recordButton;
	public Text m_recordBtnText;
	public Image m_recordBtnImage;

    public GameObject m_infoContainer;
	public Text m_infoHeading;
	public Text m_infoBody;

	public ConsumableSection m_laSection;
	public ConsumableSection m_haSection;

	bool m_ShouldRecordVideo = false;

    /// <summary>
    /// Shows the record button when no TutorialManager exists, or when the tutorial has reached
    /// CONSUMABLE_3 or later. It only ever activates the button, so a button shown on an earlier
    /// enable stays visible.
    /// </summary>
    private void CheckForRecordedVideoShare()
    {
        if (null == SingletonManager<TutorialManager>.Get
          || (null != SingletonManager<TutorialManager>.Get && SingletonManager<
          TutorialManager>.Get.CurrentState() >= TutorialState.CONSUMABLE_3))
        {
            m_isRecordingBtnOn = true;
            m_recordButton.gameObject.SetActive(true);
        }
    }

    public override void OnEnable()
    {
        CheckForRecordedVideoShare();
        base.OnEnable();
        // Clears leftover tiles and selections before rebuilding, so re-enabling the screen does
        // not duplicate tiles. This relies on each section's lists already existing, because their
        // OnDisable calls Clear on them.
        m_laSection.OnDisable();
        m_haSection.OnDisable();

        // Init has to run before SetupScreen, because tile setup reads m_uiManagerRef through this
        // back-reference to fetch the consumable sprites.
        m_laSection.Init(this);
        m_haSection.Init(this);

        if (m_uiManagerRef)
        {
            m_uiManagerRef.m_headerRef.globalNavigationObj.SetActive(false);
        }
        SetupScreen();
        // While this flag is set, Update treats Escape as an Attack press; OnDisable clears it
        // again.
        Mainscript.OverrideBackKey = true;
        // Activating the controller here gives its clips time to load; StartTakeOffAnimation waits
        // on ClipsLoaded before playing anything.
        m_CinematicController.gameObject.SetActive(true);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        m_laSection.OnDisable();
        m_haSection.OnDisable();
        Mainscript.OverrideBackKey = false;
    }

    /// <summary>
    /// Looks up each equipped vehicle by its vehicle key and upgrade key. If a lookup returns null,
    /// that section is skipped, so its grid stays empty after the clearing done in OnEnable.
    /// </summary>
    private void SetupScreen()
    {
		VehicleData laVehicle = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleWithUpgrade(SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedLAVehicle.VehicleKey,SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedLAVehicle.UpgradeKey);
		if(null != laVehicle)
		{
			m_laSection.SetupScreen(laVehicle);
		}
		VehicleData haVehicle = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleWithUpgrade(SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedHAVehicle.VehicleKey,SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedHAVehicle.UpgradeKey);
		if(null != haVehicle)
		{
			m_haSection.SetupScreen(haVehicle);
		}
        
		
    }

    // Use this for initialization
    void Start()
    {
        // Subscribing in Start and unsubscribing in OnDestroy keeps exactly one handler across
        // repeated enable and disable cycles.
        m_CinematicController.CinematicEndEventList += CinematicEnded;
    }

    /// <summary>
    /// The clip id is ignored, so the end of any clip from this controller loads the scene named by
    /// m_CurrentPVPMissionData.
    /// </summary>
    void CinematicEnded(CinematicController.CinematicConfiguration.ClipID clipid)
    {
        Debug.LogError("CONSUMABLE PVP LEVEL TO LAOD " + PlayerPrefs.GetString("NextLevelToLoad"));
        m_uiManagerRef.LoadLevel(SingletonManager<GlobalManager>.Get.m_CurrentPVPMissionData.m_SceneName, true);
    }

    void OnDestroy()
    {
        m_CinematicController.CinematicEndEventList -= CinematicEnded;
    }

    void Update() 
	{

        if (Mainscript.OverrideBackKey && Input.GetKeyUp(KeyCode.Escape))
        {
            OnAttack();
        }
    }


	/// <summary>
	/// HA_FIRST is skipped and both LA_LAST and HA_LAST are excluded, so each check covers only the
	/// real consumable values for that altitude. Returns true as soon as one owned count is above
	/// zero.
	/// </summary>
	private bool ShowConsumableScreen(eVehicleType _type)
	{
		//logic is that either lowaltitude or high altitude should have atleast one consumable that player owns other wise its deemed as no consumables available
		// LOWALTITUDE
		if(_type == eVehicleType.LOWALITITUDE)
		{
			for(int i=0;i<(int)ConsumableType.LA_LAST;++i)
			{
				if(SingletonManager<GlobalManager>.Get.m_playerProfile.GetConsumableCount(((ConsumableType)i)) > 0)
				{
					return true;
				}
			}
		}
		else
		{
			// high altitude
			for(int i = (int)(ConsumableType.HA_FIRST+1);i<(int)ConsumableType.HA_LAST;++i)
			{
				if(SingletonManager<GlobalManager>.Get.m_playerProfile.GetConsumableCount(((ConsumableType)i)) > 0)
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Rebuilds the equipped list on every call: low-altitude picks come first, then high-altitude
	/// picks, each group in the order it was selected. The type of each pick is read from the
	/// ConsumableSelectController on each active tile.
	/// </summary>
	public void OnAttack()
	{
		// A new list replaces any earlier selection instead of adding to it, so pressing Attack
		// again cannot duplicate entries.
		SingletonManager<GlobalManager>.Get.m_equippedConsumables = new List<ConsumableType>();
		if(null != m_laSection.m_activeList)
		{
			for(int i = 0;i<m_laSection.m_activeList.Count;++i)
			{
				SingletonManager<GlobalManager>.Get.m_equippedConsumables.Add(m_laSection.m_activeList[i].GetComponent<ConsumableSelectController>().m_myType);
			}
		}
		if(null != m_haSection.m_activeList)
		{
			for(int i = 0;i<m_haSection.m_activeList.Count;++i)
			{
				SingletonManager<GlobalManager>.Get.m_equippedConsumables.Add(m_haSection.m_activeList[i].GetComponent<ConsumableSelectController>().m_myType);
			}
		}
        AudioController.Instance.PlayUISound("button_click",false);

        if (!m_TakingOff)
        {
            m_TakingOff = true;
            StartCoroutine(StartTakeOffAnimation());
        }
	}

    /// <summary>
    /// Polls every frame until the cinematic clips are loaded, then starts the takeoff clip. After
    /// the end of that frame it disables the UI canvas camera.
    /// </summary>
    IEnumerator StartTakeOffAnimation()
    {

        yield return new WaitUntil(() =>
        {
            // Comparing with true gives the same result as returning ClipsLoaded directly.
            bool b = true;
            return m_CinematicController.ClipsLoaded == b;
        });
        // The unload runs as its own coroutine, so the cinematic starts without waiting for
        // Resources.UnloadUnusedAssets to finish.
        StartCoroutine(removeUnusedAssets());
        m_CinematicController.StartCinematic(CinematicController.CinematicConfiguration.ClipID.TAKEOFF);

        yield return new WaitForEndOfFrame();

        m_uiManagerRef.m_mainCanvas.worldCamera.enabled = false;
    }



    //..assets removal
   public  IEnumerator removeUnusedAssets()
    {
        yield return new WaitForEndOfFrame();
        var unload = Resources.UnloadUnusedAssets();
        while (!unload.isDone)
        {

            yield return null;
        }
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Clicking a selected tile deselects it, which is always allowed. Clicking an unselected tile
    /// selects it only if its count label shows stock and fewer tiles are picked than
    /// m_currentEquippedVehicle has slots. Example with 2 slots: after two picks, every other
    /// unselected tile is set non-selectable; deselecting one brings the count to 1, and tiles with
    /// stock become selectable again.
    /// </summary>
    public void SelectButtonLA(GameObject _controller)
	{
        AudioController.Instance.PlayUISound("button_click", false);

        ConsumableSelectController controller = _controller.GetComponent<ConsumableSelectController>();
		// If the object has no ConsumableSelectController, only the click sound plays.
		if(null != controller)
		{
			if(controller.m_currentlySelected)
			{
				controller.ToggleActive();
				// The Contains check makes removing a tile that was never added a no-op.
				if(m_laSection.m_activeList.Contains(_controller))
				{
					m_laSection.m_activeList.Remove(_controller);
				}
			}
			else
			{
				// Stock is judged from the tile's displayed count text, not from the player
				// profile.
				if(!CheckConsumableCountZero(controller) && m_laSection.m_activeList.Count < SingletonManager<GlobalManager>.Get.m_currentEquippedVehicle.ConsumableSlotCount)
				{
					controller.ToggleActive();
					m_laSection.m_activeList.Add(_controller);
				}
			}
			// The denominator is the slot count stored in SetupScreen, giving a label such as
			// "1/3".
			m_laSection.m_capacityCount.text = m_laSection.m_activeList.Count.ToString() + "/" + m_laSection.m_totalConsumableCount.ToString();
			
			// This refresh pass limits against m_inGamePlayerVehicle, while the selection check
			// above uses m_currentEquippedVehicle.
			foreach(ConsumableSelectController _consumableController in m_laSection.m_spawnedConsumables)
			{
				if(_consumableController.m_currentlySelected)
				{
					// Selected tiles keep their current look; only unselected tiles are
					// re-evaluated.
					continue;
				}
				if(CheckConsumableCountZero(_consumableController))
				{
					_consumableController.SetToNonSelectable();
				}
				else
				{
					if(m_laSection.m_activeList.Count >= SingletonManager<GlobalManager>.Get.m_inGamePlayerVehicle.ConsumableSlotCount)
					{
						_consumableController.SetToNonSelectable();
					}else
					{
						_consumableController.SetSelectable();
					}
					
				}
			}
		}
	}

	/// <summary>
	/// Same flow as SelectButtonLA, applied to the high-altitude section.
	/// </summary>
	public void SelectButtonHA(GameObject _controller)
	{
        AudioController.Instance.PlayUISound("button_click", false);

        ConsumableSelectController controller = _controller.GetComponent<ConsumableSelectController>();
		if(null != controller)
		{
			if(controller.m_currentlySelected)
			{
				controller.ToggleActive();
				if(m_haSection.m_activeList.Contains(_controller))
				{
					m_haSection.m_activeList.Remove(_controller);
				}
			}
			else
			{
				if(!CheckConsumableCountZero(controller) && m_haSection.m_activeList.Count < SingletonManager<GlobalManager>.Get.m_currentEquippedVehicle.ConsumableSlotCount)
				{
					controller.ToggleActive();
					m_haSection.m_activeList.Add(_controller);
				}
			}
			m_haSection.m_capacityCount.text = m_haSection.m_activeList.Count.ToString() + "/" + m_haSection.m_totalConsumableCount.ToString();
			
			foreach(ConsumableSelectController _consumableController in m_haSection.m_spawnedConsumables)
			{
				if(!_consumableController.m_currentlySelected)
				{
					if(CheckConsumableCountZero(_consumableController))
					{
						_consumableController.SetToNonSelectable();
					}
					else
					{
						if(m_haSection.m_activeList.Count >= SingletonManager<GlobalManager>.Get.m_inGamePlayerVehicle.ConsumableSlotCount)
						{
							_consumableController.SetToNonSelectable();
						}else
						{
							_consumableController.SetSelectable();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// A label that is empty, "0" or a single space counts as no stock; any other text counts as
	/// owned.
	/// </summary>
	private bool CheckConsumableCountZero(ConsumableSelectController _controller)
	{
		bool returnType = false;
		if(_controller.m_count.text == string.Empty || _controller.m_count.text == "0" || _controller.m_count.text == " ")
		{
			returnType = true;
		}
		return returnType;
	}

	/// <summary>
	/// The heading key is "key_consumable_" followed by the enum name, and the body key comes from
	/// GetDescForConsumable. If the panel is already showing, its components receive "ResetTimer"
	/// instead of the panel being activated again.
	/// </summary>
	public void ShowInfo(ConsumableType _type)
	{
		string descKey = GetDescForConsumable(_type);
		string headKey = "key_consumable_"+ _type.ToString() ;
		string desc = ScriptLocalization.Get(descKey, false);
		string head = ScriptLocalization.Get(headKey, false);

		m_infoBody.text = desc;
		m_infoHeading.text = head;

		if(m_infoContainer.activeInHierarchy)
		{
			m_infoContainer.SendMessage("ResetTimer");
		}else
		{
			m_infoContainer.SetActive(true);
		}
	}

	/// <summary>
	/// Only the six listed types have description keys; any other type returns null.
	/// </summary>
	private string GetDescForConsumable(ConsumableType _type)
	{
		switch(_type)
		{
			case ConsumableType.LA_MISSILESTRIKE:		return "key_consumable_cruisemissile_desc";
			case ConsumableType.LA_MGDAMAGE:			return "key_consumable_aprounds_desc";
			case ConsumableType.LA_ROCKETDAMAGE:		return "key_consumable_enhancedwarhead_desc";
			case ConsumableType.HA_MISSILEDAMAGE:		return "key_consumable_highexplosive_desc";
			case ConsumableType.HA_AIRSTRIKE:			return "key_consumable_airstrike_desc";
			case ConsumableType.HA_RAPIDCANNON:			return "key_consumable_rapidfire_desc";
		}
		return null;
	}

    /// <summary>
    /// The record image is hidden on both paths. Passing false leaves the text and button colours
    /// unchanged.
    /// </summary>
    private void RecordButtonEnableDisable(bool _enableDisable)
    {
		m_recordBtnImage.gameObject.SetActive(false);
        if (_enableDisable)
        {
            Color enableColor = m_recordBtnEnableColor;
            m_recordBtnText.color = enableColor;
            m_recordButton.targetGraphic.color = enableColor;
        }
    }

	public void OnRecordButtonClick()
	{
	}

}

/// <summary>
/// Holds the UI and selection state for one altitude column. Because it is Serializable, its fields
/// are assigned in the inspector as part of ConsumablePvpScreen.
/// </summary>
[System.Serializable]
public class ConsumableSection
{
	public GameObject m_consumable;
	public GameObject m_grid;
	public GameObject m_noConsumableMsg;
	public Text m_capacityCount;
	public Text m_vehicleName;
	public Text m_threatRating;
	public Text m_halaLabel;
	public Text m_consumableSelect;
	/// <summary>
	/// Tile GameObjects the player has picked, in pick order. SetupScreen replaces this list and
	/// OnDisable empties it.
	/// </summary>
	[HideInInspector]public List<GameObject> m_activeList;
	/// <summary>
	/// Every tile created by SetupScreen. SetupScreen adds to this list without recreating it, so
	/// it depends on OnDisable clearing it between setups.
	/// </summary>
	[HideInInspector]public List<ConsumableSelectController> m_spawnedConsumables;
	private ConsumablePvpScreen m_consumableScreen;
	/// <summary>
	/// The vehicle's slot count, used as the denominator of the capacity label.
	/// </summary>
	public int m_totalConsumableCount = 0;

	public void Init( ConsumablePvpScreen _ref)
	{
		m_consumableScreen = _ref;
	}
	/// <summary>
	/// Fills the header texts, then instantiates one tile per consumable type for the vehicle's
	/// altitude. The loops run from the highest enum value down, and SetParent appends each new
	/// tile, so the grid lists types in reverse enum order.
	/// </summary>
	public void SetupScreen(VehicleData _vehicle)
	{
		m_activeList = new List<GameObject>();
		m_totalConsumableCount = _vehicle.ConsumableSlotCount;
		m_capacityCount.text = "0/"+_vehicle.ConsumableSlotCount.ToString();
		m_vehicleName.text = ScriptLocalization.Get(_vehicle.Name, false);
		m_threatRating.text = ScriptLocalization.Get("key_power", false) + SingletonManager<ColorManager>.Get.SetColor(SingletonManager<ColorManager>.Get.White_Color,_vehicle.ThreatRating.ToString());
		m_consumableSelect.text = string.Format(ScriptLocalization.Get("key_cosumableMsg_1", false),_vehicle.ConsumableSlotCount);
		if(_vehicle.MyType == eVehicleType.LOWALITITUDE)
		{
			m_halaLabel.text = ScriptLocalization.Get("key_lowaltitude", false);
			// LA_FIRST is included in this range, whereas the high-altitude loop excludes
			// HA_FIRST.
			for(int i= (int)ConsumableType.LA_LAST-1;i >= (int)ConsumableType.LA_FIRST ;--i)
			{
				// Any count above -1 passes, so tiles are also created for types the player owns
				// none of; those tiles are then set non-selectable.
				if(SingletonManager<GlobalManager>.Get.m_playerProfile.GetConsumableCount(((ConsumableType)i)) > -1)
				{
					GameObject consume = MonoBehaviour.Instantiate(m_consumable) as GameObject;
					consume.SetActive(true);
					// Passing false keeps the template's local layout instead of preserving its
					// world position.
					consume.transform.SetParent(m_grid.transform,false);
					ConsumableSelectController controller = consume.GetComponent<ConsumableSelectController>();
					controller.m_consumableImage.sprite = m_consumableScreen.m_uiManagerRef.GetConsumableImage(((ConsumableType)i));
					controller.m_name.text = ScriptLocalization.Get("key_consumable_" + ((ConsumableType)i).ToString(), false);
					controller.m_imageBG.color = ColorManager.GetColorForConusmableType(((ConsumableType)i));
					controller.m_outerImg.color = ColorManager.GetColorForActiveConusmableType(((ConsumableType)i));
					controller.m_activeRing.color = ColorManager.GetColorForActiveConusmableType(((ConsumableType)i));
					controller.m_count.text = SingletonManager<GlobalManager>.Get.m_playerProfile.GetConsumableCount(((ConsumableType)i)).ToString();
					controller.m_myType = (ConsumableType)i;
					controller.m_consumableDesc.text = ScriptLocalization.Get(GetDescForConsumable(((ConsumableType)i)), false);
					// After a purchase, the tile calls this delegate to ask whether a slot is
					// still free before making itself selectable.
					controller.m_canActivateDel += CanSelectAnother;
					if(SingletonManager<GlobalManager>.Get.m_playerProfile.GetConsumableCount(((ConsumableType)i)) <= 0)
					{
						controller.SetToNonSelectable();
					}
					else
					{
						controller.SetSelectable();
					}
					// The buy button is offered unless the selected mission has ConsumableToTry
					// set, in which case it is hidden.
					if (!SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.ConsumableToTry)
					{
						controller.SetUpBuyButton();
					}
					else
					{
						controller.HideBuyButton();
					}
					m_spawnedConsumables.Add(controller);
				}
			}
		}
		else
		{
			m_halaLabel.text = ScriptLocalization.Get("key_highaltitude", false);
			// The range is exclusive of HA_FIRST and HA_LAST, covering only the values between
			// them.
			for(int i= (int)ConsumableType.HA_LAST-1;i > (int)ConsumableType.HA_FIRST;--i)
			{
				if(SingletonManager<GlobalManager>.Get.m_playerProfile.GetConsumableCount(((ConsumableType)i)) > -1)
				{
					GameObject consume = MonoBehaviour.Instantiate(m_consumable) as GameObject;
					consume.SetActive(true);
					consume.transform.SetParent(m_grid.transform,false);
					ConsumableSelectController controller = consume.GetComponent<ConsumableSelectController>();
					controller.m_consumableImage.sprite = m_consumableScreen.m_uiManagerRef.GetConsumableImage(((ConsumableType)i));
					controller.m_name.text = ScriptLocalization.Get("key_consumable_" + ((ConsumableType)i).ToString(), false);
					controller.m_imageBG.color = ColorManager.GetColorForConusmableType(((ConsumableType)i));
					controller.m_outerImg.color = ColorManager.GetColorForActiveConusmableType(((ConsumableType)i));
					controller.m_activeRing.color = ColorManager.GetColorForActiveConusmableType(((ConsumableType)i));
					controller.m_count.text = SingletonManager<GlobalManager>.Get.m_playerProfile.GetConsumableCount(((ConsumableType)i)).ToString();
					controller.m_myType = (ConsumableType)i;
					controller.m_canActivateDel += CanSelectAnother;

					controller.m_consumableDesc.text = ScriptLocalization.Get(GetDescForConsumable(((ConsumableType)i)), false);
					if(SingletonManager<GlobalManager>.Get.m_playerProfile.GetConsumableCount(((ConsumableType)i)) <= 0)
					{
						controller.SetToNonSelectable();
					}
					else
					{
						controller.SetSelectable();
					}
					if (!SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.ConsumableToTry)
					{
						controller.SetUpBuyButton();
					}
					else
					{
						controller.HideBuyButton();
					}
					m_spawnedConsumables.Add(controller);
				}
			}
		}
	}

	private string GetDescForConsumable(ConsumableType _type)
	{
		switch(_type)
		{
			case ConsumableType.LA_MISSILESTRIKE:		return "key_consumable_cruisemissile_desc";
			case ConsumableType.LA_MGDAMAGE:			return "key_consumable_aprounds_desc";
			case ConsumableType.LA_ROCKETDAMAGE:		return "key_consumable_enhancedwarhead_desc";
			case ConsumableType.HA_MISSILEDAMAGE:		return "key_consumable_highexplosive_desc";
			case ConsumableType.HA_AIRSTRIKE:			return "key_consumable_airstrike_desc";
			case ConsumableType.HA_RAPIDCANNON:			return "key_consumable_rapidfire_desc";
		}
		return null;
	}
	

	/// <summary>
	/// Fills the same header texts as SetupScreen, but shows the threat rating as a plain number.
	/// It then swaps the grid for the no-consumables message.
	/// </summary>
	public void ShowEmptyScreen(VehicleData _vehicle)
	{
		m_capacityCount.text = "0/"+_vehicle.ConsumableSlotCount.ToString();
		m_vehicleName.text = ScriptLocalization.Get(_vehicle.Name, false);
		m_threatRating.text = _vehicle.ThreatRating.ToString();
		m_consumableSelect.text = string.Format(ScriptLocalization.Get("key_cosumableMsg_1", false),_vehicle.ConsumableSlotCount);
		if(_vehicle.MyType == eVehicleType.LOWALITITUDE)
		{
			m_halaLabel.text = ScriptLocalization.Get("key_lowaltitude", false);
		}
		else
		{
			m_halaLabel.text = ScriptLocalization.Get("key_highaltitude", false);
		}
		m_noConsumableMsg.SetActive(true);
		m_grid.SetActive(false);
	}

	/// <summary>
	/// This is an ordinary method called by the screen, not a Unity callback, because the class is
	/// not a MonoBehaviour. Children are destroyed from the last index down, because
	/// DestroyImmediate removes each child at once and would shift the indices of the ones after
	/// it.
	/// </summary>
	public void OnDisable()
	{
		if(m_grid.transform.childCount > 0)
		{
			for(int i = m_grid.transform.childCount - 1; i >= 0;--i)
			{
				MonoBehaviour.DestroyImmediate(m_grid.transform.GetChild(i).gameObject);
			}
		}
		m_activeList.Clear();
		m_spawnedConsumables.Clear();
	}

	/// <summary>
	/// Measured against m_inGamePlayerVehicle's slot count; for example, 1 pick out of 2 slots
	/// returns true.
	/// </summary>
	public bool CanSelectAnother()
	{
		return  m_activeList.Count < SingletonManager<GlobalManager>.Get.m_inGamePlayerVehicle.ConsumableSlotCount? true : false;
	}

}
