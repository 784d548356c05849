/*
 * Drives a five-page store carousel (vehicles, weapons, consumables, packs, gatcha). It keeps
 * m_index, the scrollbar value and the pip indicator in step, and fills the shared bottom bar with
 * one container per item of the current page. OnEnable restores the page saved in the UI manager's
 * m_selectedIndex. SwitchToNext and SwitchToPrevious move one page at a time, and each move runs
 * SetSelectedScreen, which clears and repopulates the bottom bar. When a bottom-bar button fires,
 * GoToScreen writes the choice and m_index back to the UI manager, switches to the matching detail
 * screen and sends an analytics event, so coming back lands on the same page.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;
using UnityEngine.UI;
using DG.Tweening;

public class StoreNavigationController : StoreUIController
{
    public Scrollbar m_scrollbar;
    /// <summary>
    /// Page index 0 to 4 in the order vehicles, weapons, consumables, packs, gatcha, with the
    /// scrollbar held at a quarter of it (2 gives 0.5). It starts on consumables and keeps its last
    /// value across disable and enable unless the UI manager supplies a saved page.
    /// </summary>
    private int m_index = 2;
    public PipController m_pipController;
    public GameObject nxtBtn;
    public GameObject preBtn;
    /// <summary>
    /// Cleared on each OnEnable; Update sets it once it has had to snap the scrollbar back to
    /// m_index.
    /// </summary>
    private bool m_isCorrected;
    public GameObject m_StoreDefaultScreen;
    public RectTransform m_CampaignBtn;
    private Vector2 m_CampaignBtnPos;
    public Sprite[] m_weaponClassIcons;

    public Color ActiveConsumableColor = Color.white;
    public Color PassiveConsumableColor = Color.white;


    public void Start()
    {

    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Paired with the removal in OnDisable, so the handler is added once per enabled period
        // rather than stacking up.
        m_bottomBarControllerRef.ButtonPressEvent += GoToScreen;

        // -1 means no category was picked. Any other value is the page GoToScreen saved before
        // leaving, so returning from a detail screen reopens that page.
        if (ParentManager.m_uiManagerRef.m_selectedIndex != -1)
        {
            m_index = ParentManager.m_uiManagerRef.m_selectedIndex;
        }
        if (null != m_pipController)
        {
            // One pip per page; PipCount - 1 is then the last index used by the next-arrow checks.
            m_pipController.SetUpPips(5);
            m_pipController.SetCurrentIndex(m_index);
        }

        // Arrows show only where a move is possible: with 5 pips, index 0 hides the previous arrow
        // and index 4 hides the next arrow.
        if (preBtn)
            preBtn.SetActive(m_index>0);

        if (nxtBtn)
            nxtBtn.SetActive(m_index < m_pipController.PipCount-1);

        SetSelectedScreen();
        // Rearms the Update check that snaps the scrollbar to m_index after the store opens.
        m_isCorrected = false;

        // With no saved category the bottom bar stays hidden and the campaign button sits low at
        // (-40, 40). Otherwise it uses the raised position (-15, 140), which SetSelectedScreen
        // also applies.
        if (ParentManager.m_uiManagerRef.m_selectedIndex == -1)
        {
            m_bottomBarObject.SetActive(false);
            m_CampaignBtn.anchoredPosition = new Vector2(-40, 40);
        }
        else
        {
            m_CampaignBtn.anchoredPosition = new Vector2(-15, 140);
        }
    }

    /// <summary>
    /// Closes any open popup before switching to the map screen, then plays the click sound.
    /// </summary>
    public void GotoCampaign()
    {
        PopupController.Instance.DeactivatePopup();
        ParentManager.ParentManager.SwitchState("UGUIMapScreen", true,true,true);

        AudioController.Instance.PlayUISound("button_click", false);
    }

    /// <summary>
    /// Applies m_index by moving the scrollbar 0.25 per page (index 3 gives 0.75), then rebuilds
    /// the bottom bar with that page's builder. An index outside 0 to 4 only moves the scrollbar.
    /// </summary>
    void SetSelectedScreen()
    {
        if (ParentManager.m_uiManagerRef.m_selectedIndex != -1)
        {
            m_CampaignBtn.anchoredPosition = new Vector2(-15, 140);
        }

        m_scrollbar.value = 0.25f * m_index;

        if (m_index == 0)
        {
            OnVehicles();
        }
        else if (m_index == 1)
        {
            OnWeapons();
        }
        else if (m_index == 2)
        {
            OnConsumables();
        }
        else if (m_index == 3)
        {
            OnPacks();
        }
        else if (m_index == 4)
        {
            OnGatcha();
        }
    }

    /// <summary>
    /// Runs each frame until one correction is made. While the scrollbar already equals m_index *
    /// 0.25 the flag stays false and the check repeats. The first time they differ, the value is
    /// reset and checking stops until the next OnEnable.
    /// </summary>
    void Update()
    {
        // This is to make sure the scroll bar is adjusted to the current value upon coming to store
        if (m_isCorrected == false)
        {
            if (m_scrollbar.value != m_index * 0.25f)
            {
                m_scrollbar.value = m_index * 0.25f;
                m_isCorrected = true;
            }
        }
    }

    protected override void PopulateBottomBar()
    {
        base.PopulateBottomBar();
    }

    public override void OnDisable()
    {
        // The handler added in OnEnable is removed, and the bar's spawned containers cleared, only
        // when the bottom bar object exists.
        if (null != m_bottomBarObject)
        {
            m_bottomBarControllerRef.ButtonPressEvent -= GoToScreen;
            m_bottomBarControllerRef.Clear();
        }

        // Leaves the scrollbar at the first page; OnEnable and Update set it back from m_index
        // next time.
        m_scrollbar.value = 0.0f;
        base.OnDisable();
    }

    public override void SetAllUIInfo()
    {
        base.SetAllUIInfo();
    }

    /// <summary>
    /// Handles a bottom-bar press, with _buttonName identifying the item; the current page decides
    /// how it is read. m_index is stored first so the store reopens on this page, and the bottom
    /// bar is shown again for the return.
    /// </summary>
    public void GoToScreen(string _buttonName)
    {
        ParentManager.m_uiManagerRef.m_selectedIndex = m_index;

        m_bottomBarObject.SetActive(true);

        if (m_index == 0)
        {
            ParentManager.m_uiManagerRef.m_selectedVehicle = _buttonName;
            ParentManager.SwitchState("VehicleScreen",true,false);

            // Reports the vehicle as Locked when its LevelRequired exceeds the player's level.
            // Required 5 against level 3 gives Locked, and equal levels give Unlocked.
            if(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_buttonName).LevelRequired > SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level)
            {
                SendRGA("Store_Vehicle_Menu", _buttonName, true);
            }
            else
            {
                SendRGA("Store_Vehicle_Menu", _buttonName, false);
            }
        }
        else if (m_index == 1)
        {
            // Enum.Parse throws ArgumentException unless the string matches a WeaponGroup member
            // name; OnWeapons names each container with weaponGroup.ToString().
            ParentManager.m_uiManagerRef.m_WeaponGrpSelected = (TypeInfoScript.WeaponGroup) System.Enum.Parse(typeof(TypeInfoScript.WeaponGroup), _buttonName);
            ParentManager.SwitchState("WeaponScreen",true,false);
            // Param_1 is HA when the group maps to the high-altitude vehicle type and LA
            // otherwise; weapon events are sent as Unlocked.
            SendRGA("Store_Weapon_Menu", _buttonName, false, ParentManager.m_uiManagerRef.GetVehicleGroupForWeapon(ParentManager.m_uiManagerRef.m_WeaponGrpSelected) == eVehicleType.HIGHALTITUDE ? "HA" : "LA");
        }
        else if (m_index == 2)
        {
            // Same parsing rule as for weapons, against the ConsumableType names that
            // OnConsumables gives its containers.
            ParentManager.m_uiManagerRef.m_selectedConsumable = (TypeInfoScript.ConsumableType) System.Enum.Parse(typeof(TypeInfoScript.ConsumableType), _buttonName);
            ParentManager.SwitchState("ConsumableScreen",true,false);
            SendRGA("Store_Consumable_Cat_Menu", _buttonName, false);
        }
        else if (m_index == 3)
        {
            // Packs and gatcha share m_selectedKey; OnPacks and OnGatcha name their containers
            // with the data Keys.
            ParentManager.m_uiManagerRef.m_selectedKey = _buttonName;
            
                ParentManager.SwitchState("PacksScreen",true,false);
            
        }
        else if (m_index == 4)
        {
            ParentManager.m_uiManagerRef.m_selectedKey = _buttonName;
            
                ParentManager.SwitchState("GatchaScreen",true,false);
            SendRGA("Store_Gatcha_Menu", _buttonName, false);
        }
    }

    /// <summary>
    /// Advances one page while the scrollbar is below 1.0. From index 3 (0.75) it moves to 4 (1.0),
    /// and a further press changes nothing. The scrollbar and m_index move together before the page
    /// is rebuilt.
    /// </summary>
    public void SwitchToNext()
    {
        AudioController.Instance.PlayUISound("button_click", false);

        if (m_scrollbar.value < 1.0f)
        {
            m_scrollbar.value += 0.25f;
            m_index++;
            m_pipController.SetCurrentIndex(m_index);
            SetSelectedScreen();
        }

        if (preBtn)
            preBtn.SetActive(m_index>0);

        if (nxtBtn)
            nxtBtn.SetActive(m_index < m_pipController.PipCount-1);
    }

    /// <summary>
    /// Steps back one page; both the scrollbar and m_index must be above zero, so neither goes
    /// negative.
    /// </summary>
    public void SwitchToPrevious()
    {
        AudioController.Instance.PlayUISound("button_click", false);

        if (m_scrollbar.value > 0.0f && m_index > 0)
        {
            m_scrollbar.value -= 0.25f;
            m_index--;
            m_pipController.SetCurrentIndex(m_index);
            SetSelectedScreen();
        }

        if (preBtn)
            preBtn.SetActive(m_index>0);

        if (nxtBtn)
            nxtBtn.SetActive(m_index < m_pipController.PipCount-1);
    }


    /// <summary>
    /// Builds the consumable tiles from a fixed list of six types, filling containers by position.
    /// spawnedObjectIndex advances only when a ConsumableContainer was found, so a slot without one
    /// is read again for the next type.
    /// </summary>
    private void OnConsumables()
    {
        int spawnedObjectIndex = 0;

        m_bottomBarControllerRef.Clear();

        List<TypeInfoScript.ConsumableType> consumableForwardRefQuery =
            new List<TypeInfoScript.ConsumableType>
                {
                    TypeInfoScript.ConsumableType.HA_AIRSTRIKE,
                    TypeInfoScript.ConsumableType.HA_MISSILEDAMAGE,
                    TypeInfoScript.ConsumableType.HA_RAPIDCANNON,
                    TypeInfoScript.ConsumableType.LA_MISSILESTRIKE,
                    TypeInfoScript.ConsumableType.LA_MGDAMAGE,
                    TypeInfoScript.ConsumableType.LA_ROCKETDAMAGE
                };
        // Requests one container per list entry, so the tile count follows the list length.
        m_bottomBarControllerRef.SetUpBottomBar("ConsumableContainer", consumableForwardRefQuery.Count, 0);

        foreach (TypeInfoScript.ConsumableType consumableType in consumableForwardRefQuery)
        {
            if (consumableType == TypeInfoScript.ConsumableType.NONE)
                continue;

            ConsumableContainer cc =
                m_bottomBarControllerRef.SpawnedObjects[spawnedObjectIndex].GetComponent<ConsumableContainer>();

            if (null != cc)
            {
                cc.m_isUnloadRequired = false;

                cc.m_mainImage.sprite = ParentManager.m_uiManagerRef.GetConsumableImage(consumableType);

                cc.m_mainImage.SetNativeSize();
                // Native size first, then scaled to 60%, so each tile's size follows its sprite's
                // pixel size.
                cc.m_mainImage.rectTransform.localScale = new Vector3(0.6f, 0.6f, 1f);

                cc.m_consumableCount.text =
                    SingletonManager<GlobalManager>.Get.m_playerProfile.GetConsumableCount(consumableType).ToString();

                cc.m_headingText.text = I2.Loc.ScriptLocalization.Get("key_consumable_" + consumableType.ToString());
                cc.gameObject.name = consumableType.ToString();

                cc.m_bgImage.color = ColorManager.GetColorForConusmableType(consumableType);
                cc.m_ring.color = ColorManager.GetColorForActiveConusmableType(consumableType);

                // If LA/HA type of Consumable
                if ((int) (consumableType) < 50)
                {
                    // Enum values below 50 are labelled LA and hide the HA image; the rest are
                    // labelled HA and hide the LA image.
                    cc.m_haImage.gameObject.SetActive(false);
                    cc.m_halaText.text = "LA";
                }
                else
                {
                    cc.m_laImage.gameObject.SetActive(false);
                    cc.m_halaText.text = "HA";
                }

                // An offer adds a notification badge. The sale tag is decided separately, from the
                // consumable pack keys of this type.
                if (SingletonManager<GlobalManager>.Get.m_notificationManager.IsConsumableTypeOnOffer(consumableType))
                {
                    AddNotificationOnButtons(cc, "CONSUMABLES");
                }

                ShowSaleTag(
                    SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetAllConsumablePackKeysForType(
                        consumableType), cc.m_offertag);

                spawnedObjectIndex++;
            }
        }
    }


    /// <summary>
    /// Six SingleText tiles, one per listed weapon group, filled by position; there is no null
    /// check on the SingleImageContainer lookup.
    /// </summary>
    private void OnWeapons()
    {
        int spawnedObjectIndex = 0;

        m_bottomBarControllerRef.Clear();

        m_bottomBarControllerRef.SetUpBottomBar("SingleText", 6, 0);

        List<TypeInfoScript.WeaponGroup> weaponsRefQuery = new List<TypeInfoScript.WeaponGroup>
        {
            TypeInfoScript.WeaponGroup.Bomb,
            TypeInfoScript.WeaponGroup.AMR,
            TypeInfoScript.WeaponGroup.Missile,
            TypeInfoScript.WeaponGroup.Rocket,
            TypeInfoScript.WeaponGroup.Cannon,
            TypeInfoScript.WeaponGroup.Machinegun
        };

        foreach (TypeInfoScript.WeaponGroup weaponGroup in weaponsRefQuery)
        {
            if (weaponGroup == TypeInfoScript.WeaponGroup.NONE)
                continue;

            if (weaponGroup == TypeInfoScript.WeaponGroup.Countermeasure)
                continue;

            if (weaponGroup == TypeInfoScript.WeaponGroup.Any)
                continue;

            if (weaponGroup == TypeInfoScript.WeaponGroup.Howitzer)
                continue;

            SingleImageContainer sic =
                m_bottomBarControllerRef.SpawnedObjects[spawnedObjectIndex].GetComponent<SingleImageContainer>();
            sic.m_mainImage.sprite = ParentManager.m_uiManagerRef.GetWeaponClassIcon(weaponGroup).sprite;
            sic.m_mainImage.SetNativeSize();
            sic.m_headingText.text = I2.Loc.ScriptLocalization.Get("KEY_" + weaponGroup.ToString().ToLower());
            sic.gameObject.name = weaponGroup.ToString();
            sic.m_isUnloadRequired = false;

            // The UI manager filters this group's weapons against the player's last unlocked tier,
            // and the resulting list drives the sale tag.
            List<string> discoutedWeapons =
                ParentManager.m_uiManagerRef.RemoveWeaponsWithInvalidDiscount(
                    SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponsOfType(weaponGroup),
                    SingletonManager<GlobalManager>.Get.m_playerProfile.GetLastUnclockedTier());

            if (SingletonManager<GlobalManager>.Get.m_notificationManager.IsWeaponClassOnOffer(weaponGroup))
            {
                AddNotificationOnButtons(sic, "WEAPONS");
            }
            ShowSaleTag(discoutedWeapons , sic.m_offertag);

            spawnedObjectIndex++;
        }
    }


    /// <summary>
    /// Lays out one tile per vehicle and pads the bar to at least four tiles with coming-soon slots
    /// at the end.
    /// </summary>
    private void OnVehicles()
    {
        int spawnedObjectIndex = 0;
        int emptyCount = 0;

        m_bottomBarControllerRef.Clear();

        // Example: 2 vehicles give emptyCount 2 and four tiles; 4 or more vehicles get no padding.
        if (SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData.Count < 4)
        {
            emptyCount = 4 - SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData.Count;
        }

        m_bottomBarControllerRef.SetUpBottomBar("VehicleContainer",
                                                SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData.Count +
                                                emptyCount, 0);

        foreach (GameObject item in m_bottomBarControllerRef.SpawnedObjects)
        {
            VehicleContainer vc = item.GetComponent<VehicleContainer>();

            if (null != vc)
            {
                // Tiles at position Count - emptyCount and beyond are padding. With 2 vehicles,
                // positions 2 and 3 become coming soon. The index is raised before the checks, so
                // the values 3 and 4 pick the low- and high-altitude placeholder art. With 3
                // vehicles only the last tile, index 4, gets the high-altitude art.
                if (spawnedObjectIndex >= m_bottomBarControllerRef.SpawnedObjects.Count - emptyCount)
                {
                    vc.SetToComingSoon();
                    spawnedObjectIndex++;

                    if (spawnedObjectIndex == 3)
                    {
                        vc.m_mainImage.sprite = UtilityClass.Load<Sprite>("UIIcons/VehiclesIcon/l_alt_veh2");
                    }

                    if (spawnedObjectIndex == 4)
                    {
                        vc.m_mainImage.sprite = UtilityClass.Load<Sprite>("UIIcons/VehiclesIcon/h_alt_veh2");
                    }

                    vc.m_mainImage.SetNativeSize();
                    vc.m_mainImage.rectTransform.localScale = new Vector3(0.9f, 0.9f, 1f);
                    continue;
                }

                // spawnedObjectIndex is both the tile position and the AllVehicleData index, so
                // tiles follow the data order.
                vc.m_mainImage.sprite =
                    UtilityClass.Load<Sprite>("UIIcons/VehiclesIcon/" +
                                              SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[
                                                  spawnedObjectIndex].IconName);
                vc.m_mainImage.SetNativeSize();
                vc.m_mainImage.rectTransform.localScale = new Vector3(0.9f, 0.9f, 1f);
                vc.m_headingText.text =
                    I2.Loc.ScriptLocalization.Get(
                        SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[spawnedObjectIndex].Name);

                vc.gameObject.name =
                    SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[spawnedObjectIndex].Key;

                // Sets the altitude label and hides the icon for the other altitude.
                if (SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[spawnedObjectIndex].MyType ==
                    eVehicleType.HIGHALTITUDE)
                {
                    vc.m_haLaLabel.text = "HA";
                    vc.m_lowAlt.gameObject.SetActive(false);
                }
                else
                {
                    vc.m_haLaLabel.text = "LA";
                    vc.m_highAlt.gameObject.SetActive(false);
                }


                if (SingletonManager<GlobalManager>.Get.m_notificationManager.VehicleOnOffer.Contains(
                    SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[spawnedObjectIndex].Key))
                {
                    AddNotificationOnButtons(vc,"VEHICLES");
                }

                ShowDiscount(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData[spawnedObjectIndex],
                             vc.m_offertag);

                spawnedObjectIndex++;
            }
        }
    }


    /// <summary>
    /// Same padding scheme as vehicles, over the packs for the player's current tier.
    /// m_playerProfile is fetched from GlobalManager on first use.
    /// </summary>
    private void OnPacks()
    {
        int spawnedObjectIndex = 0;

        m_bottomBarControllerRef.Clear();

        if (m_playerProfile == null)
        {
            m_playerProfile = SingletonManager<GlobalManager>.Get.m_playerProfile;
        }

        List<PacksData> pds =
            SingletonManager<GlobalManager>.Get.m_dataWarehouse.PacksDataManager.GetPacksForTier(m_playerProfile.CurrentTierIndex);
        int emptyCount = 0;
        if (pds.Count < 4)
        {
            emptyCount = 4 - pds.Count;
        }

        m_bottomBarControllerRef.SetUpBottomBar("SingleText", pds.Count + emptyCount, 0);

        foreach (GameObject item in m_bottomBarControllerRef.SpawnedObjects)
        {
            SingleImageContainer vc = item.GetComponent<SingleImageContainer>();

            if (null != vc)
            {
                if (spawnedObjectIndex >= m_bottomBarControllerRef.SpawnedObjects.Count - emptyCount)
                {
                    vc.SetToComingSoon();
                    spawnedObjectIndex++;
                    continue;
                }

                vc.m_mainImage.sprite =
                    UtilityClass.Load<Sprite>("UIIcons/PacksIcon/" + pds[spawnedObjectIndex].IconName);
                vc.m_mainImage.SetNativeSize();
                vc.m_headingText.text = I2.Loc.ScriptLocalization.Get(pds[spawnedObjectIndex].Name);
                vc.m_isUnloadRequired = false;

                vc.gameObject.name = pds[spawnedObjectIndex].Key;

                if (SingletonManager<GlobalManager>.Get.m_notificationManager.PacksOnOffer.Contains(pds[spawnedObjectIndex].Key))
                {
                    AddNotificationOnButtons(vc, "PACKS");
                }

                ShowDiscount(pds[spawnedObjectIndex], vc.m_offertag);
                spawnedObjectIndex++;
            }
        }
    }

    /// <summary>
    /// Mirrors OnPacks for the current tier's gatcha packs. Here spawnedObjectIndex advances for
    /// every spawned object, including those without a SingleImageContainer, so each data entry
    /// stays tied to its tile position.
    /// </summary>
    private void OnGatcha()
    {
        m_bottomBarControllerRef.Clear();

        if (m_playerProfile == null)
        {
            m_playerProfile = SingletonManager<GlobalManager>.Get.m_playerProfile;
        }

        if (null != m_bottomBarControllerRef)
        {
            int spawnedObjectIndex = 0;

            m_bottomBarControllerRef.Clear();

            List<GatchaDataPack> gds =
                SingletonManager<GlobalManager>.Get.m_dataWarehouse.GatchaDataManager.GetGatchaPacksForTier(
                    m_playerProfile.CurrentTierIndex);
            int emptyCount = 0;
            if (gds.Count < 4)
            {
                emptyCount = 4 - gds.Count;
            }

            m_bottomBarControllerRef.SetUpBottomBar("SingleText", gds.Count + emptyCount, 0);

            foreach (GameObject item in m_bottomBarControllerRef.SpawnedObjects)
            {
                SingleImageContainer vc = item.GetComponent<SingleImageContainer>();

                if (null != vc)
                {
                    if (spawnedObjectIndex >= m_bottomBarControllerRef.SpawnedObjects.Count - emptyCount)
                    {
                        vc.SetToComingSoon();
                        spawnedObjectIndex++;
                        continue;
                    }

                    vc.m_mainImage.sprite =
                        UtilityClass.Load<Sprite>("UIIcons/GatchaIcon/" + gds[spawnedObjectIndex].IconName);
                    vc.m_mainImage.SetNativeSize();
                    vc.m_headingText.text = I2.Loc.ScriptLocalization.Get(gds[spawnedObjectIndex].Name);

                    vc.gameObject.name = gds[spawnedObjectIndex].Key;

                    if (SingletonManager<GlobalManager>.Get.m_notificationManager.GatchaOnOffer.Contains(gds[spawnedObjectIndex].Key))
                    {
                        AddNotificationOnButtons(vc, "MYSTERY CRATES");
                    }

                    ShowDiscount(gds[spawnedObjectIndex], vc.m_offertag);
                }

                spawnedObjectIndex++;
            }
        }
    }

    /// <summary>
    /// True only for LA_ROCKETDAMAGE, LA_MGDAMAGE, HA_MISSILEDAMAGE and HA_RAPIDCANNON. Any other
    /// type, including LA_MISSILESTRIKE and HA_AIRSTRIKE, gives false.
    /// </summary>
    private bool ISActiveConusmableType(TypeInfoScript.ConsumableType _type)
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
    /// Builds and sends one analytics event. Param_0 is the item key, Param_1 is set only when
    /// given, and Param_2 is Locked or Unlocked. Params 5 to 8 are copied from the player's last
    /// mission data.
    /// </summary>
    void SendRGA(string _eventName, string _key, bool _isLocked, string param1 = null)
    {
        RGAEvent rgaEvent = new RGAEvent();
        rgaEvent.EventName = _eventName;
        rgaEvent.Param_0 = _key;

        if (param1 != null)
        {
            rgaEvent.Param_1 = param1;
        }

        if (_isLocked)
            rgaEvent.Param_2 = "Locked";

        else
            rgaEvent.Param_2 = "Unlocked";

        rgaEvent.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        rgaEvent.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        rgaEvent.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        rgaEvent.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        rgaEvent.SendEvent();
    }
}
