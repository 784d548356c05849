/*
 * Runs the redeem-code popup. Update enables the redeem button only while the input field holds
 * text. A click, when the network is available, shows a "RevengeLoading" popup, sends the code
 * through ReedemReward.Reedem and clears the field. OnReedemProcessResult receives the callback:
 * for a result that is neither collected nor an error, it parses DeveloperData into
 * m_rewardsContainer, shows "RedeemedPopUp" for the first reward and adds every item to the player
 * profile. Otherwise it replaces the loading popup with a "DoneButtonPopup" error. The helpers
 * pick icons and labels per item type from the data warehouse.
 */
using UnityEngine;
using Utils;
using System;
using ZalreLia;
using UnityEngine.UI;
using ZalreLia.ReedemRewardAPI;
using DG.Tweening;
using I2.Loc;

public class RedeemController : PopUp
{
    public Text m_gameURL;
    /// <summary>
    /// Created empty in Start and replaced by parseRewardData for each successful redeem.
    /// </summary>
    private RewardsContainer m_rewardsContainer;
    
    public InputField m_textInput;
    private String m_redeemResult;

    public Button m_redeemButton;
    public DOTweenAnimation m_CTA;


    public override void Start()
    {
        // Only null is checked, so an empty value is still assigned to the label.
        if(PluginsManager.GetVariableValue("GameNameURL") != null)
        {
            m_gameURL.text = PluginsManager.GetVariableValue("GameNameURL");
        }

        base.Start();
        m_rewardsContainer = new RewardsContainer();
    }

    void Update()
    {

        // Runs each frame, so the button colour, interactability and the CTA tween follow the
        // field's content; DOPause or DOPlay is called on every frame.
        if (m_textInput.text == string.Empty)
        {
            DisableRedeemButton();
        }
        else
        {
            EnableRedeemButton();
        }
    }

    public void DisableRedeemButton()
    {
        m_redeemButton.GetComponentInChildren<Text>().color = Color.grey;
        m_redeemButton.interactable = false;
        m_CTA.DOPause();
    }
    public void EnableRedeemButton()
    {
        m_redeemButton.GetComponentInChildren<Text>().color = SingletonManager<ColorManager>.Get.Green_Color;
        m_redeemButton.interactable = true;
        m_CTA.DOPlay();
    }

    public void CloseRedeemPopUp()
    {
        PopupController.Instance.DeactivatePopup();
    }

    public void RedeemButtonClick()
    {
        // Without a network the click does nothing: no popup is shown and the entered text is
        // kept.
        if (AsyncController.Instance.IsNetworkAvailable)
        {
            // Every branch of OnReedemProcessResult calls DeactivatePopup before activating its
            // next popup, and this loading popup is the one activated last.
            PopupController.Instance.ActivatePopup("RevengeLoading");

            // The code is read before the field is cleared; clearing it makes the next Update
            // disable the button.
            ReedemReward.Reedem(m_textInput.text, new ReedemReward.ReedemRewardDelegate(OnReedemProcessResult));

            m_textInput.text = string.Empty;
        }

       
    }

    public void RedirectURLBtnClick()
    {
        Application.OpenURL(PluginsManager.GetVariableValue("GameRedirectURL"));
    }

    void OnReedemProcessResult(ReedemRewardData result)
    {
        if (result != null)
        {
            // Success requires both flags to be false; a collected code or an error flag both lead
            // to the "Invalid Key" message.
            if ((!result.IsCollected) && (!result.IsError))
            {
                parseRewardData(result.DeveloperData);

                PopulateReward();
                AddRewardToInventory();

            }
            else
            {
                PopupController.Instance.DeactivatePopup();

                PopUp t_redeemedInvalid = PopupController.Instance.ActivatePopup("DoneButtonPopup");
                t_redeemedInvalid.gameObject.GetComponent<DoneButtonPopup>().m_titleForPopup.text = "Invalid Key";
                t_redeemedInvalid.gameObject.GetComponent<DoneButtonPopup>().m_contentForPopup.text = "Incorrect Redeem code / Invalid Key.";
            }
        }
        else
        {
            // A null result means the request itself gave no data, reported as "Redeem Failed".
            m_redeemResult = "null";

            PopupController.Instance.DeactivatePopup();

            PopUp t_redeemFailed = PopupController.Instance.ActivatePopup("DoneButtonPopup");
            t_redeemFailed.gameObject.GetComponent<DoneButtonPopup>().m_titleForPopup.text = "Redeem Failed";
            t_redeemFailed.gameObject.GetComponent<DoneButtonPopup>().m_contentForPopup.text = "Could not redeem the code. Please try again.";
        }

    }

