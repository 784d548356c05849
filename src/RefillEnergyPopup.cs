/*
 * Runs a popup where the player moves stocked energy into active energy and adds stocked energy by
 * buying 1 or 3 units, by a watch-ad button or by a rewarded video, while a countdown shows the
 * refill timer. SetInfo caches the UI manager and both currency containers, subscribes UpdateInfo
 * to the energy system's added and timer-stopped events, and draws the first state. Start reads
 * those cached references, so SetInfo has to run before it. Each purchase or refill subscribes
 * one-shot handlers that unsubscribe themselves and then call UpdateInfo. UpdateInfo recomputes
 * button states, the stocked count text and the three fill icons, and disabled buttons are dimmed
 * to half alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using ZalreLia;
using DG.Tweening;
using I2.Loc;
using System.Collections.Generic;

public class RefillEnergyPopup : PopUp
{
    public Sprite unFilledtexture, filledTexture;
    /// <summary>
    /// FilledEnergy walks indices 0 to 2, so this array must hold at least three icons; icon i-1
    /// stands for the i-th unit of active energy.
    /// </summary>
    public GameObject[] energyFillObj = new GameObject[3];
    /// <summary>
    /// Duration in seconds that FadeAnimation4AllChild passes to each DOFade call.
    /// </summary>
    public float fadeoutdelay = 2;
    public Transform m_buy_1_Energy_CurrencyContainer;
    public Transform m_buy_3_Energy_CurrencyContainer;
    public Text energyRefilltimertxt, playerEnergystoredcounttxt;
    public Button btnWatchAd, btnBuy_1_Enegry, btnBuy_3_Energy, btnRefill;
    /// <summary>
    /// Containers passed to InteractingButtonState, which toggles a Button on the container itself
    /// and then dims or toggles its whole child hierarchy.
    /// </summary>
    public GameObject objWatchAd, objBuy_1_Enegry, objBuy_3_Energy, objRefill;

    UIManager m_uiManagerRef;
    /// <summary>
    /// Cached in SetInfo; they show the chosen price, and the buy handlers read that price back
    /// from them when charging.
    /// </summary>
    CurrencyContainer buy_1_Energy_CurrContainer, buy_3_Energy_CurrContainer;

    /// <summary>
    /// Replaced by OnEnergyReward and handed to RewarderDelegate.PlayVideoFor; it starts as an
    /// empty list.
    /// </summary>
    public IEnumerable<IReward> energyRewards = new List<IReward>();
    #region Callbacks
    public override void Awake()
    {
        base.Awake();
    }
    public override void OnEnable()
    {
        base.OnEnable();
    }
    public override void Start()
    {
        base.Start();
        // Needs m_uiManagerRef and the containers set by SetInfo, otherwise these calls
        // dereference null.
        ShowBuy_1_Energy_Currencies();
        ShowBuy_3_Energy_Currencies();
    }
    void SetBuy_1_Energy_Currencies(CurrencyHolder upgradeCost)
    {
        // The button must carry a CurrencyPriority component; its list decides which single
        // currency of the cost the UI manager returns for display.
        CurrencyItem currency = m_uiManagerRef.GetCurrencyItem(upgradeCost, btnBuy_1_Enegry.gameObject.GetComponent<CurrencyPriority>().LstCurrencyPriority);
        buy_1_Energy_CurrContainer.ShowCurrency(currency.type, currency.value);
    }
    void SetBuy_3_Energy_Currencies(CurrencyHolder upgradeCost)
    {
        CurrencyItem currency = m_uiManagerRef.GetCurrencyItem(upgradeCost, btnBuy_3_Energy.gameObject.GetComponent<CurrencyPriority>().LstCurrencyPriority);
        buy_3_Energy_CurrContainer.ShowCurrency(currency.type, currency.value);
    }
    #endregion
    /// <summary>
    /// Shows the buy 1 energy currencies.
    /// </summary>
    public void ShowBuy_1_Energy_Currencies()
    {
        SetBuy_1_Energy_Currencies(SingletonManager<GlobalManager>.Get.m_gameData.SingleEnergyCost);
        // Buying is allowed only while stock is below its cap; for example, with a cap of 5, a
        // stock of 4 gives true and a stock of 5 gives false.
        bool interactable = !(SingletonManager<GlobalManager>.Get.EnergySystem.StockedPlayerEnergy >= SingletonManager<GlobalManager>.Get.EnergySystem.M_MaxStockedEnergy);
        InteractingButtonState(objBuy_1_Enegry, interactable);
    }

    /// <summary>
    /// Shows the buy 3 energy currencies.
    /// </summary>
    public void ShowBuy_3_Energy_Currencies()
    {
        SetBuy_3_Energy_Currencies(SingletonManager<GlobalManager>.Get.m_gameData.PackEnergyCost);
        bool interactable = !(SingletonManager<GlobalManager>.Get.EnergySystem.StockedPlayerEnergy >= SingletonManager<GlobalManager>.Get.EnergySystem.M_MaxStockedEnergy);
        InteractingButtonState(objBuy_3_Energy, interactable);
    }

    /// <summary>
    /// Buttons the click re fill.
    /// </summary>
    public void ButtonClickReFill()
    {
        // Both handlers are attached before the consume call, so a result raised during that call
        // still reaches them; whichever one runs removes both.
        SingletonManager<GlobalManager>.Get.EnergySystem.OnStockedEnergyConsumeSuccess += AddPlayerEnergy;
        SingletonManager<GlobalManager>.Get.EnergySystem.OnStockedEnergyConsumeFailed += NoStockedEnergy;
        // Takes one unit from stock; only the success path turns it into active energy.
        SingletonManager<GlobalManager>.Get.EnergySystem.ConsumePlayerStockedEnergy(1);
        AudioController.Instance.PlayUISound("button_click");
    }

    /// <summary>
    /// Adds the player energy.
    /// </summary>
    void AddPlayerEnergy()
    {
        // Adds the consumed unit to active energy, then detaches both handlers so a later stock
        // consumption elsewhere does not add energy again.
        SingletonManager<GlobalManager>.Get.EnergySystem.AddPlayerEnergy(1);
        SingletonManager<GlobalManager>.Get.EnergySystem.OnStockedEnergyConsumeSuccess -= AddPlayerEnergy;
        SingletonManager<GlobalManager>.Get.EnergySystem.OnStockedEnergyConsumeFailed -= NoStockedEnergy;
        UpdateInfo();
    }

    /// <summary>
    /// Nos the stocked energy.
    /// </summary>
    void NoStockedEnergy()
    {
        // Failure path: nothing is added, but the handlers are removed and the UI is refreshed to
        // the current counts.
        SingletonManager<GlobalManager>.Get.EnergySystem.OnStockedEnergyConsumeSuccess -= AddPlayerEnergy;
        SingletonManager<GlobalManager>.Get.EnergySystem.OnStockedEnergyConsumeFailed -= NoStockedEnergy;
        UpdateInfo();
    }

    /// <summary>
    /// Buttons the click done.
    /// </summary>
    public void ButtonClickDone()
    {
        PopupController.Instance.DeactivatePopup();
    }

    /// <summary>
    /// Deactives the pop up.
    /// </summary>
    public void DeactivePopUp()
    {
        // Same close as ButtonClickDone, plus the click sound.
        PopupController.Instance.DeactivatePopup();
        AudioController.Instance.PlayUISound("button_click");
    }

    /// <summary>
    /// Buttons the click watch AD.
    /// </summary>
    public void ButtonClickWatchAD()
    {
        // Adds one stocked unit directly and refreshes; no video is played on this path, while
        // OnVideoClick is the path that plays one.
        SingletonManager<GlobalManager>.Get.EnergySystem.AddPlayerStockedEnergy(1);
        UpdateInfo();
    }

    /// <summary>
    /// Buttons the click BU y_1_ energy.
    /// </summary>
    public void ButtonClickBUY_1_Energy()
    {
        // The price is the one SetBuy_1_Energy_Currencies put in the container, so what is shown
        // is what is charged.
        CurrencyItem currency = buy_1_Energy_CurrContainer.GetCurrencyItem();
        if (!SingletonManager<GlobalManager>.Get.m_playerProfile.CanBuy(currency))
        {
            // The retry callback reruns this whole method, so the affordability check is made
            // again once the insufficient-currency popup calls back.
            PopupController.Instance.ActivateInsufficientCurrencyPopup(currency, () => { ButtonClickBUY_1_Energy(); });
        }
        else
        {
            // The currency is charged first, and AddedStockedEnergy is attached before the add so
            // that it catches the added event and then detaches.
            SingletonManager<GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase(currency);
            SingletonManager<GlobalManager>.Get.EnergySystem.OnStockedEnergyAdded += AddedStockedEnergy;
            SingletonManager<GlobalManager>.Get.EnergySystem.AddPlayerStockedEnergy(1);
            // Runs after the charge, so the wallet balance sent in the event is the balance after
            // purchase.
            SendRGA("Energy_Refill", "Energy_1", currency);
        }
        AudioController.Instance.PlayUISound("button_click");
    }

    public void OnFreeEnergy(float amount)
    {
        Debug.Log("Reward : Energy = " + amount);
        // The float is truncated by the int cast, for example 2.9 adds 2; only the count text is
        // refreshed here, not the buttons or icons.
        SingletonManager<GlobalManager>.Get.EnergySystem.AddPlayerStockedEnergy((int)amount);
        // Shows "X n" while stock is below the cap and the localized maxed text once it reaches
        // the cap.
        playerEnergystoredcounttxt.text = (SingletonManager<GlobalManager>.Get.EnergySystem.StockedPlayerEnergy < SingletonManager<GlobalManager>.Get.EnergySystem.M_MaxStockedEnergy ? ("X " + SingletonManager<GlobalManager>.Get.EnergySystem.StockedPlayerEnergy) : ScriptLocalization.Get("key_maxed"));
    }

    /// <summary>
    /// Addeds the stocked energy.
    /// </summary>
    void AddedStockedEnergy()
    {
        // Enables the refill button right after stock grows, and UpdateInfo then recomputes every
        // button state.
        InteractingButtonState(objRefill, true);
        UpdateInfo();
        SingletonManager<GlobalManager>.Get.EnergySystem.OnStockedEnergyAdded -= AddedStockedEnergy;
    }

    /// <summary>
    /// Buttons the click BU y_3_ energy.
    /// </summary>
    public void ButtonClickBUY_3_Energy()
    {
        CurrencyItem currency = buy_3_Energy_CurrContainer.GetCurrencyItem();
        if (!SingletonManager<GlobalManager>.Get.m_playerProfile.CanBuy(currency))
        {
            PopupController.Instance.ActivateInsufficientCurrencyPopup(currency, () => { ButtonClickBUY_3_Energy(); });
        }
        else
        {
            SingletonManager<GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase(currency);
            SingletonManager<GlobalManager>.Get.EnergySystem.OnStockedEnergyAdded += AddedStockedEnergy;
            // Same flow as the single buy but adds three units; the stock cap is only checked
            // through the buttons' interactable state.
            SingletonManager<GlobalManager>.Get.EnergySystem.AddPlayerStockedEnergy(3);
            SendRGA("Energy_Refill", "Energy_3", currency);
        }
        AudioController.Instance.PlayUISound("button_click");
    }

    public override void Update()
    {
        base.Update();
        // m_uiManagerRef is set only in SetInfo, so the timer text stays untouched until that
        // call.
        if (m_uiManagerRef != null)
        {
            float remainingTime = SingletonManager<GlobalManager>.Get.EnergySystem.GetRemainingTimeInSeconds();
            // A positive remaining time is formatted, and zero or less clears the text.
            energyRefilltimertxt.text = (remainingTime > 0 ? Utils.StringOperations.ConvertToTimeString(remainingTime, 0) : string.Empty);
        }
    }
    public void OnEnergyReward(IEnumerable<IReward> energyRewards)
    {
        this.energyRewards = energyRewards;
    }
    public void OnVideoClick()
    {
        // The callback refreshes the count text and then the full UI once the video flow finishes.
        RewarderDelegate.PlayVideoFor(energyRewards, () =>
        {
            playerEnergystoredcounttxt.text = (SingletonManager<GlobalManager>.Get.EnergySystem.StockedPlayerEnergy < SingletonManager<GlobalManager>.Get.EnergySystem.M_MaxStockedEnergy ? ("X " + SingletonManager<GlobalManager>.Get.EnergySystem.StockedPlayerEnergy) : ScriptLocalization.Get("key_maxed"));
            UpdateInfo();
        });
    }
    public void SetInfo()
    {
        // Requires a scene object named UIManager that has a UIManager component.
        m_uiManagerRef = GameObject.Find("UIManager").GetComponent<UIManager>();
        buy_1_Energy_CurrContainer = m_buy_1_Energy_CurrencyContainer.GetComponent<CurrencyContainer>();
        buy_3_Energy_CurrContainer = m_buy_3_Energy_CurrencyContainer.GetComponent<CurrencyContainer>();
        // These two subscriptions are matched by the removals in OnDisable.
        SingletonManager<GlobalManager>.Get.EnergySystem.OnPlayerEnergyAdded += UpdateInfo;
        SingletonManager<GlobalManager>.Get.EnergySystem.OnTimerStopped += UpdateInfo;
        Debug.Log("CallBack Added");
        UpdateInfo();
    }


    /// <summary>
    /// Updates the info.
    /// </summary>
    public void UpdateInfo()
    {
        Debug.Log("UpdateInfo " + SingletonManager<GlobalManager>.Get.EnergySystem.PlayerEnergy);
        // The same stock-full rule greys out all three ways of adding stock.
        bool interactable = !(SingletonManager<GlobalManager>.Get.EnergySystem.StockedPlayerEnergy >= SingletonManager<GlobalManager>.Get.EnergySystem.M_MaxStockedEnergy);
        InteractingButtonState(objWatchAd, interactable);
        InteractingButtonState(objBuy_1_Enegry, interactable);
        InteractingButtonState(objBuy_3_Energy, interactable);

        playerEnergystoredcounttxt.text = (SingletonManager<GlobalManager>.Get.EnergySystem.StockedPlayerEnergy < SingletonManager<GlobalManager>.Get.EnergySystem.M_MaxStockedEnergy ? ("X " + SingletonManager<GlobalManager>.Get.EnergySystem.StockedPlayerEnergy) : ScriptLocalization.Get("key_maxed"));
        // Refill is enabled only if active energy is below its max and stock is above zero; for
        // example, active 3 of max 3 disables it, and active 1 with stock 0 also disables it.
        InteractingButtonState(objRefill, !(SingletonManager<GlobalManager>.Get.EnergySystem.PlayerEnergy >= SingletonManager<GlobalManager>.Get.EnergySystem.M_MaxPlayerEnergy || SingletonManager<GlobalManager>.Get.EnergySystem.StockedPlayerEnergy <= 0));
        FilledEnergy(SingletonManager<GlobalManager>.Get.EnergySystem.PlayerEnergy);
    }

    /// <summary>
    /// Icons 1 to 3 are shown for each unit up to playerfilled, and the rest are hidden; for
    /// example, 2 shows icons 0 and 1 and hides icon 2, and any value of 3 or more shows all three.
    /// dontAnimate shows them at normal scale without the tween.
    /// </summary>
    public void FilledEnergy(int playerfilled, bool dontAnimate = false)
    {
        for (int i = 1; i <= 3; i++)
        {
            if (i <= playerfilled)
            {

                if (dontAnimate)
                {
                    energyFillObj[i - 1].transform.localScale = Vector3.one;
                    energyFillObj[i - 1].SetActive(true);
                }
                else
                    SetEnergyIconAnimation(energyFillObj[i - 1]);
            }
            else
                energyFillObj[i - 1].SetActive(false);
        }
    }

    void SetEnergyIconAnimation(GameObject energyobj)
    {
        // Icons that are already visible are skipped, so only newly filled icons start at four
        // times scale and play the DOTweenAnimation with id "scale"; the object must have that
        // component.
        if (energyobj.activeSelf) return;
        DOTweenAnimation anim = energyobj.GetComponent<DOTweenAnimation>();

        energyobj.transform.localScale = Vector3.one * 4;
        energyobj.SetActive(true);
        anim.DOPlayById("scale");
    }

    public override void OnDisable()
    {
        base.OnDisable();
        SingletonManager<GlobalManager>.Get.EnergySystem.OnPlayerEnergyAdded -= UpdateInfo;
        SingletonManager<GlobalManager>.Get.EnergySystem.OnTimerStopped -= UpdateInfo;
    }

    /// <summary>
    /// Recursively fades each child's Image, or its Text if it has no Image, to alpha 0 over
    /// fadeoutdelay seconds.
    /// </summary>
    public void FadeAnimation4AllChild(Transform obj)
    {
        foreach (Transform child in obj)
        {
            Image img = child.GetComponent<Image>();
            Text txt = child.GetComponent<Text>();
            if (img)
            {
                img.DOFade(0, fadeoutdelay);
            }
            else if (txt)
            {
                txt.DOFade(0, fadeoutdelay);
            }
            if (child.childCount > 0)
            {
                FadeAnimation4AllChild(child);
            }
        }
    }
    public void InteractingButtonState(GameObject btnContainer, bool interactable)
    {
        Button btn = btnContainer.GetComponent<Button>();
        if (btn)
        {
            btn.interactable = interactable;
        }
        FadeinAnimation4AllChild(btnContainer.transform, interactable);
    }
    /// <summary>
    /// A child with a Button only has its interactable flag set; otherwise an Image or Text is set
    /// to alpha 0.5 when disabled and 1 when enabled. The recursion continues into every child,
    /// including those under Button children.
    /// </summary>
    private void FadeinAnimation4AllChild(Transform obj, bool interactable)
    {
        foreach (Transform child in obj)
        {
            Image img = child.GetComponent<Image>();
            Text txt = child.GetComponent<Text>();
            Button btn = child.GetComponent<Button>();
            if (btn)
            {
                btn.interactable = interactable;
            }
            else if (img)
            {
                Color color = img.color;
                color.a = (!interactable ? 0.5f : 1);
                img.color = color;
            }
            else if (txt)
            {
                Color color = txt.color;
                color.a = (!interactable ? 0.5f : 1);
                txt.color = color;
            }
            if (child.childCount > 0)
            {
                FadeinAnimation4AllChild(child, interactable);
            }
        }
    }
    /// <summary>
    /// Maps GRIND, INTEL and PREMIUM to ids "1", "2" and "3" and reads the current wallet balance
    /// for that type; any other type leaves both strings empty. The event also carries the spent
    /// amount, fixed "PVP" and "Sink" tags, and the profile's last mission data.
    /// </summary>
    public void SendRGA(string _RGAEventName, string param0, CurrencyItem pitem)
    {
        string strcurrencyId = string.Empty;
        string strcurrAmount = string.Empty;

        CurrencyItem cItem = pitem;

        switch (cItem.type)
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
        RGAEvent rgaEvent;
        rgaEvent = new RGAEvent();
        rgaEvent.EventName = _RGAEventName;
        rgaEvent.Param_0 = param0;
        rgaEvent.Param_1 = "PVP";
        rgaEvent.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        rgaEvent.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        rgaEvent.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        rgaEvent.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        rgaEvent.Param_10 = "Sink";
        rgaEvent.currencyID = strcurrencyId;
        rgaEvent.currencyAmount = cItem.value.ToString();
        rgaEvent.accountBalance = strcurrAmount;
        rgaEvent.SendEvent();
    }

}
