/*
 * Runs a store screen where the player picks a mystery pack from a bottom bar, sees its items on
 * an endless scrolling strip, pays, stops the strip and claims the item that lands in focus.
 * PopulateBottomBar fills the bar with the packs for the player's last unlocked tier. Choosing a
 * pack calls SetSelectedGatcha, which drops owned weapons and vehicles, shares out their weight,
 * repeats each item in proportion to its weight and shuffles the result into the strip. OnBuy
 * charges the player and calls SpinTheWheel. OnStop halts the strip and raises m_itemSelected, the
 * next OnFocus call turns the focused item into m_selectedItem, and OnClaim grants it and resets
 * the strip. Analytics events go out on buy and on claim.
 */
using DG.Tweening;
using I2.Loc;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utils;

/*
* this is the overall control script that controll all gatcha promos
* this script instatiate all Gatcha Packs and adds them to the Gatcha Panel on the bottom
* after user select a any of available gatcha packs the script will instatiate available
* items in the Gatcha pack and show it infront of player
* 
* on clicking spin, this script will check the probablitity of the items and show the selected item 
* after animation.
*/


/// <summary>
/// gatch screen control.
/// this is the overall control script that controll all gatcha promos
/// this script instatiate all Gatcha Packs and adds them to the Gatcha Panel on the bottom after user select a any of available gatcha packs the script will instatiate available items in the Gatcha pack and show it infront of player on clicking spin
/// this script will check the probablitity of the items and show the selected item after animation.
/// </summary>
public class GatchaScreenController : StoreUIController
{
    /// <summary>
    /// Pack currently on screen. SetSelectedGatcha compares its Key to skip reselecting the same
    /// pack, and OnDisable nulls it so the next visit rebuilds the strip.
    /// </summary>
    GatchaDataPack m_selectedGatchaPack;

    [Header("Wheel Control Properties")]
    public GameObject m_spinningGO;
    public GameObject m_claimButton;
    public GameObject m_stopButton;
    public ScrollRect m_scrollRect;
    public GameObject m_gridObject;
    public GameObject m_container;
    public GameObject m_buyButton;
    public GameObject m_doneButton;
    public PipController m_pipsController;
    public Text m_buttonText;
    public Text m_itemHeader;
    public Text m_itemDetails;
    /// <summary>
    /// Item won by the current spin. SetSelectedItem sets it and OnClaim reads it to grant the
    /// reward, so a claim must follow a pick.
    /// </summary>
    GatchaItem m_selectedItem;
    /// <summary>
    /// Expanded, shuffled pool from CreateFullGatcha, with one entry per strip slot. The same
    /// GatchaItem object appears several times, once for each copy its weight earned.
    /// </summary>
    List<GatchaItem> m_gatchaItems;
    /// <summary>
    /// Replaced with a new empty list on each pack selection and emptied by ClearGatcha on disable.
    /// </summary>
    List<GatchaModel> m_gatchaModelList;
    /// <summary>
    /// Seconds between the start of a spin and the stop button appearing, passed to Invoke in
    /// SpinTheWheel.
    /// </summary>
    public float m_showStopTimer = 2f;

    [Header("Gatcha Info Properties")]
    public Text m_gatchaName;
    public Text m_gatchaDesc;
    public Text m_gatchaCount;
    public RolloutGroup m_infiniteRollGrp;
    public GameObject m_gatchaItem;
    public ParticleSystem m_gatchaFlowFX;
    public ParticleSystem m_gatchaClaimFX;
    public InformationPanel iPanel;

    [Header("Claim Go Properties")]
    public GameObject m_claimGratification;
    public Text m_claimText;
    /// <summary>
    /// One-shot flag set by OnStop or PickItem. OnFocus clears it on the next focus change, so only
    /// the first item focused after a stop is awarded.
    /// </summary>
    bool m_itemSelected = false;
    public Color ActiveConsumableColor = Color.white;
    public Color PassiveConsumableColor = Color.white;

    #region MONOBEHAVIOR METHODS