    void parseRewardData(String rewardString)
    {
        // DeveloperData is deserialized by DataSaveUtility into a new RewardsContainer, replacing
        // the previous one.
        m_rewardsContainer = DataSaveUtility.Instance.Create<RewardsContainer>(rewardString);
    }

    void PopulateReward()
    {
        PopupController.Instance.DeactivatePopup();
        
        PopUp t_redeemedPopUp = PopupController.Instance.ActivatePopup("RedeemedPopUp");

        // Only item 0 is displayed, so the list needs at least one entry; later items are granted
        // by AddRewardToInventory but not shown.
        t_redeemedPopUp.GetComponent<RedeemedPopupController>().m_reward
            .GetComponentInChildren<Image>().sprite = SetItemImages(m_rewardsContainer.m_rewardItemList[0]);

        // For a consumable, the name label shows its count; for a vehicle, it shows the localized
        // name, with the threat label underneath. For currency and weapons, name and threat are
        // hidden and the count label shows the count or the weapon's localized name.
        if (m_rewardsContainer.m_rewardItemList[0].ItemType == TypeInfoScript.eItemType.Consumable || 
            m_rewardsContainer.m_rewardItemList[0].ItemType == TypeInfoScript.eItemType.Vehicle)
        {
            t_redeemedPopUp.GetComponent<RedeemedPopupController>().m_count.gameObject.SetActive(false);

            t_redeemedPopUp.GetComponent<RedeemedPopupController>().m_name.text = SetThreatAndCount(m_rewardsContainer.m_rewardItemList[0]);
            t_redeemedPopUp.GetComponent<RedeemedPopupController>().m_threat.text = SetThreatOnly(m_rewardsContainer.m_rewardItemList[0]);
        }
        else
        {
            
            t_redeemedPopUp.GetComponent<RedeemedPopupController>().m_threat.gameObject.SetActive(false);
            t_redeemedPopUp.GetComponent<RedeemedPopupController>().m_name.gameObject.SetActive(false);

            t_redeemedPopUp.GetComponent<RedeemedPopupController>().m_count.text =
                SetThreatAndCount(m_rewardsContainer.m_rewardItemList[0]);
        }

        
    }

    public void AddRewardToInventory()
    {
        PlayerProfile t_profile = SingletonManager<GlobalManager>.Get.m_playerProfile; ;
  
        // Each item is granted by type: TauntCard items are skipped without a grant, and unknown
        // types are only logged.
        foreach (RewardItem item in m_rewardsContainer.m_rewardItemList)
        {
            switch (item.ItemType)
            {
                case TypeInfoScript.eItemType.Consumable:
                    // ItemCount is cast to int for AddConsumables.
                    t_profile.AddConsumables(SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(item.ItemKey).MyType, (int)item.ItemCount);
                    break;
                case TypeInfoScript.eItemType.Currency:
                    // The item key is turned into a currency type by GetCurrencyItem, matching
                    // case-insensitively.
                    SingletonManager<GlobalManager>.Get.AddCurrencyItem(GetCurrencyItem(item.ItemKey, item.ItemCount));
                    break;
                case TypeInfoScript.eItemType.TauntCard:
                    break;
                case TypeInfoScript.eItemType.Vehicle:
                    t_profile.AddVehicleToInventory(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(item.ItemKey));
                    break;
                case TypeInfoScript.eItemType.Weapon:
                    t_profile.AddWeaponToInventory(SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(item.ItemKey));
                    break;
                default:
                    Debug.LogError("Invalid Item Found : " + item.ItemKey);
                    break;
            }
           
        }
    }

