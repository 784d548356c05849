/// <summary>
/// In charge of looking into where the player last opened current store
/// and resets the right panel and the bottommenu accordingly.
/// </summary>
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

public class StoreDefaultScreen : StoreUIController 
{
    #region fields
    
    /// <summary>
    /// The six localization keys in bottom-bar order; a key's position is its tab index.
    /// SetupOfferTags uses indices 1 to 4, and index 5 ("key_premium") opens the purchase popup
    /// instead of switching screens.
    /// </summary>
    List<string> m_nodesToDisplay = new List<string> {
        "key_store_vehicles",
        "key_store_weapons",
        "key_store_consumables",
        "key_store_packs",
        "key_store_gacha",
        "key_premium"
    };

	/// <summary>
	/// Store icons(to be displayed on the bottom tray).
	/// </summary>
	public List<Sprite> m_listOfSprites;

	/// <summary>
	/// The locked sprite.
	/// </summary>
	public Sprite m_lockedSprite;

	/// <summary>
	/// The border sprite.
	/// </summary>
	public Sprite m_borderSprite;

	/// <summary>
	/// Set by SetSelctedVehicle and read by OnBuyVehicle, OnEquipVehicle and LoadMesh; cleared in
	/// OnDisable and briefly after a purchase.
	/// </summary>
	private VehicleData m_selectedVehicle;
	public GameObject m_weaponSlotAnchor;
	public GameObject m_weaponSlot;
    public Button m_otherButton;
    public Image m_laImage;
    public Image m_haImage;
    public Text m_halaLabel;
    public Text m_vehicleDesc;
    public Text m_vehicleName;
	public Text m_threatRating;
    public InformationPanel iPanel;

    public GameObject nxtBtn;
    public GameObject preBtn;

    public GameObject m_NavigationBottomBar;


    /// <summary>
    /// Vehicle keys in the order of AllVehicleData, built once in PopulateBottomBar.
    /// SwitchToNextVehicle and UpdateArrowBtnVisibility read it, so PopulateBottomBar must have run
    /// before them.
    /// </summary>
    private List<string> m_vehicleKeys;
    /// <summary>
    /// Position in m_vehicleKeys. It starts at 0 and SwitchToNextVehicle keeps it between 0 and
    /// Count - 1.
    /// </summary>
    private int m_index;
    #endregion

    #region overrides
    /// <summary>
    /// Called once part of scene heirarchy.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();

        // Matched by the unsubscribe in OnDisable, so repeated enable/disable cycles never attach
        // OnButtonPress twice.
        m_bottomBarControllerRef.ButtonPressEvent += OnButtonPress;
        // Any initializations.
        if (m_playerProfile == null)
        {
            m_playerProfile = SingletonManager<GlobalManager>.Get.m_playerProfile;
        }

        RGAdSupportManager.ShowInterstitialAd("store");

        // A one-shot flag, reset before the popup opens so the pack popup appears once each time
        // the flag is raised.
        if (PvpDisabledScreen.m_canShowStarterPack)
        {
            PvpDisabledScreen.m_canShowStarterPack = false;
            PopupController.Instance.ActivatePopup("PackPopup");
        }

