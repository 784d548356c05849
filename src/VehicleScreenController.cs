/*
 * Runs the vehicle page of the store: a bottom bar of vehicle slots, a 3D model of the selected
 * vehicle, its details and a buy or equip button. OnEnable wires bottom-bar presses to
 * SetSelectedVehicle. PopulateBottomBar fills the slots from AllVehicleData and reselects the
 * vehicle key held in the shared UI manager. SetSelectedVehicle then rebuilds the model, the
 * action button and the info panel. OnBuy spends currency, adds the vehicle to the inventory,
 * equips it and redraws the bar. The navigation handlers set m_refreshBottom and shared UI manager
 * fields before switching state, and click analytics go out as RGAEvent objects.
 */
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class VehicleScreenController : StoreUIController
{
    public Button m_doneButton, m_otherButton;
    public Text m_weaponName, m_threatRatingMax, m_vehicleDesc;
    /// <summary>
    /// Set only by SetSelectedVehicle, and null when the key lookup finds nothing. OnBuy,
    /// OnEquipVehicle and the navigation handlers dereference it without a check, so a vehicle must
    /// be selected before they run.
    /// </summary>
    VehicleData m_selectedVehicle;
    public GameObject m_weaponSlotAnchor, m_weaponSlot;
    public Image m_laImage, m_haImage;
    public Text m_halaLabel;
    public InformationPanel iPanel;

    public Text m_powerTextStat;
    public Text m_armnorTextStat;
    public Text m_flaresTextStat;
    public Text m_slotsTextStat;

    public override void OnEnable()
    {
        base.OnEnable();
        // Paired with the removal in OnDisable, so each enable adds exactly one subscription and
        // repeated enable/disable cycles do not stack handlers.
        m_bottomBarControllerRef.ButtonPressEvent += SetSelectedVehicle;
        // The profile comes from the global manager on demand; PopulateBottomBar carries the same
        // fallback, so whichever of the two runs first leaves it set.
        if (m_playerProfile == null)
        {
            m_playerProfile = SingletonManager<GlobalManager>.Get.m_playerProfile;
        }
    }

    protected override void PopulateBottomBar()
    {
        base.PopulateBottomBar();
        if (m_playerProfile == null)
        {
            m_playerProfile = SingletonManager<GlobalManager>.Get.m_playerProfile;
        }
        if (null != m_bottomBarControllerRef)
        {
            int i = 0;
            // alt_veh pads the bar to at least four slots with placeholders. For example, 2
            // vehicles give alt_veh = 2 and a 4-slot bar; 4 or more vehicles give no padding.
            int alt_veh = 0;
            if (SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData.Count < 4)
            {
                alt_veh = 4 - SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData.Count;
            }
            m_bottomBarControllerRef.SetUpBottomBar("VehicleContainer", SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData.Count + alt_veh);
            foreach (var item in m_bottomBarControllerRef.SpawnedObjects)
            {
                VehicleContainer _uiObject = item.GetComponent<VehicleContainer>();
                if (null != _uiObject)
                {
                    // Slots at or past SpawnedObjects.Count - alt_veh are padding. With 2 vehicles
                    // and 4 slots, i is 0 and 1 for the real vehicles; the third slot bumps i to 3
                    // and gets the low-altitude placeholder sprite; the fourth bumps i to 4 and
                    // gets the high-altitude one. With 1 vehicle, the second slot reaches only i =
                    // 2 and keeps whatever SetToComingSoon shows.
                    if (i >= m_bottomBarControllerRef.SpawnedObjects.Count - alt_veh)
                    {
                        _uiObject.SetToComingSoon();
                        i++;
                        if (i == 3)
                        {
                            _uiObject.m_mainImage.sprite = UtilityClass.Load<Sprite>("UIIcons/VehiclesIcon/l_alt_veh2");
                        }
                        if (i == 4)
                        {
                            _uiObject.m_mainImage.sprite = UtilityClass.Load<Sprite>("UIIcons/VehiclesIcon/h_alt_veh2");
                        }
                        _uiObject.m_mainImage.SetNativeSize();
                        _uiObject.m_mainImage.rectTransform.localScale = new Vector3(0.9f, 0.9f, 1f);
                        // Skips the data lookup below, since AllVehicleData[i] would be out of
                        // range for padding slots.
                        continue;
                    }
                    _uiObject.m_mainImage.sprite = UtilityClass.Load<Sprite>("UIIcons/VehiclesIcon/" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[i].IconName);
                    _uiObject.m_mainImage.SetNativeSize();
                    _uiObject.m_mainImage.rectTransform.localScale = new Vector3(0.9f, 0.9f, 1f);
                    _uiObject.m_headingText.text = ScriptLocalization.Get(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[i].Name);
                    // The slot's GameObject name is set to the vehicle key.
                    _uiObject.gameObject.name = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[i].Key;

                    // The stored key is written by OnFullScreen, so returning from the full-screen
                    // view reselects and highlights the same vehicle.
                    if (SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[i].Key == ParentManager.m_uiManagerRef.m_selectedVehicle)
                    {
                        _uiObject.SetToSelectState();
                        SetSelectedVehicle(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[i].Key);
                    }

                    if (SingletonManager<GlobalManager>.Get.m_notificationManager.VehicleOnOffer.Contains(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[i].Key))
                    {
                        AddNotificationOnButtons(_uiObject, "VEHICLES");
                    }

                    // Discount tags are shown only for vehicles not yet bought; RefreshBottomBar,
                    // by contrast, calls ShowDiscount for every vehicle.
                    if (!m_playerProfile.IsVehicleBought(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[i].Key))
                    {
                        ShowDiscount(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[i], _uiObject.m_offertag);
                    }
                    i++;
                }
            }
        }
    }

    /// <summary>
    /// Walks the already spawned slots again without calling SetUpBottomBar, using the same padding
    /// and placeholder logic as PopulateBottomBar. It is called after a purchase so ownership and
    /// selection are redrawn. Offer notifications are not re-added here.
    /// </summary>
    void RefreshBottomBar()
    {
        int i = 0;
        int alt_veh = 0;
        if (SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData.Count < 4)
        {
            alt_veh = 4 - SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData.Count;
        }
        foreach (var item in m_bottomBarControllerRef.SpawnedObjects)
        {
            VehicleContainer _uiObject = item.GetComponent<VehicleContainer>();
            if (null != _uiObject)
            {
                if (i >= m_bottomBarControllerRef.SpawnedObjects.Count - alt_veh)
                {
                    _uiObject.SetToComingSoon();
                    i++;
                    if (i == 3)
                    {
                        _uiObject.m_mainImage.sprite = UtilityClass.Load<Sprite>("UIIcons/VehiclesIcon/l_alt_veh2");
                    }
                    if (i == 4)
                    {
                        _uiObject.m_mainImage.sprite = UtilityClass.Load<Sprite>("UIIcons/VehiclesIcon/h_alt_veh2");
                    }
                    _uiObject.m_mainImage.SetNativeSize();
                    _uiObject.m_mainImage.rectTransform.localScale = new Vector3(0.9f, 0.9f, 1f);
                    continue;
                }
                _uiObject.m_mainImage.sprite = UtilityClass.Load<Sprite>("UIIcons/VehiclesIcon/" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[i].IconName);
                _uiObject.m_mainImage.SetNativeSize();
                _uiObject.m_mainImage.rectTransform.localScale = new Vector3(0.9f, 0.9f, 1f);
                _uiObject.m_headingText.text = ScriptLocalization.Get(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[i].Name, false);
                _uiObject.gameObject.name = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[i].Key;

                if (SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[i].Key == ParentManager.m_uiManagerRef.m_selectedVehicle)
                {
                    _uiObject.SetToSelectState();
                    SetSelectedVehicle(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[i].Key);
                }

                ShowDiscount(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[i], _uiObject.m_offertag);

                i++;
            }
        }
    }

    /// <summary>
    /// Resolves the key and clears the action-button area. If the vehicle exists, it replaces the
    /// 3D model, builds one button (Equipped label, Equip or Buy) and fills the info panel and
    /// description. An unknown key leaves everything after the Clear untouched.
    /// </summary>
    void SetSelectedVehicle(string _vehicleKey)
    {
        m_selectedVehicle = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_vehicleKey);
        if (m_btnInstigator != null)
        {
            m_btnInstigator.Clear();
        }
        if (m_selectedVehicle != null)
        {
            // Only the first child of the model anchor is destroyed, then
            // Resources.UnloadUnusedAssets is asked to release what is no longer referenced.
            if (m_modelAnchor.transform.childCount > 0)
            {
                Destroy(m_modelAnchor.transform.GetChild(0).gameObject);
                Resources.UnloadUnusedAssets();
            }

            // An empty or null ModelName skips loading, so the anchor stays empty.
            if (m_selectedVehicle.ModelName != null && string.Empty != m_selectedVehicle.ModelName)
            {
                StartCoroutine(LoadMesh());
            }

            if (m_playerProfile.IsVehicleBought(_vehicleKey))
            {
                if (null != m_btnInstigator)
                {
                    m_btnInstigator.SpawnButton("TextBtn");
                    // An owned vehicle that is already equipped gets a disabled label. Otherwise
                    // the button triggers OnEquipVehicle.
                    if (m_playerProfile.IsVehicleEquipped(_vehicleKey))
                    {
                        m_btnInstigator.SetButtonProps(ScriptLocalization.Get("key_equipped"));
                        m_btnInstigator.DisableCtaOnBtn();
                    }
                    else
                    {
                        m_btnInstigator.ButtonPressEvent += OnEquipVehicle;
                        m_btnInstigator.SetButtonProps(ScriptLocalization.Get("key_Equip"));
                    }
                }
                SetUpWeaponSlots();
            }
            else
            {
                SetUpWeaponSlots();
                if (null != m_btnInstigator)
                {
                    // The buy button is priced with the cost's non-zero currency.
                    SetupBuyButton(m_selectedVehicle.Cost.GetNonZeroCurrency(), m_selectedVehicle);
                }
            }

            // Any type other than HIGHALTITUDE is labelled as low altitude.
            string _tempKey = m_selectedVehicle.MyType == eVehicleType.HIGHALTITUDE ? "key_highaltitude" : "key_lowaltitude";
            if (iPanel)
            {
                iPanel.SetText("Altitude", ScriptLocalization.Get(_tempKey), -1);
                iPanel.SetText("Title", ScriptLocalization.Get("key_vehicles"), -1);
                iPanel.SetText("Name", ScriptLocalization.Get(m_selectedVehicle.Name), -1);
                // The power line is the localized "key_power" plus ThreatRating, wrapped in the
                // white colour from ColorManager.
                iPanel.SetText("Power", SingletonManager<ColorManager>.Get.SetColor(SingletonManager<ColorManager>.Get.White_Color, ScriptLocalization.Get("key_power") + " " + m_selectedVehicle.ThreatRating.ToString()), -1);
            }
            m_vehicleDesc.text = ScriptLocalization.Get(m_selectedVehicle.VehicleDesc);
            m_threatRatingMax.text = string.Empty;
        }
    }

    void SetUpWeaponSlots()
    {
    }

    public override void OnBuy()
    {
        base.OnBuy();
        // The locked flag is true when the vehicle's LevelRequired exceeds the player's level. For
        // example, level 5 required at player level 3 sends "Locked".
        SendRGAClickEvent("Buy", m_selectedVehicle.Key, SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(m_selectedVehicle.Key).LevelRequired > SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level ? true : false);
        CurrencyItem _price = GetBuyCurrencyForItem(m_selectedVehicle);
        // On success the order is inventory, equip, then OnSuccessfulPurchase(price). Equipping
        // re-runs SetSelectedVehicle, so the button is rebuilt as the owned "Equipped" state
        // before the bar is redrawn.
        if (m_playerProfile.CanBuy(_price))
        {
            m_playerProfile.AddVehicleToInventory(m_selectedVehicle);
            OnEquipVehicle();
            m_playerProfile.OnSuccessfulPurchase(_price);
            RefreshBottomBar();
            DisableNotifications(NotificationManager.eNotItems.Vehicles, m_selectedVehicle.Key);
        }
        else
        {
            // OnBuy is passed as the popup's callback, so the whole purchase, including the
            // analytics event, runs again from the start.
            PopupController.Instance.ActivateInsufficientCurrencyPopup(_price, OnBuy);
        }
    }

    public void OnEquipVehicle()
    {
        // High-altitude vehicles go to the HA equip slot and every other type to the LA slot.
        // Re-selecting afterwards redraws the button as Equipped.
        if (m_selectedVehicle.MyType == eVehicleType.HIGHALTITUDE)
        {
            SingletonManager<GlobalManager>.Get.m_playerProfile.SetEquippedVehicleHA(m_selectedVehicle.Key);
        }
        else
        {
            SingletonManager<GlobalManager>.Get.m_playerProfile.SetEquippedVehicleLA(m_selectedVehicle.Key);
        }
        SetSelectedVehicle(m_selectedVehicle.Key);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        // Clearing the bar here means the next OnEnable or PopulateBottomBar builds the slots from
        // scratch.
        ClearWeaponSlots();
        m_bottomBarControllerRef.Clear();
        m_bottomBarControllerRef.ButtonPressEvent -= SetSelectedVehicle;
    }

    void ClearWeaponSlots()
    {
    }

    public void OnUpgrade(Button _button)
    {
        m_refreshBottom = true;
        // The weapon key is read from the name of the button's parent object and handed to the
        // upgrade screen through the shared UI manager before the state switch.
        ParentManager.m_uiManagerRef.m_selectedKey = _button.transform.parent.gameObject.name;
        ParentManager.SwitchState("UpgradeScreen");
        SendRGAClickEvent(SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_button.transform.parent.gameObject.name).MyType.ToString(), m_selectedVehicle.Key, SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(m_selectedVehicle.Key).LevelRequired > SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level ? true : false);
    }

    public void OnWeaponSelect(Button _button)
    {
        m_refreshBottom = true;
        // The parent object's name must exactly match a WeaponGroup member; Enum.Parse throws an
        // ArgumentException otherwise, and the state switch below is then not reached.
        ParentManager.m_uiManagerRef.m_WeaponGrpSelected = (TypeInfoScript.WeaponGroup)System.Enum.Parse(typeof(TypeInfoScript.WeaponGroup), _button.transform.parent.gameObject.name);
        ParentManager.SwitchState("WeaponScreen");
        SendRGAClickEvent(ParentManager.m_uiManagerRef.m_WeaponGrpSelected.ToString(), m_selectedVehicle.Key, SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(m_selectedVehicle.Key).LevelRequired > SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level ? true : false);
    }

    public void OnFullScreen()
    {
        m_refreshBottom = true;
        // Saves the key that PopulateBottomBar reads to restore the selection.
        ParentManager.m_uiManagerRef.m_selectedVehicle = m_selectedVehicle.Key;
        ParentManager.SwitchState("VehicleFullScreen");
    }

    public override void OnDone()
    {
        // Cleared before the base handler runs, unlike the navigation handlers, which set it to
        // true.
        m_refreshBottom = false;
        base.OnDone();
    }

    IEnumerator LoadMesh()
    {
        // While the prefab loads, a loading indicator is shown and the parent canvas group is made
        // non-interactive. Both are restored after the yield, before the model is instantiated.
        SingletonManager<LoadingManager>.Get.ShowIndicator(gameObject.transform, new Vector3(0f, -118.73f, 0f));
        ParentManager.GetComponent<CanvasGroup>().interactable = false;
        string _path = "Prefabs/GameObjects/UI/Vehicles/" + m_selectedVehicle.ModelName;

        ResourceRequest _req = UtilityClass.LoadAsync(_path, typeof(GameObject)); // load model with _path
        yield return _req;

        ParentManager.GetComponent<CanvasGroup>().interactable = true;
        SingletonManager<LoadingManager>.Get.HideIndicator();

        // The loaded prefab must carry a UI3DVehicle component, since HideShadow is called on it.
        // It is parented without keeping world position, then placed at a fixed local pose under
        // the anchor.
        GameObject _3d = Instantiate(_req.asset as GameObject);
        _3d.transform.SetParent(m_modelAnchor.transform, false);
        _3d.transform.localPosition = new Vector3(0f, 1.2f, 22);
        _3d.transform.localEulerAngles = new Vector3(20f, 215f, 12f);
        _3d.SetActive(true);
        _3d.GetComponent<UI3DVehicle>().HideShadow(true);
    }

    /// <summary>
    /// Sends a "Store_Vehicle_SubMenu" event. Param_0 is the action or weapon name, Param_1 the
    /// vehicle key, Param_2 "Locked" or "Unlocked", and Param_7 and Param_8 the profile's last boss
    /// and last winning mission.
    /// </summary>
    void SendRGAClickEvent(string _event, string _key ,bool _isLocked)
    {
        RGAEvent _allEvents = new RGAEvent();
        _allEvents.EventName = "Store_Vehicle_SubMenu";
        _allEvents.Param_0 = _event;
        _allEvents.Param_1 = _key;
        if (_isLocked)
        {
            _allEvents.Param_2 = "Locked";
        }
        else 
        {
            _allEvents.Param_2 = "Unlocked";
        }
        _allEvents.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        _allEvents.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        _allEvents.SendEvent();
    }
    /// <summary>
    /// Sends an "Asset_Upgrade" event with the key, the lock state in Param_2 and the profile's
    /// last mission, its result, last boss and last winning mission in Param_5 through Param_8.
    /// </summary>
    void SendRGA(string _key,bool _isLocked)
    {
        RGAEvent _allEvents = new RGAEvent();
        _allEvents.EventName = "Asset_Upgrade";
        _allEvents.Param_0 = _key;
        if (_isLocked)
        {
            _allEvents.Param_2 = "Locked";
        }
        else 
        {
            _allEvents.Param_2 = "Unlocked";
        }

        _allEvents.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        _allEvents.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        _allEvents.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        _allEvents.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        _allEvents.SendEvent();
    }
}