    public CurrencyItem GetCurrencyItem(String _key, int _count)
    {
        // The key is compared case-insensitively with each enum name; for example, "Premium" gives
        // PREMIUM with _count. An unmatched key returns the item with type and value left as the
        // constructor set them.
        CurrencyItem t_data = new CurrencyItem();

        if (_key.ToLower() == eCurrencyType.PREMIUM.ToString().ToLower())
        {
            t_data.type = eCurrencyType.PREMIUM;
            t_data.value = _count;
        }
        else if (_key.ToLower() == eCurrencyType.GRIND.ToString().ToLower())
        {
            t_data.type = eCurrencyType.GRIND;
            t_data.value = _count;
        }
        else if (_key.ToLower() == eCurrencyType.INTEL.ToString().ToLower())
        {
            t_data.type = eCurrencyType.INTEL;
            t_data.value = _count;
        }

        return t_data;
    }

    Sprite SetItemImages(RewardItem _item)
    {
        // TauntCard and other unlisted types fall to the default, which logs and then tries a
        // consumable icon lookup.
        switch (_item.ItemType)
        {
            case TypeInfoScript.eItemType.Consumable:
                return SetupConsumable(_item);
            case TypeInfoScript.eItemType.Currency:
                return SetupCurrency(_item);
            case TypeInfoScript.eItemType.Vehicle:
                return SetupVehicle(_item);
            case TypeInfoScript.eItemType.Weapon:
                return SetUpWeapon(_item);
            default:
                Debug.LogError("Invalid Item Found : " + _item.ItemKey);
                return SetupConsumable(_item);
        }

    }

    public Sprite SetupCurrency(RewardItem _item)
    {
        // The UIManager is found by object name on every call; Enum.Parse ignores case but throws
        // on a key that names no currency type.
        UIManager uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();

        return uiManager.GetCurrencyIcon((eCurrencyType)Enum.Parse(typeof(eCurrencyType), _item.ItemKey, true));
    }

    public String SetThreatAndCount(RewardItem _item)
    {
        switch (_item.ItemType)
        {
            case TypeInfoScript.eItemType.Consumable:
                return "" + _item.ItemCount;
            case TypeInfoScript.eItemType.Currency:
                return "" + _item.ItemCount;
            case TypeInfoScript.eItemType.Vehicle:
                return "" + ScriptLocalization.Get(SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_item.ItemKey).Name);
            case TypeInfoScript.eItemType.Weapon:
                return "" + ScriptLocalization.Get(SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_item.ItemKey).Name);
            default:
                Debug.LogError("Invalid Item Found : " + _item.ItemKey);
                return "No count found";
        }

    }

    public String SetThreatOnly(RewardItem _item)
    {
        switch (_item.ItemType)
        {
            case TypeInfoScript.eItemType.Consumable:
                return "" + _item.ItemCount;
            case TypeInfoScript.eItemType.Currency:
                return "" + _item.ItemCount;
            case TypeInfoScript.eItemType.Vehicle:
                return "Power: " + SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_item.ItemKey).ThreatRating;
            case TypeInfoScript.eItemType.Weapon:
                // Weapons show a rich-text ratio; for example, a rating of 40 and a total of 120
                // give "Power: 40/120", with 120 coloured.
                return "Power: " + SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_item.ItemKey).ThreatRating
                    + "/<color=#F36946FF>" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_item.ItemKey).GetTotalThreatRatingForWeapon() + "</color>";
            default:
                Debug.LogError("Invalid Item Found : " + _item.ItemKey);
                return "No count found";
        }

    }

    /// <summary>
    /// Icon paths are built as a folder plus a lowercased consumable type name, or the vehicle or
    /// weapon IconName, then loaded through UtilityClass.Load.
    /// </summary>
    public Sprite SetupConsumable(PackItem _item)
    {
        return UtilityClass.Load<Sprite>("UIIcons/ConsumableIcon/" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(_item.ItemKey).MyType.ToString().ToLower());
    }

    public Sprite SetupVehicle(PackItem _item)
    {
        return UtilityClass.Load<Sprite>("UIIcons/VehiclesIcon/" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_item.ItemKey).IconName);
    }

    public Sprite SetUpWeapon(PackItem _item)
    {
        return UtilityClass.Load<Sprite>("UIIcons/WeaponsIcon/" + SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_item.ItemKey).IconName);
    }
    
}