    public override void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps exactly one SetSelectedGatcha
        // handler on the bottom bar for each enable/disable pair.
        base.OnEnable();
        if (m_btnInstigator)
            m_btnInstigator.gameObject.SetActive(true);
        m_doneButton.SetActive(true);
        m_bottomBarControllerRef.ButtonPressEvent += SetSelectedGatcha;
        // Leaves the strip free-scrolling without alpha fading, the same idle state
        // ResetInfiniteGroupAlpha restores after a claim.
        m_infiniteRollGrp.scroll = true;
        m_infiniteRollGrp.applyAlpha = false;

    }

    /// <summary>
    /// raises the disable event.
    /// </summary>
    public override void OnDisable()
    {
        // Hides the spin, claim and stop controls and forgets the pack and item. Without the pack
        // reset, reopening on the same key would hit SetSelectedGatcha's early return and skip
        // rebuilding.
        m_spinningGO.SetActive(false);
        m_claimButton.SetActive(false);
        m_stopButton.SetActive(false);
        m_bottomBarControllerRef.ButtonPressEvent -= SetSelectedGatcha;
        ClearGatcha();
        m_selectedItem = null;
        m_selectedGatchaPack = null;

        if (m_btnInstigator)
            m_btnInstigator.Clear();

        base.OnDisable();
    }

    private void ClearGatcha()
    {
        // The list only exists once a pack has been selected, so disabling before any selection
        // would otherwise dereference null.
        if (m_gatchaModelList == null)
        {
            return;
        }

        m_gatchaModelList.Clear();
    }

    #endregion

    #region STORE CONTROLLER METHODS
    protected override void PopulateBottomBar()
    {
        // The profile is fetched lazily because the tier lookup below needs it.
        if (m_playerProfile == null)
        {
            m_playerProfile = SingletonManager<GlobalManager>.Get.m_playerProfile;
        }

        if (null != m_bottomBarControllerRef)
        {
            int objIndex = 0;
            m_bottomBarControllerRef.Clear();

            // Only packs for the highest tier the player has unlocked are offered.
            List<GatchaDataPack> gatchaDataList = SingletonManager<GlobalManager>.Get.m_dataWarehouse.GatchaDataManager.GetGatchaPacksForTier(m_playerProfile.GetLastUnclockedTier());
            int difference = 0;
            if (gatchaDataList.Count < 4)
            {
                // Pads the bar to at least four slots. With two packs, difference is 2 and four
                // slots are spawned. With five packs, difference is 0 and five are spawned.
                difference = 4 - gatchaDataList.Count;
            }

            m_bottomBarControllerRef.SetUpBottomBar("SingleText", gatchaDataList.Count + difference, 0, true);

            foreach (GameObject objs in m_bottomBarControllerRef.SpawnedObjects)
            {
                SingleImageContainer imgContainer = objs.GetComponent<SingleImageContainer>();
                if (null != imgContainer)
                {
                    // The trailing padding slots get the coming-soon look. With four slots and
                    // difference 2, indices 2 and 3 satisfy index >= 4 - 2, while indices 0 and 1
                    // take pack data.
                    if (objIndex >= m_bottomBarControllerRef.SpawnedObjects.Count - difference)
                    {
                        imgContainer.SetToComingSoon();
                        objIndex++;
                        continue;
                    }
                    imgContainer.m_mainImage.sprite = Utils.UtilityClass.Load<Sprite>("UIIcons/GatchaIcon/" + gatchaDataList[objIndex].IconName);                
                    imgContainer.m_mainImage.SetNativeSize();
                    imgContainer.m_headingText.text = ScriptLocalization.Get(gatchaDataList[objIndex].Name);
                    imgContainer.name = gatchaDataList[objIndex].Key;
                    // Preselects the pack whose key the UI manager holds, so the screen can open
                    // directly on a requested pack. SetSelectedGatcha builds its strip at once.
                    if (ParentManager.m_uiManagerRef.m_selectedKey == gatchaDataList[objIndex].Key)
                    {
                        SetSelectedGatcha(gatchaDataList[objIndex].Key);
                        m_bottomBarControllerRef.SpawnedObjects[objIndex].GetComponent<SingleImageContainer>().SetToSelectState();
                    }

                    // Packs listed as on offer by the notification manager get a badge on their
                    // button.
                    if (SingletonManager<GlobalManager>.Get.m_notificationManager.GatchaOnOffer.Contains(gatchaDataList[objIndex].Key))
                    {
                        AddNotificationOnButtons(imgContainer, "MYSTERY CRATES");
                    }

                    ShowDiscount(gatchaDataList[objIndex], imgContainer.m_offertag);
                }
                // Advances for every spawned object, even one without a SingleImageContainer, so
                // slot positions stay aligned with gatchaDataList indices.
                objIndex++;
            }
        }

        // Runs after the slots are filled, so any base handling sees the finished bar.
        base.PopulateBottomBar();
    }



    #endregion

    /// <summary>
    /// Returns true only for the four listed rocket, machine gun, missile and rapid cannon types,
    /// and false for every other consumable type.
    /// </summary>
    bool ISActiveConusmableType(TypeInfoScript.ConsumableType _type)
    {
        switch(_type)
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
    /// Sets the Gatcha pack of the key passed and instantiates all its items and forms a complete gatcha
    /// </summary>
    /// <param name="_gatchaKey">gatcha key.</param>
    public void SetSelectedGatcha(string _gatchaKey)
    {
        // Pressing the pack that is already shown does nothing, which keeps the strip and its
        // shuffle order intact.
        if (m_selectedGatchaPack != null && m_selectedGatchaPack.Key == _gatchaKey)
        {
            return;
        }
        
        if (m_btnInstigator)
            m_btnInstigator.gameObject.SetActive(false);
        m_doneButton.SetActive(true);
        // A fresh list is made before the lookup. With an unknown key, only this and the button
        // changes above take effect, and m_selectedGatchaPack becomes null.
        m_gatchaModelList = new List<GatchaModel>();
        m_selectedGatchaPack = SingletonManager<GlobalManager>.Get.m_dataWarehouse.GatchaDataManager.GetGatchaForKey(_gatchaKey);

        if (m_selectedGatchaPack != null)
        {
            if (m_btnInstigator)
                m_btnInstigator.Clear();
            // Removes the previous pack's strip items before new ones are added.
            m_infiniteRollGrp.Clear();

            m_gatchaName.text = ScriptLocalization.Get(m_selectedGatchaPack.Name);
            m_gatchaDesc.text = ScriptLocalization.Get(m_selectedGatchaPack.Desc);
			if (iPanel)
			{
				iPanel.SetText("Title", string.Format("{0} > {1}", ScriptLocalization.Get("key_gacha"), ScriptLocalization.Get(m_selectedGatchaPack.Name)), -1);
			}

            if (m_btnInstigator)
            {
                // The price shown is the first non-zero currency in the pack's cost.
                SetupBuyButton(m_selectedGatchaPack.Cost.GetNonZeroCurrency(), m_selectedGatchaPack, false);

                // Only a button not named "Discntbtn" gets the localized spin prefix.
                if (m_btnInstigator.m_spawnedButton.name != "Discntbtn")
                {
                    m_btnInstigator.SetPreText(ScriptLocalization.Get("key_spin"));
                }
            }

            // Owned items are removed first so that CreateFullGatcha expands the rebalanced
            // weights.
            m_gatchaItems = RemoveOwenedItems(m_selectedGatchaPack.GatchaItemList);
            m_gatchaItems = CreateFullGatcha(m_gatchaItems);
            // Shows the expanded slot count, not the number of distinct items. Weights 10 and 30
            // give 1 + 3 = 4.
            m_gatchaCount.text = ScriptLocalization.Get(string.Empty) + m_gatchaItems.Count;
            foreach (GatchaItem item in m_gatchaItems)
            {
                GameObject newItem = Instantiate(m_gatchaItem);
                GatchaItemContainer itemContainer = newItem.GetComponent<GatchaItemContainer>();
                // Reset to NONE first, because only SetupConsumable assigns a real type. TauntCard
                // items get no setup at all.
                itemContainer.ConsumableType = TypeInfoScript.ConsumableType.NONE;
                switch (item.ItemType)
                {
                    case TypeInfoScript.eItemType.Consumable:
                        SetupConsumable(item, itemContainer);
                        break;
                    case TypeInfoScript.eItemType.Currency:
                        SetupCurrency(item, itemContainer);
                        break;
                    case TypeInfoScript.eItemType.TauntCard:
                        break;
                    case TypeInfoScript.eItemType.Vehicle:
                        SetupVehicle(item, itemContainer);
                        break;
                    case TypeInfoScript.eItemType.Weapon:
                        SetUpWeapon(item, itemContainer);
                        break;
                }
                itemContainer.Init();
                // Each strip entry is registered with its item key. OnFocus later reads the key
                // back from the container to find the won item.
                m_infiniteRollGrp.AddItem(newItem, item.ItemKey);
            }
        }
    }

    public override void OnDone()
    {
        base.OnDone();
    }

    public override void OnBuy()
    {
        // Requires a selected pack, since its Key and cost are read next. If no buy currency is
        // resolved, nothing further happens.
        base.OnBuy();
        SendRGABuyClickEvent(m_selectedGatchaPack.Key, false);

        CurrencyItem item = GetBuyCurrencyForItem(m_selectedGatchaPack);

        if (item != null)
        {
            if (m_playerProfile.CanBuy(item))
            {
                // The spin only starts after a successful charge.
                m_playerProfile.OnSuccessfulPurchase(item);
                SpinTheWheel();
                // Sent after OnSuccessfulPurchase, so the wallet balance it reports reflects
                // whatever that call changed.
                SendRGAOnAssetBuy(item);
            }
            else
            {
                // Passing OnBuy as the callback lets the popup retry the same purchase.
                PopupController.Instance.ActivateInsufficientCurrencyPopup(m_selectedGatchaPack.Cost.GetNonZeroCurrency(), OnBuy, false);
            }
        }
    }

    void ShowStop()
    {
        // Reached through Invoke("ShowStop") from SpinTheWheel. The string must match this
        // method's name or Unity silently skips the call.
        m_stopButton.SetActive(true);
        m_stopButton.GetComponent<UIToggleActive>().ToggleActive(true);
        m_stopButton.GetComponent<DOTweenAnimation>().DORestartById("SlideIn");
        // The child pulse tween only runs when the stop button has a child.
        if (m_stopButton.transform.childCount > 0)
        {
            m_stopButton.transform.GetChild(0).GetComponent<DOTweenAnimation>().DORestart(false);
        }
    }

    public void OnStop()
    {
        // Stopping does not choose the item here. It only arms m_itemSelected, so the item that
        // next reaches focus in OnFocus becomes the prize.
        m_infiniteRollGrp.SetAnimate(false);
        m_itemSelected = true;
        AudioController.Instance.PlayUISound("button_click", false);
        m_stopButton.GetComponent<UIToggleActive>().ToggleActive(false);
        if (m_stopButton.transform.childCount > 0)
        {
            // The child tween is rewound and paused so it starts from its beginning the next time
            // ShowStop restarts it.
            m_stopButton.transform.GetChild(0).GetComponent<DOTweenAnimation>().DORewind();
            m_stopButton.transform.GetChild(0).GetComponent<DOTweenAnimation>().DOPause();
        }
    }

    /// <summary>
    /// Resets the infinite group alpha.
    /// </summary>
    void ResetInfiniteGroupAlpha()
    {
        // Called by name from OnClaim after 1.25 seconds. It brings the strip and the buy and done
        // buttons back to their idle, pre-spin state.
        m_infiniteRollGrp.alphaWeightTarget = 1f;
        m_infiniteRollGrp.applyAlpha = false;

        if (m_btnInstigator)
            m_btnInstigator.gameObject.SetActive(true);
        m_doneButton.SetActive(true);
        m_infiniteRollGrp.scroll = true;
        m_infiniteRollGrp.SetLayoutHorizontal();
    }

    /// <summary>
    /// Raises the claim event.
    /// </summary>
    public void OnClaim()
    {
        if (null != m_gatchaClaimFX)
        {
            // Passing true also plays the particle system's children.
            m_gatchaClaimFX.Play(true);
        }

        // Rewinds the reward banner tween so ShowGratification can restart it from the start next
        // time.
        m_claimGratification.GetComponent<DOTweenAnimation>().DORewind();
        m_claimGratification.SetActive(false);
        if (m_infiniteRollGrp)
        {
            // Fades the strip out. The delayed ResetInfiniteGroupAlpha restores the alpha once the
            // fade has had 1.25 seconds to play.
            m_infiniteRollGrp.alphaWeightTarget = 0f;
            Invoke("ResetInfiniteGroupAlpha", 1.25f);
            m_infiniteRollGrp.scroll = true;
        }
        // Releases the back-key override that SpinTheWheel set for the duration of the spin.
        Mainscript.OverrideBackKey = false;
        m_stopButton.GetComponent<DOTweenAnimation>().DORewind();
        m_claimButton.GetComponent<DOTweenAnimation>().DORewind();
        AudioController.Instance.PlayUISound("levelup", false);
        m_claimButton.SetActive(false);
        m_infiniteRollGrp.SetLayoutHorizontal();
        SendRGAOnClaim(m_selectedItem);
        // Grants the prize by type. Consumables and weapons or vehicles are resolved through the
        // data warehouse, currency through the UI manager. TauntCard grants nothing, and any other
        // type is only logged.
        switch (m_selectedItem.ItemType)
        {
            case TypeInfoScript.eItemType.Consumable:
                m_playerProfile.AddConsumables(SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(m_selectedItem.ItemKey).MyType, m_selectedItem.ItemCount);
                break;
            case TypeInfoScript.eItemType.Currency:
                SingletonManager<GlobalManager>.Get.AddCurrencyItem(ParentManager.m_uiManagerRef.GetCurrencyItem(m_selectedItem.ItemKey, m_selectedItem.ItemCount));
                break;
            case TypeInfoScript.eItemType.TauntCard:
                break;
            case TypeInfoScript.eItemType.Vehicle:
                m_playerProfile.AddVehicleToInventory(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(m_selectedItem.ItemKey));
                break;
            case TypeInfoScript.eItemType.Weapon:
                m_playerProfile.AddWeaponToInventory(SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(m_selectedItem.ItemKey));
                break;
            default:
                Debug.LogError("Invalid Item Found : " + m_selectedItem.ItemKey);
                break;
        }
        // Reverses the ToggleCanvas(false) made at the start of the spin.
        ToggleCanvas(true);
    }



    public void SpinTheWheel()
    {
        // Blocks the back key until OnClaim clears it, so the spin cannot be abandoned halfway.
        Mainscript.OverrideBackKey = true;
        m_infiniteRollGrp.scroll = false;
        if (m_btnInstigator)
            m_btnInstigator.gameObject.SetActive(false);
        if (null != m_gatchaFlowFX)
        {
            m_gatchaFlowFX.Play();
        }
        m_doneButton.SetActive(false);
        // With the default m_showStopTimer of 2, the stop button appears two seconds after the
        // strip starts animating.
        Invoke("ShowStop", m_showStopTimer);
        m_infiniteRollGrp.SetAnimate(true);
        ToggleCanvas(false);
    }

    void Update()
    {
    }

    void PickItemFromNewGatcha(string _itemKey)
    {
        // Returns the first entry with a matching key. Because copies share one object, any match
        // is the same item. With no match, nothing is selected and the claim button stays hidden.
        foreach (GatchaItem gachaObj in m_gatchaItems)
        {
            if (_itemKey == gachaObj.ItemKey)
            {
                GatchaAquired(gachaObj);
                break;
            }
        }
    }

    /// <summary>
    /// This method picks the item from the list on the basis of its probablity.
    /// </summary>
    void PickItem()
    {
        // Weighted draw. The roll is compared against cumulative ranges over the expanded list, so
        // each copy adds its own weight. For entries weighted 30, 10, 30, 30, a roll of 45 misses
        // [0,30) and [30,40), then lands in [40,70) on the third entry. A roll past the final sum
        // picks nothing.
        float _rndProb = UnityEngine.Random.Range(1f, 100f);
        float _from = 0;
        foreach (GatchaItem gachaObj in m_gatchaItems)
        {
            if (_rndProb >= _from && _rndProb < (_from + gachaObj.Probablity))
            {
                // Cancels any Invoke still pending under the name SpinGatcha before the win is
                // shown.
                CancelInvoke("SpinGatcha");
                GatchaAquired(gachaObj);
                m_itemSelected = true;
                break;
            }
            _from += gachaObj.Probablity;
        }
    }



    /// <summary>
    /// Gatchas the aquired.
    /// </summary>
    /// <param name="_item">item.</param>
    void GatchaAquired(GatchaItem _item)
    {
        // Only forwards to SetSelectedItem.
        SetSelectedItem(_item);
    }

    void SetSelectedItem(GatchaItem _item)
    {
        // Freezes the strip and turns on alpha weighting while the stop button folds away and the
        // claim button unfolds in its place.
        m_selectedItem = _item;
        m_infiniteRollGrp.scroll = false;
        m_infiniteRollGrp.applyAlpha = true;
        m_claimButton.SetActive(true);
        m_stopButton.GetComponent<DOTweenAnimation>().DOPlayById("Fold");
        m_claimButton.GetComponent<DOTweenAnimation>().DOPlayById("UnFold");
        ShowGratification(_item);
		if (iPanel)
		{
			iPanel.SetText("Title", string.Format("{0} > {1}", ScriptLocalization.Get("key_gacha"), ScriptLocalization.Get(m_selectedGatchaPack.Name)), -1);
		}
    }

    void ShowGratification(GatchaItem _item)
    {
        // Vehicle and TauntCard prizes have no case here, so the claim text keeps whatever it last
        // held.
        switch (_item.ItemType)
        {
            case TypeInfoScript.eItemType.Consumable:
                m_claimText.text = ScriptLocalization.Get("key_PerkAquired");
                break;
            case TypeInfoScript.eItemType.Currency:
                m_claimText.text = ScriptLocalization.Get("key_CurrencyAquired");
                break;
            case TypeInfoScript.eItemType.Weapon:
                m_claimText.text = ScriptLocalization.Get("key_WeaponAquired");
                break;
        }
        m_claimGratification.SetActive(true);
        m_claimGratification.GetComponent<DOTweenAnimation>().DORestart(false);
    }

    #region GATCHA SETUP

    /// <summary>
    /// Overloads taking GatchaModel. Calls made with a GatchaItemContainer, as SetSelectedGatcha
    /// makes, resolve to the overloads further down that take that type.
    /// </summary>
    void SetupConsumable(GatchaItem _item, GatchaModel _imageContainer)
    {
        // Every field here repeats the same consumable lookup by item key.
        _imageContainer.Sprite = ParentManager.m_uiManagerRef.GetConsumableImage(SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(_item.ItemKey).MyType);

        _imageContainer.ItemKey = _item.ItemKey;
        _imageContainer.ItemHeader = ScriptLocalization.Get("key_consumable_" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(_item.ItemKey).MyType.ToString());
        _imageContainer.ItemDesc = "X" + _item.ItemCount;
        _imageContainer.ConsumableType = SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(_item.ItemKey).MyType;

    }

    void SetUpWeapon(GatchaItem _item, GatchaModel _imageContainer)
    {
        if (_imageContainer != null)
        {
            _imageContainer.Sprite = UtilityClass.Load<Sprite>("UIIcons/WeaponsIcon/" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_item.ItemKey).IconName);
        }
        _imageContainer.ItemKey = _item.ItemKey;
        _imageContainer.ItemHeader = ScriptLocalization.Get("KEY_" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_item.ItemKey).MyType.ToString());
        _imageContainer.ItemDesc = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_item.ItemKey).Name + " " + SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_item.ItemKey).ThreatRating;
    }

    void SetupTauntCard(GatchaItem _item, SingleImageContainer _imageContainer)
    {
    }

    void SetupCurrency(GatchaItem _item, GatchaModel _imageContainer)
    {
        // Enum.Parse with ignoreCase true means the item key must name an eCurrencyType member in
        // any letter case, so "grind" gives GRIND. Any other key throws ArgumentException.
        _imageContainer.Sprite = ParentManager.m_uiManagerRef.GetCurrencyIcon((eCurrencyType)Enum.Parse(typeof(eCurrencyType), _item.ItemKey, true));
        _imageContainer.ItemKey = _item.ItemKey;
        _imageContainer.ItemHeader = _item.ItemKey;
        _imageContainer.ItemDesc = "X" + _item.ItemCount;
    }

    void SetupVehicle(GatchaItem _item, GatchaModel _imageContainer)
    {
        _imageContainer.Sprite = UtilityClass.Load<Sprite>("UIIcons/VehiclesIcon/" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_item.ItemKey).IconName);
        _imageContainer.ItemKey = _item.ItemKey;
        _imageContainer.ItemHeader = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_item.ItemKey).MyType.ToString();
        _imageContainer.ItemDesc = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_item.ItemKey).Name + " " + SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_item.ItemKey).ThreatRating;
    }

    //GatchaItem version
    void SetupConsumable(GatchaItem _item, GatchaItemContainer _imageContainer)
    {
        _imageContainer.Sprite = ParentManager.m_uiManagerRef.GetConsumableImage(SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(_item.ItemKey).MyType);

        _imageContainer.ItemKey = _item.ItemKey;
        _imageContainer.ItemHeader = ScriptLocalization.Get("key_consumable_" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(_item.ItemKey).MyType.ToString());
        _imageContainer.ItemDesc = "X" + _item.ItemCount;
        _imageContainer.ConsumableType = SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(_item.ItemKey).MyType;
        // The outer ring takes the active-type colour and the inner fill the general consumable
        // colour, both chosen by ColorManager from the same consumable type.
        _imageContainer.m_consumableContainerRing.color = ColorManager.GetColorForActiveConusmableType(SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(_item.ItemKey).MyType);
        _imageContainer.m_consumableContainer.color = ColorManager.GetColorForConusmableType(SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(_item.ItemKey).MyType);

    }

    void SetUpWeapon(GatchaItem _item, GatchaItemContainer _imageContainer)
    {
        if (null != _imageContainer)
        {
            // Uses the sideways weapon icon set for the horizontal strip.
            _imageContainer.Sprite = UtilityClass.Load<Sprite>("UIIcons/WeaponsIconSideways/" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_item.ItemKey).IconName+"+_Sideways");
        }

        // Forces a 300 by 150 image size to suit the sideways sprite.
        _imageContainer.m_itemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 150);

        _imageContainer.ItemKey = _item.ItemKey;
        _imageContainer.ItemHeader = ScriptLocalization.Get("KEY_" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_item.ItemKey).MyType.ToString());
        _imageContainer.ItemDesc = ScriptLocalization.Get(SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_item.ItemKey).Name) + " " + SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_item.ItemKey).ThreatRating;
    }

    void SetupTauntCard(GatchaItem _item, GatchaItemContainer _imageContainer)
    {
    }

    void SetupCurrency(GatchaItem _item, GatchaItemContainer _imageContainer)
    {
        _imageContainer.Sprite = ParentManager.m_uiManagerRef.GetCurrencyIcon((eCurrencyType)Enum.Parse(typeof(eCurrencyType), _item.ItemKey, true));
        _imageContainer.ItemKey = _item.ItemKey;
        // Header key is built from the lowercased item key, so "GRIND" reads "key_grind".
        _imageContainer.ItemHeader = ScriptLocalization.Get("key_" + _item.ItemKey.ToLower());
        _imageContainer.ItemDesc = "X" + _item.ItemCount;
    }

    void SetupVehicle(GatchaItem _item, GatchaItemContainer _imageContainer)
    {
        _imageContainer.Sprite = UtilityClass.Load<Sprite>("UIIcons/VehiclesIcon/" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_item.ItemKey).IconName);
        _imageContainer.ItemKey = _item.ItemKey;
        // The vehicle header is the raw type name, while the description below is localized and
        // followed by the threat rating.
        _imageContainer.ItemHeader = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_item.ItemKey).MyType.ToString();
        _imageContainer.ItemDesc = ScriptLocalization.Get(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_item.ItemKey).Name) + " " + SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_item.ItemKey).ThreatRating;
    }

    #endregion

    #region UI EVENTS

    public void OnFocus(GameObject _gObject)
    {
        // Objects without a GatchaItemContainer are ignored, both for the info panel and for
        // resolving a pending pick.
        GatchaItemContainer _item = _gObject.GetComponent<GatchaItemContainer>();
        if (null != _item)
        {
			if (iPanel)
			{
				iPanel.SetText("Name", _item.ItemHeader, -1);
				iPanel.SetText("Power", _item.ItemDesc, -1);
				iPanel.SetText("Altitude", string.Empty, -1);
			}
            // Consumes the flag armed by OnStop, stops the flow particles and awards the focused
            // item. Later focus changes only update the info panel.
            if (m_itemSelected)
            {
                m_itemSelected = false;
                if (null != m_gatchaFlowFX)
                {
                    m_gatchaFlowFX.Stop(false);
                }

                PickItemFromNewGatcha(_item.ItemKey);
            }
        }
    }

    public void OutFocus(GameObject _gObject)
    {
		// Hides the info panel rows and blanks the header and detail texts.
		if (iPanel)
		{
			iPanel.SetVisibility("Name", false);
			iPanel.SetVisibility("Power", false);
			iPanel.SetVisibility("Altitude", false);
        }
        m_itemHeader.text = string.Empty;
        m_itemDetails.text = string.Empty;

    }

    public void OnSliderChange(Vector2 _pos)
    {
        // Maps the normalized horizontal scroll position to a pip index. With 6 pips, x = 0.5
        // gives 3, and x = 1 gives 6, so the index runs from 0 to PipCount.
        if (_pos.x >= 0 && _pos.x <= 1)
        {
            m_pipsController.SetCurrentIndex((int)(_pos.x * m_pipsController.PipCount));
        }
    }
    #endregion

    #region HELPER METHODS
    /// <summary>
    /// Removes the owend items from the gatcha list and balance the probablities
    /// </summary>
    /// <returns>The owened items.</returns>
    /// <param name="_gatchaItems">gatcha items.</param>
    public List<GatchaItem> RemoveOwenedItems(List<GatchaItem> _gatchaItems)
    {
        // Drops weapons and vehicles the player already owns and pools their weight. Consumables,
        // currency and taunt cards are always kept.
        float _accuval = 0f;
        List<GatchaItem> _filteredItems = new List<GatchaItem>();

        foreach (GatchaItem _item in _gatchaItems)
        {
            switch (_item.ItemType)
            {
                case TypeInfoScript.eItemType.Weapon:
                    if (m_playerProfile.IsWeaponBought(_item.ItemKey))
                    {
                        _accuval += _item.Probablity;
                        continue;
                    }
                        // Reached only when the weapon is not owned, so the item falls through to
                        // be copied.
                        break;
                case TypeInfoScript.eItemType.Vehicle:
                    if ((m_playerProfile.IsVehicleBought(_item.ItemKey)))
                    {
                        _accuval += _item.Probablity;
                        continue;
                    }
                    break;
            }

            // A new GatchaItem is added instead of the original, so the rebalance below never
            // changes the pack's own data.
            _filteredItems.Add(new GatchaItem { ItemType = _item.ItemType, ItemKey = _item.ItemKey, Probablity = _item.Probablity, ItemCount = _item.ItemCount });
        }

        if (_accuval > 0)
        {
            // Spreads the pooled weight evenly. With A 20 (owned), B 30 and C 50, the pool is 20
            // over two items, so B becomes 40 and C 60. If every item was owned, the list is empty
            // and comes back empty.
            _accuval /= _filteredItems.Count;
            foreach (GatchaItem _item in _filteredItems)
            {
                _item.Probablity += _accuval;
            }
        }

        return _filteredItems;
    }

    public List<GatchaItem> CreateFullGatcha(List<GatchaItem> _gatchaItems)
    {
        // Repeats each item floor(weight / lowest) times so the strip shows rarer items less
        // often. Weights 10, 25 and 65 give 1, 2 and 6 copies, as 2.5 floors to 2. Copies are the
        // same object, and an empty input gives an empty list.
        List<GatchaItem> _fullGatchaItems = new List<GatchaItem>();
        float _lowestProb = GetLowestProbablity(_gatchaItems);
        foreach (GatchaItem _gatchaItem in _gatchaItems)
        {
            int _noOfEntries = (int)Mathf.FloorToInt((_gatchaItem.Probablity / _lowestProb));
            for (int _count = 0; _count < _noOfEntries; _count++)
            {
                _fullGatchaItems.Add(_gatchaItem);
            }
        }

        // Shuffle, from the Utils extensions, mixes the copies along the strip. PickItem's
        // cumulative ranges follow this order.
        _fullGatchaItems.Shuffle();
        return _fullGatchaItems;
    }

    float GetLowestProbablity(List<GatchaItem> _gatchaItems)
    {
        // Starting at 100 means an empty list, or one where every weight is 100 or more, returns
        // 100.
        float _lowest = 100;
        foreach (GatchaItem _item in _gatchaItems)
        {
            if (_item.Probablity < _lowest)
            {
                _lowest = _item.Probablity;
            }

        }
        return _lowest;
    }

    private void SendRGABuyClickEvent(string _key, bool _isLocked)
    {
        // Called from OnBuy with _isLocked false, so Param_2 there is "Unlocked". Params 5 to 8
        // carry the player's last mission context.
        RGAEvent rogueEvent = new RGAEvent();
        rogueEvent.EventName = "Store_Gatcha_SubMenu";
        rogueEvent.Param_0 = "Buy";
        rogueEvent.Param_1 = _key;
        if (_isLocked)
            rogueEvent.Param_2 = "Locked";
        else
            rogueEvent.Param_2 = "Unlocked";

        rogueEvent.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        rogueEvent.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        rogueEvent.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        rogueEvent.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        rogueEvent.SendEvent();
    }

    void SendRGA(GatchaDataPack _container, bool _isLocked)
    {
        // Logs the pack's cost as a sink. GRIND, INTEL and PREMIUM map to currency ids 1, 2 and 3
        // with the matching wallet balance. Any other currency type leaves those fields unset.
        RGAEvent rogueEvent = new RGAEvent();
        rogueEvent.EventName = "Mystery_Crates";
        rogueEvent.Param_0 = _container.Key;
        if (_isLocked)
            rogueEvent.Param_2 = "Locked";
        else
            rogueEvent.Param_2 = "Unlocked";

        rogueEvent.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        rogueEvent.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        rogueEvent.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        rogueEvent.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        rogueEvent.Param_9 = "Store";
        rogueEvent.Param_10 = "Sink";
        switch (_container.Cost.GetNonZeroCurrency().type)
        {
            case eCurrencyType.GRIND:
                rogueEvent.currencyID = "1";
                rogueEvent.currencyAmount = "" + _container.Cost.GetNonZeroCurrency().value;
                rogueEvent.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency;
                break;
            case eCurrencyType.INTEL:
                rogueEvent.currencyID = "2";
                rogueEvent.currencyAmount = "" + _container.Cost.GetNonZeroCurrency().value;
                rogueEvent.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
                break;
            case eCurrencyType.PREMIUM:
                rogueEvent.currencyID = "3";
                rogueEvent.currencyAmount = "" + _container.Cost.GetNonZeroCurrency().value;
                rogueEvent.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny;
                break;
    }
    rogueEvent.SendEvent();
}

    private void SendRGAOnClaim(GatchaItem _item)
    {
        // Logs the claimed item's type, key and count as a source of value, as opposed to the sink
        // events sent on purchase.
        RGAEvent rogueEvent = new RGAEvent();
        rogueEvent.EventName = "Mystery_Crates_Reward";
        rogueEvent.Param_0 = ""+_item.ItemType;
        rogueEvent.Param_1 = _item.ItemKey;
        rogueEvent.Param_2 = "" + _item.ItemCount;
        rogueEvent.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        rogueEvent.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        rogueEvent.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        rogueEvent.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        rogueEvent.Param_9 = "Store";
        rogueEvent.Param_10 = "Source";
        rogueEvent.SendEvent();
    }

    private void SendRGAOnAssetBuy(CurrencyItem item)
    {
        // Same currency mapping as SendRGA, but it uses the CurrencyItem resolved in OnBuy rather
        // than the pack's listed cost.
        RGAEvent rogueEvent = new RGAEvent();
        rogueEvent.EventName = "Asset_Buy";
        rogueEvent.Param_0 = "Mystery_Crates";
        rogueEvent.Param_1 = m_selectedGatchaPack.Key;
        rogueEvent.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        rogueEvent.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        rogueEvent.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        rogueEvent.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        rogueEvent.Param_9 = "Store";
        rogueEvent.Param_10 = "Sink";
        switch (item.type)
        {
            case eCurrencyType.GRIND:
                rogueEvent.currencyID = "1";
                rogueEvent.currencyAmount = "" + item.value;
                rogueEvent.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency;
                break;
            case eCurrencyType.INTEL:
                rogueEvent.currencyID = "2";
                rogueEvent.currencyAmount = "" + item.value;
                rogueEvent.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
                break;
            case eCurrencyType.PREMIUM:
                rogueEvent.currencyID = "3";
                rogueEvent.currencyAmount = "" + item.value;
                rogueEvent.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny;
                break;
        }
        rogueEvent.SendEvent();
    }
    #endregion
}
