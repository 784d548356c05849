/*
 * Shows one currency price, and when it is clicked charges the player, runs the caller's success
 * action, sends a regeneration analytics event and closes. SetPopupInfo sets the price and the
 * action before use. CloseCurrentPopup clears the action before deactivating, so a popup closed
 * without buying never runs it.
 */
using UnityEngine;
using ZalreLia;
using UnityEngine.UI;
using System;
using I2.Loc;


public class RepairPaymentPopup : PopUp
{
    /// <summary>
    /// Set by SetPopupInfo, run only in CurrencyClicked, and cleared by CloseCurrentPopup.
    /// </summary>
    private System.Action OnSuccessPurchase;
    public Text m_txtCloseMsg, m_txtPopupHeader, m_txtItemDesc;
    public CurrencyContainer m_CurrContainer;
    
    
	// Use this for initialization
	void Start () {
        base.Start();
	}
	
	// Update is called once per frame
	void Update () {
        base.Update();
	}

    /// <summary>
    /// Runs the back-key callback if one is set, then closes through the base Close.
    /// </summary>
    void ClosePop(GameObject _ob)
    {
        if (this.OnBackKey != null)
        {
            this.OnBackKey();
        }
        Close();
    }

    public void CloseCurrentPopup()
    {
        OnSuccessPurchase = null;
        PopupController.Instance.DeactivatePopup();
    }
    
    /// <summary>
    /// Sets the popup info.
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="val">Value.</param>
    /// <param name="callfunc">Callfunc.</param>
    public void SetPopupInfo(eCurrencyType type,int val,Action callfunc = null)
    {
        OnSuccessPurchase = callfunc;
        m_CurrContainer.ShowCurrency(type,val);
    }

    /// <summary>
    /// The GUI button or image that referenced by "m_CurrContainer".
    /// </summary>
    public void CurrencyClicked()
    {
        // Charges the item read back from the container, which holds the type and value given to
        // SetPopupInfo.
        CurrencyItem item = m_CurrContainer.GetCurrencyItem();
        SingletonManager<GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase(item);
        if (OnSuccessPurchase != null)
        {
            OnSuccessPurchase.Invoke();
        }

        // Sent after the charge, so the balance reported is the balance after the purchase.
        SendRGARegenrationPopup(item);
        // Clears any close callback before deactivating, so it does not run after a successful
        // purchase.
        OnClosed = null;
        PopupController.Instance.DeactivatePopup();
    }

    /// <summary>
    /// GRIND, INTEL and PREMIUM map to ids "1", "2" and "3" with that wallet's balance, and other
    /// types leave both strings empty; Param_0 is the selected mission's category and key joined by
    /// a dot.
    /// </summary>
    private void SendRGARegenrationPopup(CurrencyItem item)
    {
        string strcurrencyId = string.Empty;
        string strcurrAmount = string.Empty;

        switch (item.type)
        {
            case (eCurrencyType.GRIND):
                strcurrencyId = "1";
                strcurrAmount = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency.ToString();
                break;
            case (eCurrencyType.INTEL):
                strcurrencyId = "2";
                strcurrAmount = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency.ToString();
                break;
            case (eCurrencyType.PREMIUM):
                strcurrencyId = "3";
                strcurrAmount = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny.ToString();
                break;
        }
        string strMissionType = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionCategory.ToString() +
                                "." +SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.Key;
        RGAEvent rgaEvent;
        rgaEvent = new RGAEvent();
        rgaEvent.EventName = "Regeneration";
        rgaEvent.Param_0 = strMissionType;
        rgaEvent.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        rgaEvent.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        rgaEvent.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        rgaEvent.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        rgaEvent.Param_10 = "Sink";
        rgaEvent.currencyID = strcurrencyId;
        rgaEvent.currencyAmount = item.value.ToString();
        rgaEvent.accountBalance = strcurrAmount;
        rgaEvent.SendEvent();
    }

}
