/*
 * Drives one store slot. Populate fills the art, and for paid items also the gold amount and
 * price; free slots get their labels and claimed state from HandleFreeButtons. BuyButton routes by
 * m_myType: paid types start a Unibill purchase and log a Facebook checkout event, while free
 * types go through HandleFreeBuy to an action handler. The Facebook, Twitter, YouTube and rate
 * handlers grant premium currency, set a done flag, open a page and send a Free_Coins_Explore
 * analytics event. The flags those handlers set are the ones HandleFreeButtons reads, so a claimed
 * slot comes back already marked claimed. Offerwall credit arrives later through a static
 * IronSource event that the slot subscribes to and unhooks on destroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZalreLia;
using Unibill;
using ZalreLia.Utilities;

public class SmartIAPSlot : MonoBehaviour
{

    public Image bgImage;
    public Text txtValue;
    public Image icon;
    public Text txtDesc;
    public Text btnIapvaluetxt;
    public Button btnBuy;

    public Text m_bonusText;
    public Text m_offerText;

    public GameObject m_offerObject;
    public GameObject m_claimedObject;

    public Image m_smallGoldImage;

    /// <summary>
    /// Unibill product set only by the three-argument Populate. BuyButton's paid path reads its
    /// LocalId, local price and currency symbol, so a paid slot must be populated that way before
    /// the button is pressed.
    /// </summary>
    private PurchasableItem item;
    public int slotGold;

    public SmartIAPPopup m_popupRef;
    public NotificationBadgeHandler m_notificationHandler;

    /// <summary>
    /// Slot type copied from the asset. BuyButton treats any value greater than IAPDataType.NONE as
    /// a free action and every other value as a paid Unibill product. HandleFreeButtons picks its
    /// texts from it.
    /// </summary>
    private IAPDataType m_myType;
    public bool initialized;

    /// <summary>
    /// Sets up a slot without a Unibill item: applies the asset art, then lets HandleFreeButtons
    /// write the texts and claimed state for the slot's type. A type with no case in
    /// HandleFreeButtons keeps the prefab's texts, with the small gold image shown.
    /// </summary>
    public void Populate(IAPDataAssets asset, int gold)
    {
        m_myType = asset.type;
        // A missing sprite hides that image rather than leaving the prefab's sprite visible.
        // SetNativeSize below still runs on the image either way.
        if (null != asset.bgTexture)
            bgImage.sprite = asset.bgTexture;
        else
            bgImage.gameObject.SetActive(false);

        if (null != asset.iconTexture)
            icon.sprite = asset.iconTexture;
        else
            icon.gameObject.SetActive(false);

        // Sizes each image's rect to its sprite's own pixel size, so art of different sizes keeps
        // its proportions.
        bgImage.SetNativeSize();
        icon.SetNativeSize();
        HandleFreeButtons();
    }

    /// <summary>
    /// function to populate the iap slot with data
    /// </summary>
    /// <param name="asset">IAPDataAssets instance</param>
    /// <param name="goldvalue">gold to show</param>
    /// <param name="slotItem">current Unibill purchasableitem</param>
    public void Populate(IAPDataAssets asset, int goldvalue, PurchasableItem slotItem)
    {
        // Same art setup as the two-argument overload, but it skips HandleFreeButtons, because
        // paid slots take their texts from the gold value and the store price.
        m_myType = asset.type;
        if (null != asset.bgTexture)
            bgImage.sprite = asset.bgTexture;
        else
            bgImage.gameObject.SetActive(false);

        if (null != asset.iconTexture)
            icon.sprite = asset.iconTexture;
        else
            icon.gameObject.SetActive(false);

        bgImage.SetNativeSize();
        icon.SetNativeSize();

        slotGold = goldvalue;
        txtValue.text = goldvalue.ToString();
        // When the store gives an empty price string, the button shows the localized key_getWeapon
        // text instead.
        btnIapvaluetxt.text = string.IsNullOrEmpty(slotItem.localizedPriceString) ? I2.Loc.ScriptLocalization.Get("key_getWeapon") : slotItem.localizedPriceString;
        // The badge is turned on only when the notification manager lists this product id among
        // its IAP offers and a handler is assigned. Otherwise the badge's active state is left as
        // the prefab had it.
        if (SingletonManager<GlobalManager>.Get.m_notificationManager.IAPOffers.Contains(slotItem.Id) && null != m_notificationHandler)
        {
            m_notificationHandler.gameObject.SetActive(true);
            m_notificationHandler.CheckForNotification();
        }
        // Stored last, after the texts are written; BuyButton's paid branch depends on it.
        item = slotItem;
    }

    //handle the ui of the free ones
    private void HandleFreeButtons()
    {
        // The small gold image starts visible, and each branch that shows no amount turns it off
        // again. Repeated calls therefore settle on the state for the current type and flag.
        m_smallGoldImage.gameObject.SetActive(true);

        switch (m_myType)
        {
            case IAPDataType.FACEBOOK:
                // Facebook and rate-us read their claimed state from a saved bool, while Twitter
                // and YouTube read it from m_gameData flags. These keys must stay identical to the
                // ones OnClickFacebook and OnClickRateus write, or a claimed reward would show as
                // claimable again.
                if (!DataSaveUtility.Instance.GetBool("FacebookLike_DONE"))
                {
                    txtValue.text = string.Empty;
                    m_smallGoldImage.gameObject.SetActive(false);
                    txtDesc.text = I2.Loc.ScriptLocalization.Get("key_GET");
                    btnIapvaluetxt.text = I2.Loc.ScriptLocalization.Get("key_LIKE_US");
                }
                else
                {
                    txtValue.text = string.Empty;
                    txtDesc.text = string.Empty;
                    m_smallGoldImage.gameObject.SetActive(false);
                    btnBuy.gameObject.SetActive(false);
                    m_claimedObject.SetActive(true);
                }
                break;

            case IAPDataType.TWITTER:
                if (!SingletonManager<GlobalManager>.Get.m_gameData.TwitterRewardClaimed)
                {
                    // The amount comes from the same remote variable key that OnClickTwitter
                    // grants, so the shown and granted values match.
                    txtValue.text = GetValueForItem("KEY_GAMEVAR_REWARD_TW").ToString();
                    txtDesc.text = I2.Loc.ScriptLocalization.Get("key_GET");
                    btnIapvaluetxt.text = I2.Loc.ScriptLocalization.Get("key_FOLLOW");
                }
                else
                {
                    txtValue.text = string.Empty;
                    txtDesc.text = string.Empty;
                    m_smallGoldImage.gameObject.SetActive(false);
                    btnBuy.gameObject.SetActive(false);
                    m_claimedObject.SetActive(true);
                }
                break;

            case IAPDataType.YOUTUBE:
                if (!SingletonManager<GlobalManager>.Get.m_gameData.YoutubeRewardClaimed)
                {
                    txtValue.text = GetValueForItem("KEY_GAMEVAR_REWARD_YT").ToString();
                    txtDesc.text = I2.Loc.ScriptLocalization.Get("key_GET");
                    btnIapvaluetxt.text = I2.Loc.ScriptLocalization.Get("key_WATCH");
                }
                else
                {
                    txtValue.text = string.Empty;
                    txtDesc.text = string.Empty;
                    m_smallGoldImage.gameObject.SetActive(false);
                    btnBuy.gameObject.SetActive(false);
                    m_claimedObject.SetActive(true);
                }
                break;

            // The offerwall has no claimed branch here. It only switches to the claimed look when
            // a credit reaches OnOfferwallRequestResult.
            case IAPDataType.OFFERWALL:
                txtValue.text = string.Empty;
                txtDesc.text = I2.Loc.ScriptLocalization.Get("key_OFFERWALL_MSG");
                btnIapvaluetxt.text = I2.Loc.ScriptLocalization.Get("key_OFFERWALL");
                break;

            case IAPDataType.RATEUS:
                if (!DataSaveUtility.Instance.GetBool("Rate_DONE"))
                {
                    txtValue.text = GetValueForItem("KEY_GAMEVAR_REWARD_RU").ToString();
                    txtDesc.text = I2.Loc.ScriptLocalization.Get("key_GET");
                    btnIapvaluetxt.text = I2.Loc.ScriptLocalization.Get("key_RATE_US");
                }
                else
                {
                    txtValue.text = string.Empty;
                    txtDesc.text = string.Empty;
                    m_smallGoldImage.gameObject.SetActive(false);
                    btnBuy.gameObject.SetActive(false);
                    m_claimedObject.SetActive(true);
                }
                break;
            // The video slot always shows its reward amount and never a claimed state.
            case IAPDataType.VIDEO:
                txtValue.text = GetValueForItem("KEY_GAMEVAR_REWARD_VID").ToString();
                txtDesc.text = I2.Loc.ScriptLocalization.Get("key_VIDEO_MSG");
                btnIapvaluetxt.text = I2.Loc.ScriptLocalization.Get("key_VIDEO"); ;

                break;
        }
    }

    /// <summary>
    /// Button handler. For paid types with Unibill not initialised, it shows a network popup when
    /// offline, or raises ReinitUnibillEvent with this item when online. In both cases it returns
    /// before RefreshCurrency.
    /// </summary>
    public void BuyButton()
    {
        AudioController.Instance.PlayUISound("button_click");

        // Relies on enum values: every IAPDataType greater than NONE is handled as a free action.
        if (m_myType > IAPDataType.NONE)
        {
            HandleFreeBuy();
        }
        else
        {
            if (!Unibiller.Initialised)
            {
                if (!AsyncController.Instance.IsNetworkAvailable)
                {
                    ShowOKPopUp(I2.Loc.ScriptLocalization.Get("key_network"), I2.Loc.ScriptLocalization.Get("key_disconnected"));
                }
                else if (SmartIAPPopup.ReinitUnibillEvent != null)
                {
                    SmartIAPPopup.ReinitUnibillEvent(item);
                }
                return;
            }
            ZalreLiaLogs.Log("RGUNIBILL item" + item);
            // The local price and ISO symbol are converted through GlobalManager.GetIAPPriceInUSD
            // before logging. The event reports USD as the currency and a quantity of 1.
            FacebookController.Instance.LogInitiatedCheckoutEvent(item.LocalId, eCurrencyType.PREMIUM.ToString(), 1, true, "USD", GlobalManager.GetIAPPriceInUSD(item.priceInLocalCurrency, item.isoCurrencySymbol));
            Unibiller.initiatePurchase(item, string.Empty);
            if (null != m_popupRef)
                m_popupRef.ToggleLoadingIndicator(true);
        }

        // Reached after free actions and after started purchases, but not after the early return
        // above.
        if (null != m_popupRef)
            m_popupRef.RefreshCurrency();
    }

    //handle the free min clicks
    private void HandleFreeBuy()
    {
        // A type value with no case here does nothing.
        switch (m_myType)
        {
            case IAPDataType.FACEBOOK:
                OnClickFacebook();
                break;
            case IAPDataType.TWITTER:
                OnClickTwitter();
                break;
            case IAPDataType.YOUTUBE:
                OnClickYoutube();
                break;
            case IAPDataType.RATEUS:
                OnClickRateus();
                break;
            case IAPDataType.OFFERWALL:
                OnOfferWall();
                break;
            case IAPDataType.VIDEO:
                OnVideoClick();
                break;
        }
    }

    //set the button state to claim
    private void  SetToClaim()
    {
        txtDesc.text = string.Empty;
        txtValue.text = string.Empty;
        m_smallGoldImage.gameObject.SetActive(false);
        m_claimedObject.SetActive(true);
        btnBuy.gameObject.SetActive(false);
    }

    private void OnClickFacebook()
    {
        // Hiding the buy button first means a second press cannot reach this handler again.
        SetToClaim();

        CurrencyItem item = new CurrencyItem(eCurrencyType.PREMIUM, (int)0);
        SingletonManager<GlobalManager>.Get.AddCurrencyItem(item);

        // This saved flag is what makes HandleFreeButtons show the claimed state on later
        // populates.
        DataSaveUtility.Instance.SetBool("FacebookLike_DONE", true);
        Application.OpenURL("https://game.example/shadowstrike/fb_like.php");

        SendRGAFreeEvent("FB_Like", item);
    }

    private void OnClickTwitter()
    {
        SetToClaim();

        // GetValueForItem returns a float, and the cast truncates it toward zero. For example, 4.7
        // grants 4, and an empty variable grants 3.
        CurrencyItem item = new CurrencyItem(eCurrencyType.PREMIUM, (int)GetValueForItem("KEY_GAMEVAR_REWARD_TW"));
        SingletonManager<GlobalManager>.Get.AddCurrencyItem(item);

        // This is the m_gameData flag that HandleFreeButtons checks for the TWITTER case.
        SingletonManager<GlobalManager>.Get.m_gameData.TwitterRewardClaimed = true;
        Application.OpenURL("https://game.example/shadowstrike/twitter.php");
        SendRGAFreeEvent("Twitter_Follow", item);
    }

    private void OnClickYoutube()
    {
        SetToClaim();

        CurrencyItem item = new CurrencyItem(eCurrencyType.PREMIUM, (int)GetValueForItem("KEY_GAMEVAR_REWARD_YT"));
        SingletonManager<GlobalManager>.Get.AddCurrencyItem(item);

        SingletonManager<GlobalManager>.Get.m_gameData.YoutubeRewardClaimed = true;
        Application.OpenURL("https://game.example/shadowstrike/youtube_video.php");

        SendRGAFreeEvent("Youtube", item);
    }

    private void OnClickRateus()
    {
        SetToClaim();

        CurrencyItem item = new CurrencyItem(eCurrencyType.PREMIUM, (int)GetValueForItem("KEY_GAMEVAR_REWARD_RU"));
        SingletonManager<GlobalManager>.Get.AddCurrencyItem(item);

        // Must match the Rate_DONE key read in HandleFreeButtons.
        DataSaveUtility.Instance.SetBool("Rate_DONE", true);
        Application.OpenURL("https://game.example/shadowstrike/rateus_android.php");

        SendRGAFreeEvent("Rate_Us", item);
    }

    private void OnOfferWall()
    {
        // All three checks must pass; otherwise the click does nothing and no event is sent.
        if (RGAdSupportManager.IsDeviceCapableToShowAds() && RGAdSupportManager.CanShowAds() && IsOfferwallEnabled())
        {
            ShowOfferWallAds("iap_store_offerwall");
            // Passing null leaves the event's currency fields unset, since nothing is granted yet.
            // The credit comes later through OnOfferwallRequestResult.
            SendRGAFreeEvent("Offerwall", null);
        }
    }

    public bool IsOfferwallEnabled()
    {
        return IronSource.Agent.isOfferwallAvailable();
    }

    void ShowOfferWallAds(string placement)
    {
        // Removing before adding keeps exactly one subscription from this slot, however many times
        // the offerwall is opened. Without it, the static event would call the handler once per
        // earlier click.
        IronSourceEvents.onOfferwallAdCreditedEvent -= OnOfferwallRequestResult;
        IronSourceEvents.onOfferwallAdCreditedEvent += OnOfferwallRequestResult;

        IronSource.Agent.showOfferwall(placement);
    }

    /// <summary>
    /// Converts the credits entry with Convert.ToInt32 and releases that many premium units through
    /// RGAdSupportManager. totalCredits is only logged. The slot then switches to the claimed look.
    /// </summary>
    void OnOfferwallRequestResult(System.Collections.Generic.Dictionary<string, object> dict)
    {
        ZalreLiaLogs.Log("I got OfferwallAdCreditedEvent, current credits = " + dict["credits"] + " totalCredits = " + dict["totalCredits"]);
        RGAdSupportManager.ReleaseOfferWallRewardReward(eCurrencyType.PREMIUM.ToString(), System.Convert.ToInt32(dict["credits"]));
        SetToClaim();
    }

    private void OnVideoClick()
    {
    }

    private void OnDestroy()
    {
        // Unhooks from the static IronSource event so a later credit does not call into a
        // destroyed slot.
        IronSourceEvents.onOfferwallAdCreditedEvent -= OnOfferwallRequestResult;
    }

    /// <summary>
    /// Looks up a remote game variable by key and parses it as a float, returning 3.0 when the
    /// value is null or empty. For example, "5" gives 5.0. A non-numeric value makes float.Parse
    /// throw a FormatException.
    /// </summary>
    private static float GetValueForItem(string _key)
    {
        if (!string.IsNullOrEmpty(PluginsManager.GetVariableValue(_key)))
        {
            return float.Parse(PluginsManager.GetVariableValue(_key));
        }
        else
        {
            return 3.0f;
        }
    }

    /// <summary>
    /// Opens the OkPopup through PopupController. With no callback, its button runs
    /// DeactivatePopup.
    /// </summary>
    private void ShowOKPopUp(string title, string msg, System.Action method = null)
    {
        OKPopup okPopup = (OKPopup)PopupController.Instance.ActivatePopup("OkPopup");
        if (method == null)
        {
            okPopup.SetPopUpInformation(title, msg, DeactivatePopup);
        }
        else
        {
            okPopup.SetPopUpInformation(title, msg, method);
        }
    }


    private void OnPurchaseFail(PurchaseFailedEvent _event)
    {
        Debug.LogError("################ PURCHASE FAILED");
    }

    private void DeactivatePopup()
    {
        PopupController.Instance.DeactivatePopup();
    }

    /// <summary>
    /// Builds a Free_Coins_Explore analytics event. Param_0 names the action, and Param_5 to
    /// Param_8 carry the player's last mission, mission result, boss and winning mission.
    /// </summary>
    void SendRGAFreeEvent(string _key, CurrencyItem item)
    {
        RGAEvent rgaEvent = new RGAEvent();
        rgaEvent.EventName = "Free_Coins_Explore";
        rgaEvent.Param_0 = _key;
        rgaEvent.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        rgaEvent.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        rgaEvent.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        rgaEvent.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        rgaEvent.Param_9 = "Source";

        if (item != null)
        {

            // Maps each currency type to a fixed id string: GRIND 1, INTEL 2, PREMIUM 3. The
            // granted value and the current wallet balance are sent as strings. Other types leave
            // these fields unset.
            switch (item.type)
            {
                case eCurrencyType.GRIND:
                    rgaEvent.currencyID = "1";
                    rgaEvent.currencyAmount = string.Empty + item.value;
                    rgaEvent.accountBalance = string.Empty + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency;
                    break;
                case eCurrencyType.INTEL:
                    rgaEvent.currencyID = "2";
                    rgaEvent.currencyAmount = string.Empty + item.value;
                    rgaEvent.accountBalance = string.Empty + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
                    break;
                case eCurrencyType.PREMIUM:
                    rgaEvent.currencyID = "3";
                    rgaEvent.currencyAmount = string.Empty + item.value;
                    rgaEvent.accountBalance = string.Empty + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny;
                    break;
            }
        }

        rgaEvent.SendEvent();
    }
}
