/*
 * Runs the weapon store screen for the weapon group chosen in m_uiManagerRef. It fills the bottom
 * bar with one card per weapon, padded to at least four cards, and keeps a single selected weapon
 * in m_selectedWeapon. For that weapon it shows the 3D model, its stats, and a buy, upgrade or
 * exclusive button. PopulateBottomBar builds the cards and RefreshBottombar rewrites them after a
 * purchase. Both pick a card and call SetSelectedWeapon, which clears and respawns the action
 * button through m_btnInstigator and starts LoadMesh when the model changes. The buy, upgrade and
 * full-screen handlers act on m_selectedWeapon and send analytics events.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using static TypeInfoScript;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class WeaponScreenController : StoreUIController
{
    public Button m_doneButton;
    public Button m_otherButton;
    public GameObject m_laImage;
    public GameObject m_haImage;
    public GameObject m_maxText;
    public GameObject m_maxedText;
    public Text m_halaLabel;
    public Text m_weaponName;
    public Text m_threatRatingMax;
    public Text m_requiredLvl;

    public Text m_weaponGrp;
    public Text m_weaponDesc;
    public GameObject UnlockPanel;
    public InformationPanel iPanel;
    public StarRating m_StarRating;
    public Text m_weaponAttributeName;
    public Text m_weaponAttributeValue;
    /// <summary>
    /// Null until SetSelectedWeapon finds a weapon. OnBuy, OnUpgradeWeapon and OnFulScreenWeapon
    /// dereference it without a check, so they expect a selection to exist.
    /// </summary>
    private WeaponData m_selectedWeapon;
    /// <summary>
    /// Model name of the weapon currently spawned, or being loaded, under m_modelAnchor. Comparing
    /// against it stops the same model from being destroyed and reloaded.
    /// </summary>
    private string m_lastSpawnedModel;

    /// <summary>
    /// Card presses are routed to SetWeaponFromButton, and OnDisable removes the same handler, so
    /// each enable adds one subscription. The profile is fetched lazily if it is not set yet.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        m_bottomBarControllerRef.ButtonPressEvent += SetWeaponFromButton;
        if (m_playerProfile == null)
        {
            m_playerProfile = SingletonManager<GlobalManager>.Get.m_playerProfile;
        }
    }

    /// <summary>
    /// The list comes from the weapon data for the selected group. Tier-locked weapons are removed
    /// for the player's current tier, and the rest is reordered by RearrangeList. The bar is then
    /// spawned with padding cards and each real card is filled from the list.
    /// </summary>
    protected override void PopulateBottomBar()
    {
        bool isSelectionDone = false;
        if (m_playerProfile == null)
        {
            m_playerProfile = SingletonManager<GlobalManager>.Get.m_playerProfile;
        }

        if (null != m_bottomBarControllerRef)
        {
            int nCount = 0;
            List<WeaponData> weaponList = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponsOfType(ParentManager.m_uiManagerRef.m_WeaponGrpSelected);
            weaponList = ParentManager.m_uiManagerRef.RemoveTierLockedWeapons(weaponList, m_playerProfile.CurrentTierIndex);
            ParentManager.m_uiManagerRef.RearrangeList(ref weaponList);
            if (iPanel)
            {
                iPanel.SetText("Title", ScriptLocalization.Get("key_store_weapons") + " > " + ScriptLocalization.Get("KEY_" + ParentManager.m_uiManagerRef.m_WeaponGrpSelected.ToString().ToLower()));
            }
            // for dummy backgrounds
            int nDummyCount = 0;
            // Pads the bar to four slots. With 2 weapons, nDummyCount is 2 and 4 cards are
            // requested; slots 0 and 1 show weapons and slots 2 and 3 show "coming soon".
            if (weaponList.Count < 4)
            {
                nDummyCount = 4 - weaponList.Count;
            }

            m_bottomBarControllerRef.SetUpBottomBar("WeaponContainer", weaponList.Count + nDummyCount);
            foreach (var scrollObject in m_bottomBarControllerRef.SpawnedObjects)
            {
                var weaponContainer = scrollObject.GetComponent<WeaponContainer>();

                if (null != weaponContainer)
                {
                    // The last nDummyCount spawned objects become placeholders. nCount still
                    // advances for them, though no weapon is read for those slots.
                    if (nCount >= m_bottomBarControllerRef.SpawnedObjects.Count - nDummyCount)
                    {
                        weaponContainer.SetToComingSoon();
                        nCount++;
                        continue;
                    }
                    weaponContainer.m_mainImage.sprite = UtilityClass.Load<Sprite>("UIIcons/WeaponsIcon/" + weaponList[nCount].IconName);
                    weaponContainer.m_mainImage.SetNativeSize();
                    // The icon is first sized to its sprite's native size and then drawn at half
                    // that size.
                    weaponContainer.m_mainImage.rectTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
                    weaponContainer.m_headingText.text = ScriptLocalization.Get(weaponList[nCount].Name);
                    weaponContainer.m_StarRating.SetRating(weaponList[nCount].ThreatRating);
                    weaponContainer.m_Currency.ShowCurrency(weaponList[nCount].Cost.GetNonZeroCurrency().type, weaponList[nCount].Cost.GetNonZeroCurrency().value);
                    // Only the localized "power" word is coloured white; the number follows inside
                    // a rich-text size tag.
                    weaponContainer.m_threatRating.text = SingletonManager<ColorManager>.Get.SetColor(SingletonManager<ColorManager>.Get.White_Color, ScriptLocalization.Get("key_power")) + " <size=26>" + weaponList[nCount].ThreatRating.ToString() + "</size>";
                    weaponContainer.m_isUnloadRequired = false;
                    weaponContainer.gameObject.name = weaponList[nCount].Key;

                    // Looked up on every card and used only when no key is stored in
                    // m_selectedKey.
                    WeaponLoadout activeEquippedWeapon = SingletonManager<GlobalManager>.Get.m_playerProfile.GetEquippedWeaponOfType(ParentManager.m_uiManagerRef.m_WeaponGrpSelected);
                    // A key stored in m_selectedKey by the upgrade or full-screen handlers wins;
                    // otherwise the equipped weapon of this group is selected.
                    if (ParentManager.m_uiManagerRef.m_selectedKey != null && weaponList[nCount].Key == ParentManager.m_uiManagerRef.m_selectedKey)
                    {
                        SetSelectedWeapon(weaponList[nCount].Key);
                        isSelectionDone = true;
                        weaponContainer.SetToSelectState();
                    }
                    else if (ParentManager.m_uiManagerRef.m_selectedKey == null && activeEquippedWeapon != null && activeEquippedWeapon.WeaponKey == weaponList[nCount].Key)
                    {
                        SetSelectedWeapon(weaponList[nCount].Key);
                        isSelectionDone = true;
                        weaponContainer.SetToSelectState();
                    }

                    // Offer notifications apply only to weapons not yet bought. The empty branch
                    // skips weapons whose grind cost is above zero when the player's level is
                    // strictly above LevelRequired.
                    if (!m_playerProfile.IsWeaponBought(weaponList[nCount].Key))
                    {
                        if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level > weaponList[nCount].LevelRequired && weaponList[nCount].Cost.GrindCurrency > 0)
                        {

                        }
                        else
                        {
                            if (SingletonManager<GlobalManager>.Get.m_notificationManager.WeaponsOnOffer.Contains(weaponList[nCount].Key))
                            {
                                AddNotificationOnButtons(weaponContainer, "WEAPONS");
                                ShowDiscount(weaponList[nCount], weaponContainer.m_offertag);
                            }

                        }
                    }
                    nCount++;
                }
            }


            // The altitude label follows the vehicle group that uses this weapon group; any group
            // other than HIGHALTITUDE is shown as low altitude.
            string altName = "key_lowaltitude";
            if (ParentManager.m_uiManagerRef.GetVehicleGroupForWeapon(ParentManager.m_uiManagerRef.m_WeaponGrpSelected) == eVehicleType.HIGHALTITUDE)
            {
                altName = "key_highaltitude";
            }

            if (iPanel)
            {
                iPanel.SetText("Altitude", ScriptLocalization.Get(altName));
            }
            // If neither the stored key nor the equipped weapon matched a card, the first weapon
            // of the reordered list is selected together with the first spawned card.
            if (!isSelectionDone)
            {
                isSelectionDone = true;
                SetSelectedWeapon(weaponList[0].Key);
                m_bottomBarControllerRef.SpawnedObjects[0].GetComponent<WeaponContainer>().SetToSelectState();
            }
        }
        // The base implementation runs only after the cards have been filled and a weapon
        // selected.
        base.PopulateBottomBar();

    }

    /// <summary>
    /// Rewrites the cards that already exist without calling SetUpBottomBar, so the card count
    /// stays as it was built. Compared with PopulateBottomBar, it also writes the total threat
    /// rating into m_consumableCount. It also sets up stars from the number of damage upgrade
    /// entries and colours them by the weapon's minimum upgrade level.
    /// </summary>
    private void RefreshBottombar()
    {
        bool isSelectionDone = false;
        int nCount = 0;
        List<WeaponData> weaponList = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponsOfType(ParentManager.m_uiManagerRef.m_WeaponGrpSelected);
        weaponList = ParentManager.m_uiManagerRef.RemoveTierLockedWeapons(weaponList, m_playerProfile.CurrentTierIndex);
        ParentManager.m_uiManagerRef.RearrangeList(ref weaponList);

        // for dummy backgrounds
        int nDummyCount = 0;
        if (weaponList.Count < 4)
        {
            nDummyCount = 4 - weaponList.Count;
        }

        foreach (var scrollObject in m_bottomBarControllerRef.SpawnedObjects)
        {
            var weaponContainer = scrollObject.GetComponent<WeaponContainer>();

            if (null != weaponContainer)
            {
                if (nCount >= m_bottomBarControllerRef.SpawnedObjects.Count - nDummyCount)
                {
                    weaponContainer.SetToComingSoon();
                    nCount++;
                    continue;
                }
                weaponContainer.m_mainImage.sprite = UtilityClass.Load<Sprite>("UIIcons/WeaponsIcon/" + weaponList[nCount].IconName);
                weaponContainer.m_mainImage.SetNativeSize();
                weaponContainer.m_mainImage.rectTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
                weaponContainer.m_headingText.text = ScriptLocalization.Get(weaponList[nCount].Name);
                weaponContainer.m_consumableCount.text = weaponList[nCount].GetTotalThreatRatingForWeapon().ToString();
                weaponContainer.m_Currency.ShowCurrency(weaponList[nCount].Cost.GetNonZeroCurrency().type, weaponList[nCount].Cost.GetNonZeroCurrency().value);
                weaponContainer.m_StarRating.SetRating(weaponList[nCount].ThreatRating);
                weaponContainer.m_threatRating.text = SingletonManager<ColorManager>.Get.SetColor(SingletonManager<ColorManager>.Get.White_Color, ScriptLocalization.Get("key_power")) + " " + weaponList[nCount].ThreatRating.ToString();
                weaponContainer.m_isUnloadRequired = false;
                weaponContainer.gameObject.name = weaponList[nCount].Key;

                weaponContainer.SetUpStars(weaponList[nCount].GetWeaponUpgrades(eUprgradableProps.Damage).m_upgradeData.Count);
                weaponContainer.ChangeStarColor(ParentManager.m_uiManagerRef.GetMinUpgradeLevelForWeapon(weaponList[nCount].Key));

                // Keeps the current selection instead of using m_selectedKey or the equipped
                // weapon. After a purchase this reselects the weapon just bought.
                if (m_selectedWeapon != null && m_selectedWeapon.Key == weaponList[nCount].Key)
                {
                    isSelectionDone = true;
                    SetSelectedWeapon(weaponList[nCount].Key);
                    weaponContainer.SetToSelectState();
                }
                if (!m_playerProfile.IsWeaponBought(weaponList[nCount].Key))
                {
                    // Unlike PopulateBottomBar, this test uses >=, so a player exactly at
                    // LevelRequired also skips the notification for a weapon with a grind cost.
                    if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level >= weaponList[nCount].LevelRequired && weaponList[nCount].Cost.GrindCurrency > 0)
                    {

                    }
                    else
                    {
                        if (SingletonManager<GlobalManager>.Get.m_notificationManager.WeaponsOnOffer.Contains(weaponList[nCount].Key))
                        {
                            AddNotificationOnButtons(weaponContainer, "WEAPONS");
                            ShowDiscount(weaponList[nCount], weaponContainer.m_offertag);
                        }

                    }
                }
                nCount++;
            }
        }
        if (!isSelectionDone)
        {
            isSelectionDone = true;
            SetSelectedWeapon(weaponList[0].Key);
            m_bottomBarControllerRef.SpawnedObjects[0].GetComponent<WeaponContainer>().SetToSelectState();
        }
    }

    /// <summary>
    /// Clears the cards and the action button and removes the press handler. Resetting
    /// m_lastSpawnedModel makes the next SetSelectedWeapon load a model again.
    /// </summary>
    public override void OnDisable()
    {
        m_bottomBarControllerRef.Clear();
        m_bottomBarControllerRef.ButtonPressEvent -= SetWeaponFromButton;
        if (null != m_btnInstigator)
        {
            m_btnInstigator.Clear();
        }
        m_lastSpawnedModel = null;
        base.OnDisable();
    }

    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {


    }

    /// <summary>
    /// Ignores presses on the weapon already selected, so its button and model are not rebuilt.
    /// </summary>
    public void SetWeaponFromButton(string _weaponKey)
    {
        if (m_selectedWeapon == null || (m_selectedWeapon.Key != _weaponKey))
        {
            SetSelectedWeapon(_weaponKey);
        }
    }

    /// <summary>
    /// The button is cleared first, then the weapon is looked up by key. An unknown key leaves the
    /// whole screen unchanged after that clear.
    /// </summary>
    public void SetSelectedWeapon(string _weaponKey)
    {
        if (null != m_btnInstigator)
        {
            m_btnInstigator.Clear();
        }
        m_selectedWeapon = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_weaponKey);

        if (m_selectedWeapon != null)
        {
            // The old model is destroyed only when a different model is about to be shown.
            // DestroyImmediate removes it from the anchor at once, and UnloadUnusedAssets then
            // frees assets no longer referenced.
            if (m_modelAnchor.transform.childCount > 0 && m_lastSpawnedModel != m_selectedWeapon.ModelName)
            {
                GameObject.DestroyImmediate(m_modelAnchor.transform.GetChild(0).gameObject);
                Resources.UnloadUnusedAssets();
            }

            // The name is recorded before the coroutine finishes, so selecting the same weapon
            // again while it loads does not start a second load.
            if (m_selectedWeapon.ModelName != null && m_lastSpawnedModel != m_selectedWeapon.ModelName && m_selectedWeapon.ModelName != string.Empty)
            {
                m_lastSpawnedModel = m_selectedWeapon.ModelName;
                StartCoroutine(LoadMesh());
            }

            int actualThreatRating = 0;
            if (m_playerProfile.IsWeaponBought(_weaponKey))
            {
                int nMinUpgrade = ParentManager.m_uiManagerRef.GetMinUpgradeLevelForWeapon(_weaponKey);

                // For a bought weapon, the rating shown is the weapon's rating with the upgrades
                // stored in the player's loadout applied.
                actualThreatRating = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(m_selectedWeapon.Key, SingletonManager<GlobalManager>.Get.m_playerProfile.GetWeaponLoadoutForKey(m_selectedWeapon.Key).WeaponUpgrades.AllUpgrades).ThreatRating;

                // A minimum upgrade level of 5 counts as fully upgraded, so no upgrade button is
                // spawned and the "maxed" text is shown.
                if (nMinUpgrade == 5) //max upgrade level
                {
                    m_threatRatingMax.gameObject.SetActive(false);
                    m_maxText.SetActive(false);
                    m_maxedText.SetActive(true);
                }
                else
                {
                    if (null != m_btnInstigator)
                    {
                        // Pressing the spawned upgrade button runs OnUpgradeWeapon.
                        m_btnInstigator.ButtonPressEvent += OnUpgradeWeapon;
                        m_btnInstigator.SpawnButton("TextBtn");
                        m_btnInstigator.SetButtonProps(ScriptLocalization.Get("key_upgrade"));
                    }

                    m_maxedText.SetActive(false);
                }

            }
            else
            {
                m_maxedText.SetActive(false);

                actualThreatRating = m_selectedWeapon.ThreatRating;

                // For a weapon not yet bought, an exclusive item entry takes priority over any buy
                // button.
                ExclusiveDataItem _item = SingletonManager<GlobalManager>.Get.m_exclsvItemManager.GetExclusiveItemData(m_selectedWeapon.Key, eItemType.None);
                if (_item != null)
                {
                    SpawnExclusiveButton(_item);
                }
                else
                {
                    // If the player's level is below LevelRequired, a premium-price buy button is
                    // offered with the extra true flag. Otherwise grind currency is preferred over
                    // premium, and no button is spawned when both costs are zero.
                    if (m_selectedWeapon.LevelRequired > m_playerProfile.PlayerData.Level)
                    {
                        if (null != m_btnInstigator)
                        {
                            SetupBuyButton(new CurrencyItem(eCurrencyType.PREMIUM, m_selectedWeapon.Cost.PremiumCurrecny), m_selectedWeapon, true);
                        }
                    }
                    else
                    {
                        if (null != m_btnInstigator)
                        {
                            if (m_selectedWeapon.Cost.GrindCurrency > 0)
                            {
                                SetupBuyButton(new CurrencyItem(eCurrencyType.GRIND, m_selectedWeapon.Cost.GrindCurrency), m_selectedWeapon);
                            }
                            else if (m_selectedWeapon.Cost.PremiumCurrecny > 0)
                            {
                                SetupBuyButton(new CurrencyItem(eCurrencyType.PREMIUM, m_selectedWeapon.Cost.PremiumCurrecny), m_selectedWeapon);
                            }

                        }

                    }
                }
            }

            m_weaponDesc.text = ScriptLocalization.Get(m_selectedWeapon.WeaponDesc);
            if (iPanel)
            {
                // Builds two parallel newline-separated columns, one line per upgradable property.
                // Icons are named from 1 but placed in slots counted from 0; with three
                // properties, Icon_1 to Icon_3 go into slots 0 to 2 of a control requested with 6
                // slots.
                List<eUprgradableProps> upgradeTypes = m_selectedWeapon.GetAllPropertyTypesForWeapon();
                InformationPanel attributeIcons = iPanel.GetControl<InformationPanel>("AttributeIcons", 6);
                string _weaponAttribute = string.Empty;
                string _weaponAttributeValue = string.Empty;
                int index = 1;
                foreach (eUprgradableProps eProp in upgradeTypes)
                {
                    _weaponAttribute += ParentManager.m_uiManagerRef.GetUpgradeName(eProp) + "\n";
                    // Weapons not yet bought, and bought properties with no stored upgrade, show
                    // the level-0 value; otherwise the stored upgrade string, indexed by the
                    // property's enum value, selects the value.
                    if (!SingletonManager<GlobalManager>.Get.m_playerProfile.IsWeaponBought(m_selectedWeapon.Key))
                    {
                        UpgradeContainer _container = m_selectedWeapon.GetWeaponUpgrade(eProp, 0);
                        _weaponAttributeValue += _container.UpgradeDisplayValue.ToString() + "\n";
                    }
                    else
                    {
                        WeaponLoadout _loadout = SingletonManager<GlobalManager>.Get.m_playerProfile.GetWeaponLoadoutForKey(m_selectedWeapon.Key);
                        string _upgrade = _loadout.WeaponUpgrades.AllUpgrades[(int)eProp];
                        if (string.IsNullOrEmpty(_upgrade))
                        {
                            UpgradeContainer _container = m_selectedWeapon.GetWeaponUpgrade(eProp, 0);
                            _weaponAttributeValue += _container.UpgradeDisplayValue.ToString() + "\n";
                        }
                        else
                        {
                            _weaponAttributeValue += m_selectedWeapon.GetUpgrade(eProp, _upgrade).UpgradeDisplayValue.ToString() + "\n";
                        }
                    }

                    attributeIcons.SetImage("Icon_" + index, ParentManager.m_uiManagerRef.GetUpgradePopertyIcon(eProp), index - 1);
                    index++;
                }

                iPanel.SetText("Name", ScriptLocalization.Get(m_selectedWeapon.Name));
                // Reads as "power X/Y", where X is the rating worked out above and Y is the
                // weapon's total threat rating; only the "power X" part is coloured white.
                iPanel.SetText("Power", SingletonManager<ColorManager>.Get.SetColor(SingletonManager<ColorManager>.Get.White_Color, ScriptLocalization.Get("key_power") + " " + actualThreatRating.ToString()) + "/" + m_selectedWeapon.GetTotalThreatRatingForWeapon().ToString());
                iPanel.SetText("WeaponAttribute", _weaponAttribute);
                iPanel.SetText("WeaponAttributeValue", _weaponAttributeValue);
                m_StarRating.SetRating(actualThreatRating);
            }

            bool isShowLocked = false;
            if (!m_playerProfile.IsWeaponBought(m_selectedWeapon.Key))
            {
                // The unlock panel shows only for a weapon that is not bought and whose
                // LevelRequired is above the player's level; the required level is appended to the
                // message.
                isShowLocked = m_selectedWeapon.LevelRequired <= m_playerProfile.PlayerData.Level ? false : true;
                if (isShowLocked)
                {
                    m_requiredLvl.text = ScriptLocalization.Get("key_unlockPvpInfo") + " " + m_selectedWeapon.LevelRequired;
                }
            }

            UnlockPanel.SetActive(isShowLocked);
        }
    }

    /// <summary>
    /// Price comes from GetBuyCurrencyForItem, and the click event is tagged Locked when the
    /// player's level is below LevelRequired.
    /// </summary>
    public override void OnBuy()
    { 
        base.OnBuy();
        AudioController.Instance.PlayUISound("button_click");
        CurrencyItem currencyForItem = GetBuyCurrencyForItem(m_selectedWeapon);

        SendRGAClickEvent("Buy", m_selectedWeapon.Key, m_selectedWeapon.LevelRequired > SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level ? true : false);

        // On success the weapon is added and equipped, and the purchase is recorded before the buy
        // event is sent. Reselecting then swaps the buy button for the upgrade or maxed state, and
        // RefreshBottombar updates the cards.
        if (m_playerProfile.CanBuy(currencyForItem))
        {
            m_playerProfile.AddWeaponToInventory(m_selectedWeapon);
     
            m_playerProfile.SetEquippedWeapon(m_selectedWeapon.Key);
            m_playerProfile.OnSuccessfulPurchase(currencyForItem);
            SendRGAOnAssetBuy(currencyForItem);

            SingletonManager<GlobalManager>.Get.m_playerProfile.SetEquippedWeapon(m_selectedWeapon.Key);
            SingletonManager<GlobalManager>.Get.RefreshWeaponLoadout();
            SetSelectedWeapon(m_selectedWeapon.Key);
            RefreshBottombar();
            StartTheBling();

            DisableNotifications(NotificationManager.eNotItems.Weapons, m_selectedWeapon.Key);
        }
        else
        {
            // OnBuy is passed to the insufficient-currency popup as the callback.
            PopupController.Instance.ActivateInsufficientCurrencyPopup(currencyForItem, OnBuy);
        }
    }
    public void OnSuccessfulPurchase()
    {
    }
    /// <summary>
    /// Stores the weapon key in m_selectedKey, which PopulateBottomBar prefers when choosing the
    /// selected card, and sets the shared m_refreshBottom flag to true before switching to the
    /// upgrade screen.
    /// </summary>
    public void OnUpgradeWeapon()
    {
        StoreUIController.m_refreshBottom = true;
        AudioController.Instance.PlayUISound("button_click");
        SendRGAClickEvent("Upgrade", m_selectedWeapon.Key, m_selectedWeapon.LevelRequired > SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level ? true : false);

        ParentManager.m_uiManagerRef.m_selectedKey = m_selectedWeapon.Key;
        ParentManager.SwitchState("UpgradeScreen", true);
    }
    /// <summary>
    /// Same hand-off as OnUpgradeWeapon, but m_refreshBottom is set to false.
    /// </summary>
    public void OnFulScreenWeapon()
    {
        StoreUIController.m_refreshBottom = false;
        ParentManager.m_uiManagerRef.m_selectedKey = m_selectedWeapon.Key;
        ParentManager.SwitchState("WeaponFullScreen", true);
    }
    public override void OnDone()
    {
        m_refreshBottom = false;
        base.OnDone();
    }

    /// <summary>
    /// While the prefab loads, a loading indicator is shown and the parent canvas group is made
    /// non-interactive; both are restored after the yield. The path is built before the yield, but
    /// the instance name uses the key selected when loading finishes.
    /// </summary>
    private IEnumerator LoadMesh()
    {
        SingletonManager<LoadingManager>.Get.ShowIndicator(gameObject.transform);
        ParentManager.GetComponent<CanvasGroup>().interactable = false;
        string _path = "Prefabs/GameObjects/UI/" + m_selectedWeapon.ModelName;
        ResourceRequest _req = UtilityClass.LoadAsync(_path, typeof(GameObject));

        yield return _req;
        SingletonManager<LoadingManager>.Get.HideIndicator();
        ParentManager.GetComponent<CanvasGroup>().interactable = true;
        GameObject _3d = GameObject.Instantiate((GameObject)_req.asset);
        _3d.name = m_selectedWeapon.Key;
        _3d.transform.SetParent(m_modelAnchor.transform);
        _3d.transform.localPosition = Vector3.zero;
        // The model is placed at the anchor's origin with a fixed world rotation and given a
        // rotate component at speed 20.
        _3d.transform.rotation = Quaternion.Euler(new Vector3(288f, 177f, 84f));
        _3d.AddComponent<rotate>();
        _3d.GetComponent<rotate>().m_fSpeed = 20;
    }

    /// <summary>
    /// Click analytics for this submenu: Param_0 is the action, Param_1 the weapon key, and Param_2
    /// is Locked or Unlocked. Params 5 to 8 come from the player's last mission data.
    /// </summary>
    private void SendRGAClickEvent(string _event, string _key, bool _isLocked)
    {
        RGAEvent _evt = new RGAEvent();
        _evt.EventName = "Store_Weapon_SubMenu";
        _evt.Param_0 = _event;
        _evt.Param_1 = _key;
        if (_isLocked)
        {
            _evt.Param_2 = "Locked";
        }
        else
        {
            _evt.Param_2 = "Unlocked";
        }
        _evt.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        _evt.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        _evt.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        _evt.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        _evt.SendEvent();
    }

    /// <summary>
    /// Purchase analytics. Grind, intel and premium map to currency IDs "1", "2" and "3"; any other
    /// type leaves the currency fields unset. OnBuy calls this after OnSuccessfulPurchase, so the
    /// balance is read after that call.
    /// </summary>
    private void SendRGAOnAssetBuy(CurrencyItem item)
    {
        RGAEvent evt = new RGAEvent();
        evt.EventName = "Asset_Buy";
        evt.Param_0 = "Weapon";
        evt.Param_1 = m_selectedWeapon.Key;
        evt.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        evt.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        evt.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        evt.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        evt.Param_9 = "Store";
        evt.Param_10 = "Sink";
        switch (item.type)
        {
            case eCurrencyType.GRIND:
                evt.currencyID = "1";
                evt.currencyAmount = string.Empty + item.value;
                evt.accountBalance = string.Empty + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency;
                break;

            case eCurrencyType.INTEL:
                evt.currencyID = "2";
                evt.currencyAmount = string.Empty + item.value;
                evt.accountBalance = string.Empty + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
                break;

            case eCurrencyType.PREMIUM:
                evt.currencyID = "3";
                evt.currencyAmount = string.Empty + item.value;
                evt.accountBalance = string.Empty + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny;
                break;
        }

        evt.SendEvent();
    }
}
