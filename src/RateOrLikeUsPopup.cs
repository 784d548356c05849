/*
 * Shows a popup that asks the player either to rate the game or to like it on Facebook. The
 * variant depends on the type string given to SetPopUpInformation, which must run before either
 * button is pressed: it stores m_type, switches the two containers and loads the reward amount
 * into m_CurrContainer. Yes grants the container's currency, opens a page, marks the matching
 * manager and logs an analytics event. No records that the player was asked this session and logs
 * "RemindLater". Both buttons then close the popup through PopupController.
 */
using UnityEngine;
using System;
using I2.Loc;
using UnityEngine.UI;
using ZalreLia;
using ZalreLia.ReedemRewardAPI;
using Utils;
using UnityEngine.SceneManagement;

public class RateOrLikeUsPopup : PopUp
{
    public GameObject m_rateUsContainer;
    public GameObject m_likeUsContainer;
    public Text title;
    public Text bodyMessage;
    public Text noResponseTxt;
    public Text yesResponseTxt;
    public Image FaceBookbtnimage; // only used for Like Us modal
    public Image Imgpremiumcurrency;
    public Text freeReward;
    string titleString, bodyString, noLabel, yesLabel;
    private string m_type;
    public CurrencyContainer m_CurrContainer;
    private CurrencyItem m_RewardCurrency;
    
    /// <summary>
    /// Checked every frame, so the back key closes the popup without recording an answer or sending
    /// an event.
    /// </summary>
    void Update()
    {

        if (Input.GetKeyUp(KeyCode.Escape))
        {

            PopupController.Instance.DeactivatePopup();

        }
    }

    public void YesBtnClicked()
    {
        // The grant happens before the type check, so it runs for any m_type; for the like variant
        // SetPopUpInformation set the amount to 0.
        SingletonManager<GlobalManager>.Get.AddCurrencyItem(m_CurrContainer.GetCurrencyItem());

        if (m_type == "Rate")
        {
            Application.OpenURL("https://games.example/shadowstrike/rateus_android.php");
            SingletonManager<GlobalManager>.Get.m_AppRatingManager.SetAppAsRated();
            // Sent after AddCurrencyItem, so the balance logged for the event already includes
            // this reward.
            SendRGAonRateOrLikeUs(m_type, "Rate_Us", m_CurrContainer.GetCurrencyItem());
        }
        else if (m_type == "FacebookLike")
        {
            Application.OpenURL("https://games.example/shadowstrike/fb_like.php");
            SingletonManager<GlobalManager>.Get.m_AppLikeUsManager.SetAppAsRated();
            SendRGAonRateOrLikeUs(m_type, "FB_Like", m_CurrContainer.GetCurrencyItem());
        }

        PopupController.Instance.DeactivatePopup();
    }

    public void NoBtnClicked()
    {
        // Any type other than "Rate" counts as the like prompt here, whereas YesBtnClicked acts
        // only on an exact "FacebookLike".
        if(m_type == "Rate")
        {
            SingletonManager<GlobalManager>.Get.m_AppRatingManager.AskedForSession();
        }
        else
        {
            SingletonManager<GlobalManager>.Get.m_AppLikeUsManager.AskedForSession();
        }

        // No item is passed, so SendRGAonRateOrLikeUs substitutes a zero premium item and leaves
        // the currency fields empty.
        SendRGAonRateOrLikeUs(m_type, "RemindLater");
        PopupController.Instance.DeactivatePopup();
    }

    public void SetPopUpInformation(string type, string inTitle, string inBody, string inNoLabel = "", string inYesLabel = "")
    {
        m_type = type;
        if (m_type == "Rate")
        {
            m_rateUsContainer.SetActive(true);
            m_likeUsContainer.SetActive(false);
            FaceBookbtnimage.gameObject.SetActive(false);
            // The reward uses the value PluginsManager returns for this key, or "3" if that is
            // null or empty; for example, a missing value gives 3 premium and "5" gives 5.
            m_CurrContainer.ShowCurrency(eCurrencyType.PREMIUM,
                Convert.ToInt32(string.IsNullOrEmpty(PluginsManager.GetVariableValue("KEY_GAMEVAR_REWARD_RU")) ? "3" : PluginsManager.GetVariableValue("KEY_GAMEVAR_REWARD_RU")),false);
        }
        else
        {
            m_rateUsContainer.SetActive(false);
            m_likeUsContainer.SetActive(true);
            FaceBookbtnimage.gameObject.SetActive(true);
            // The like variant offers no reward: the premium icon and free-reward text are hidden
            // and the container shows 0.
            Imgpremiumcurrency.gameObject.SetActive(false);
            freeReward.gameObject.SetActive(false);
            m_CurrContainer.ShowCurrency(eCurrencyType.PREMIUM, 0,false);
        }
        // All four arguments are localization keys; the no and yes labels default to "" when
        // omitted.
        title.text = ScriptLocalization.Get(inTitle);
        bodyMessage.text = ScriptLocalization.Get(inBody);
        noResponseTxt.text = ScriptLocalization.Get(inNoLabel);
        yesResponseTxt.text = ScriptLocalization.Get(inYesLabel);
    }

    /// <summary>
    /// Builds one analytics event. The event name depends only on whether the type is "Rate",
    /// Param_0 carries the action label, Params 5–8 copy the profile's last-mission details, and
    /// Param_10 is a fixed string.
    /// </summary>
    void SendRGAonRateOrLikeUs(string RorLeve,string sube,CurrencyItem item = null)
    {
        RGAEvent rga = new RGAEvent();
        if (RorLeve == "Rate")
        {
            rga.EventName = "Rate_Us_Popup"; // required
        }
        else
        {
            rga.EventName = "Like_Us_Popup"; // required
        }
        
        rga.Param_0 = sube;
        rga.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        rga.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        rga.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        rga.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        rga.Param_10 = "Source";

        if(item == null)
        {
            item = new CurrencyItem(eCurrencyType.PREMIUM,0);
        }

        // Currency fields are set only for a positive amount, with IDs "1", "2" and "3" for GRIND,
        // INTEL and PREMIUM; for example, Rate with 3 premium gives ID "3", amount "3" and the
        // current premium wallet balance. Any other currency type leaves them unset.
        if (item.value > 0)
        {
            switch (item.type)
            {
                case eCurrencyType.GRIND:
                    rga.currencyID = "1";
                    rga.currencyAmount = "" + item.value;
                    rga.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency;
                    break;
                case eCurrencyType.INTEL:
                    rga.currencyID = "2";
                    rga.currencyAmount = "" + item.value;
                    rga.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
                    break;
                case eCurrencyType.PREMIUM:
                    rga.currencyID = "3";
                    rga.currencyAmount = "" + item.value;
                    rga.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny;
                    break;
            }
        }

        rga.SendEvent();
    }
}