        // -1 means no tab is chosen; otherwise the tab picked before leaving is highlighted again.
        // The index must be within SpawnedObjects.
        if (ParentManager.m_uiManagerRef.m_selectedIndex != -1)
        {
            m_bottomBarControllerRef.SpawnedObjects[ParentManager.m_uiManagerRef.m_selectedIndex].GetComponent<SingleImageContainer>().SetToSelectState();

        }
    }

    protected override void PopulateBottomBar()
    {
        if (m_playerProfile == null)
        {
            m_playerProfile = SingletonManager<GlobalManager>.Get.m_playerProfile;
        }

        //  Populate the vehicle keys in case if they arent already populated
        //  Used to restrain the user from going further than the number of vehicles he can access in game
        if (m_vehicleKeys == null)
        {
            // Only built when null, so later calls reuse the first list even if the bottom bar is
            // rebuilt.
            m_vehicleKeys = new List<string>();
            for (int i = 0; i < SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData.Count; i++)
            {
                m_vehicleKeys.Add(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[i].Key);
            }
        }

        // Set up buttons in bottom bar.
        if (null != m_bottomBarControllerRef)
        {
            int count = 0;
            // Clearing first keeps repeated calls from stacking extra buttons. Six buttons are
            // requested to match m_nodesToDisplay, and m_listOfSprites is indexed by the same
            // counter, so it needs at least six sprites.
            m_bottomBarControllerRef.Clear();
            m_bottomBarControllerRef.SetUpBottomBar("SingleText2", 6, 1);
            foreach (GameObject spawnedObj in m_bottomBarControllerRef.SpawnedObjects)
            {
                // The key becomes the object's name, matching the strings OnButtonPress looks up
                // in m_nodesToDisplay.
                spawnedObj.name = m_nodesToDisplay[count];
                SingleImageContainer comp = spawnedObj.GetComponent<SingleImageContainer>();
                comp.m_mainImage.sprite = m_listOfSprites[count];
                comp.m_mainImage.SetNativeSize();
                comp.m_headingText.text = ScriptLocalization.Get(m_nodesToDisplay[count]);
                comp.m_btnText.text = string.Empty;
                comp.m_isUnloadRequired = false;
                // Restores the highlight on the tab stored in m_selectedIndex by OnButtonPress.
                if (count == ParentManager.m_uiManagerRef.m_selectedIndex)
                {
                    comp.SetToSelectState();
                }

                AddNotificationOnButtons(comp, m_nodesToDisplay[count]);

                // The button's position decides which catalogue is checked for a sale tag.
                SetupOfferTags(count, comp.m_offertag);

                count++;
            }
        }

        // Runs after the custom buttons are set up.
        base.PopulateBottomBar();
    }

    private void SetupOfferTags(int _index, OffertagHandler _offerTag)
    {
        // 1 is weapons, 2 is consumables, 3 is packs and 4 is gacha. Vehicles (0) and premium (5)
        // fall to default and get no tag. Weapons, packs and gacha are limited to the player's
        // last unlocked tier, and weapons also pass through RemoveWeaponsWithInvalidDiscount.
        switch(_index)
        {
            case 1:
                ShowSaleTag(ParentManager.m_uiManagerRef.RemoveWeaponsWithInvalidDiscount(SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.AllWeapons, SingletonManager<GlobalManager>.Get.m_playerProfile.GetLastUnclockedTier()), _offerTag);
                break;
            
            case 2:
                ShowSaleTag(SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetAllConsumablePackKeys(true), _offerTag);
                break;
            
            case 3:
                ShowSaleTag(SingletonManager<GlobalManager>.Get.m_dataWarehouse.PacksDataManager.GetPackKeysForTier(SingletonManager<GlobalManager>.Get.m_playerProfile.GetLastUnclockedTier()), _offerTag);
                break;
            
            case 4:
                ShowSaleTag(SingletonManager<GlobalManager>.Get.m_dataWarehouse.GatchaDataManager.GetGatchaPackKeysForTier(SingletonManager<GlobalManager>.Get.m_playerProfile.GetLastUnclockedTier()), _offerTag);
                break;
            
            default:
                break;
        }
    }

    public void OnButtonPress(string _buttonName)
    {
        AudioController.Instance.PlayUISound("button_click");

        if(m_nodesToDisplay.Contains(_buttonName))
        {
            // Premium does not change screens: it records the IAP entry point and opens the
            // purchase popup over this screen.
            if(m_nodesToDisplay.IndexOf(_buttonName) == 5)
            {
                SingletonManager<GlobalManager>.Get.SendRGAIAPEntry(SingletonManager<GlobalManager>.Get.EntryScreenforIapRGA);
                SmartIAPPopup popup = (SmartIAPPopup)PopupController.Instance.ActivatePopup("SmartIAPPopup");
                popup.SetPopupInfo();
            }
            else
            {
                // Remembering the index lets OnEnable and PopulateBottomBar highlight this tab
                // when the player comes back.
                ParentManager.m_uiManagerRef.m_selectedIndex = m_nodesToDisplay.IndexOf(_buttonName);
                ParentManager.SwitchState("StoreNavigationScreen");
            }
        }

        // IndexOf returns -1 for a name not in the list, and -1 is not 5, so the navigation bar is
        // shown for unknown names too. Only the premium button leaves it hidden.
        if (!m_NavigationBottomBar.activeInHierarchy && m_nodesToDisplay.IndexOf(_buttonName) != 5)
            m_NavigationBottomBar.SetActive(true);
    }

    /// <summary>
    /// Use this for initialization.
    /// </summary>
	private void Start() 
	{
    }

    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    private void Update()
    {
    }
    #endregion

    /// <summary>
    /// Does nothing for a null key. Otherwise it shows both altitude images and, if the vehicle
    /// exists, rebuilds the model, the action button and the info texts. OnBuyVehicle and
    /// OnEquipVehicle call it again to refresh the screen after a change.
    /// </summary>
    void SetSelctedVehicle(string _key)
    {
        if (_key==null){
            return;
        }
        // Get the selected vehicle.
        m_selectedVehicle = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_key);
        m_haImage.gameObject.SetActive(true);
        m_laImage.gameObject.SetActive(true);
        if (null != m_selectedVehicle)
        {
            // Clear button instigator.
            if (null != m_btnInstigator)
            {
                m_btnInstigator.Clear();
            }

            // Erase Old 3D model from display.
            if (m_modelAnchor.transform.childCount > 0)
            {
                // Only the first child is destroyed. UnloadUnusedAssets then frees resources the
                // old model no longer references.
                Destroy(m_modelAnchor.transform.GetChild(0).gameObject);
                Resources.UnloadUnusedAssets();
            }

            // Load and set the new 3d model.
            if (null != m_selectedVehicle.ModelName && string.Empty != m_selectedVehicle.ModelName)
            {
                // LoadMesh builds its path from m_selectedVehicle before its first yield, so it
                // loads the model of the vehicle chosen here.
                StartCoroutine(LoadMesh());
            }

            if (m_playerProfile.IsVehicleBought(_key))
            {
                if (null != m_btnInstigator)
                {
                    // An owned vehicle shows a disabled "equipped" label if it is in use, and an
                    // Equip button wired to OnEquipVehicle if it is not.
                    m_btnInstigator.SpawnButton("TextBtn");
                    if (m_playerProfile.IsVehicleEquipped(_key))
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

                // Set Up Weapon Slots.
                 SetUpWeaponSlots();
            }
            else
            {
                // An unowned vehicle gets a Buy button priced in its non-zero currency, the same
                // currency OnBuyVehicle charges.
                ClearWeaponSlots();

                if (null != m_btnInstigator)
                {
                    m_btnInstigator.ButtonPressEvent += OnBuyVehicle;
                    m_btnInstigator.SpawnButton("Buybtn");
                    m_btnInstigator.SetButtonProps(m_selectedVehicle.Cost.GetNonZeroCurrency());
                }
            }
            if (iPanel)
            {

                // Any type other than HIGHALTITUDE is labelled low altitude.
                string alt = m_selectedVehicle.MyType == eVehicleType.HIGHALTITUDE ? ScriptLocalization.Get("key_highaltitude") : ScriptLocalization.Get("key_lowaltitude");

                iPanel.SetText("Altitude", alt);
                iPanel.SetText("Title", ScriptLocalization.Get("key_vehicles"));
                iPanel.SetText("Name", ScriptLocalization.Get(m_selectedVehicle.Name));
                // The localized "key_power" text, a space and the threat rating, coloured white. A
                // rating of 3 gives the power label followed by " 3".
                iPanel.SetText("Power", SingletonManager<ColorManager>.Get.SetColor(SingletonManager<ColorManager>.Get.White_Color,ScriptLocalization.Get("key_power")+" "+ m_selectedVehicle.ThreatRating.ToString()));

            }
            m_vehicleDesc.text = ScriptLocalization.Get(m_selectedVehicle.VehicleDesc);
        }
    }

    /// <summary>
    /// Sets up weapon slot icons for current selected vehicle.
    /// </summary>
    private void SetUpWeaponSlots()
    {
        
    }

    private void ClearWeaponSlots()
    {
	    
    }

    public void OnBuyVehicle()
    {
        // The same currency the Buy button displays, so the charge matches the shown price.
        CurrencyItem currency = m_selectedVehicle.Cost.GetNonZeroCurrency();
        if (m_playerProfile.CanBuy(currency))
        {
            // Deduct player currency and add vehicle to inventory.
            m_playerProfile.AddVehicleToInventory(m_selectedVehicle);
            // The vehicle is added to the inventory before the currency is charged.
            m_playerProfile.OnSuccessfulPurchase(currency);

            string key = m_selectedVehicle.Key;
            // Reselecting the same key rebuilds the button. IsVehicleBought is now true, so the
            // Buy button becomes an Equip button.
            m_selectedVehicle = null;
            SetSelctedVehicle(key);
        }
        else
        {
            // Pop up : Un sufficient funds.
            PopupController.Instance.ActivateInsufficientCurrencyPopup(currency,OnBuyVehicle);
        }
    }

    public void OnEquipVehicle()
    {
        // The vehicle in already in inventory. Just swap the equipped vehicle.
        if (m_selectedVehicle.MyType == eVehicleType.HIGHALTITUDE)
        {
            SingletonManager<GlobalManager>.Get.m_playerProfile.SetEquippedVehicleHA(m_selectedVehicle.Key);
        }
        else
        {
            SingletonManager<GlobalManager>.Get.m_playerProfile.SetEquippedVehicleLA(m_selectedVehicle.Key);
        }
        // Update button state.
        SetSelctedVehicle(m_selectedVehicle.Key);
    }
   
    /// <summary>
    /// Diplays the next vehicle in line.
    /// </summary>
    /// <param name="_dir"> Direction pressed, 1 for right, anything else for left.</param>
    public void SwitchToNextVehicle(int _dir)
    {
        AudioController.Instance.PlayUISound("button_click");
        if(_dir == 1)        //Right pressed
        {
            // The index stops at both ends. With 4 keys, pressing right at index 3 stays at 3, and
            // pressing left at index 0 stays at 0.
            if (m_index != m_vehicleKeys.Count - 1)
            {
                m_index++;
            }

        }

        else                //Left pressed
        {
            if (m_index > 0)
            {
                m_index--;
            }
        }
        // The arrows are updated before the vehicle loads, so they reflect the clamped index.
        UpdateArrowBtnVisibility();
        SetSelctedVehicle(m_vehicleKeys[m_index]);
    }

    /// <summary>
    /// This sets the visibility of the left and right arrow keys around the MH and LA vehicle icon buttons
    /// </summary>
    void UpdateArrowBtnVisibility()
    {
        if (preBtn) {
            // The previous arrow is hidden on the first vehicle and the next arrow on the last
            // one.
            preBtn.SetActive(m_index > 0);
        }
        if (nxtBtn) {
            nxtBtn.SetActive(m_index < m_vehicleKeys.Count - 1);
        }
    }

    public void OnUpgrade(Button _button)
    {
        AudioController.Instance.PlayUISound("button_click");

        // Slide Over to the upgrade screen.
        ParentManager.m_uiManagerRef.m_selectedKey = _button.transform.parent.gameObject.name;
        ParentManager.SwitchState("UpgradeScreen", true);
    }

    public void OnWeaponSelect(Button _button)
    {
        AudioController.Instance.PlayUISound("button_click");
        // Slide Over to the weapon screen.
	    ParentManager.m_uiManagerRef.m_WeaponGrpSelected = (TypeInfoScript.WeaponGroup) Enum.Parse(typeof (TypeInfoScript.WeaponGroup), _button.transform.parent.gameObject.name);
		ParentManager.SwitchState("WeaponScreen", true);
    }

    public override void OnDisable()
    {
         // LoadMesh makes the parent canvas group non-interactable while loading, and this makes
         // it interactable again when the screen goes away.
         ParentManager.GetComponent<CanvasGroup>().interactable = true;
        m_bottomBarControllerRef.ButtonPressEvent -= OnButtonPress;
        m_haImage.gameObject.SetActive(true);
        m_laImage.gameObject.SetActive(true);
        m_selectedVehicle=null;
        base.OnDisable();
    }


    /// <summary>
    /// Shows a loading indicator and blocks input on the parent canvas, loads the vehicle prefab
    /// asynchronously, then unblocks input, places the model under m_modelAnchor and hides its
    /// shadow.
    /// </summary>
    IEnumerator LoadMesh()
    {
        SingletonManager<LoadingManager>.Get.ShowIndicator(gameObject.transform);

        ParentManager.GetComponent<CanvasGroup>().interactable = false;
        string _path = "Prefabs/GameObjects/UI/Vehicles/" + m_selectedVehicle.ModelName;

        ResourceRequest _req = Utils.UtilityClass.LoadAsync(_path, typeof(GameObject));
        // Waits until the asynchronous load completes before touching the asset.
        yield return _req;
        ParentManager.GetComponent<CanvasGroup>().interactable = true;
        SingletonManager<LoadingManager>.Get.HideIndicator();
        GameObject _3D = Instantiate(_req.asset) as GameObject;
        _3D.transform.SetParent(m_modelAnchor.transform, false);
        // A fixed position and tilt relative to the anchor, applied to every vehicle model.
        _3D.transform.localPosition = new Vector3(0f, 1.2f, 22);
        _3D.transform.localEulerAngles = new Vector3(20, 215f, 12);
        _3D.SetActive(true);
        _3D.GetComponent<UI3DVehicle>().HideShadow(true);

    }
}
