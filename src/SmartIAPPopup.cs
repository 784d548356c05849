/*
 * Store popup that fills a scroll view with purchase slots built from the Unibill product list,
 * followed by a free section, and can pad the list with spacer slots and snap it to the pack that
 * covers a currency shortfall. SetPopupInfo is the entry point: it refreshes the wallet labels,
 * calls GenerateSlots (paid slots, then AddFreeCoinSection) and positions the scroll content. The
 * static ReinitUnibillEvent and UnibillReadyEvent drive a two-step purchase: ReInitUnibill stores
 * the item and shows the loading indicator, then UnibillReady starts the purchase or shows a
 * network popup. Purchase success and failure callbacks hide the indicator, and every subscription
 * made in Start is removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using ZalreLia.Utilities;
using System;
using Unibill;
using ZalreLia;
using System.Linq;

public class SmartIAPPopup : PopUp
{
	/// <summary>
	/// GetIAPDataAsset falls back to element 0, so this list must hold at least one entry.
	/// </summary>
	public List<IAPDataAssets> DataAssetsList = new List<IAPDataAssets>();
	/// <summary>
	/// Holds both paid and free slots; spacer slots go to emptySlots instead, so GetSlot and
	/// ResetInteraction never see them.
	/// </summary>
	List<GameObject> slots = new List<GameObject>();
	/// <summary>
	/// Static, so every live popup that subscribed in Start receives these events.
	/// </summary>
	public static Action<PurchasableItem> ReinitUnibillEvent;
	public static Action<bool> UnibillReadyEvent;

	public GameObject smartIAPSlot, emptySlot, m_restoreBtn;
	public ScrollRect scrollRect;
	public RectTransform scrollcontainer;
	public Text m_playerGrindCurrency, m_playerPremiunCurrency, m_playerNeedCurrencyText;
	public GameObject m_freeButton, m_padiButton;
	public Scrollbar m_scrollBar;
	public Text errorText;
	public bool freeGoldAvaliable;
/// <summary>
/// Counts paid plus free slots; together with m_paidSlotCount it sets the scroll threshold between
/// the paid and free sections.
/// </summary>
private int m_totalSlotCount;
	private int m_paidSlotCount;
	/// <summary>
	/// True while smart mode is showing its spacer slots and the needed-currency message.
	/// </summary>
	private bool issmartchoose = false;
	public Button.ButtonClickedEvent OnFreeGold;
	SmartIAPSlot freeGoldSlot;

	public RectTransform smartchoosePosition;
	/// <summary>
	/// Distance in normalized scroll coordinates the content must move before smart mode is
	/// removed.
	/// </summary>
	public float smartchooseremoveOffset = 0.1f;
	List<GameObject> emptySlots = new List<GameObject>();
	Vector2 scrollnormalPosition;
    public GameObject m_loadingIndicator;

    public IEnumerable<IReward> goldRewards = new List<IReward>();
	bool m_unibillInitInProcess = false;
    /// <summary>
    /// Item waiting for Unibill to finish re-initialising before its purchase starts.
    /// </summary>
    PurchasableItem m_PurchasableItem;

	// Use this for initialization
	void Start ()
	{
        base.Start();

        UnibillIAPManager.PurchaseSuccessEvent += UpdateValues;
        Unibiller.onPurchaseFailed += PurchaseFailed;
		ReinitUnibillEvent += ReInitUnibill;
		UnibillReadyEvent += UnibillReady;
        RGAdSupportManager.ShowInterstitialAd ("iap_store", null);
        m_PurchasableItem = null;
    }

	void OnEnable(){
		// Back key stays overridden while the popup is enabled; ToggleLoadingIndicator and
		// OnDestroy also write this flag.
		Mainscript.OverrideBackKey = true;
	}

	/// <summary>
	/// When IAP is disabled this returns before any slot is created, so slots stays empty and the
	/// free section is never built.
	/// </summary>
	void GenerateSlots(bool issmartIAP)
	{
		m_restoreBtn.gameObject.SetActive (true);
		m_freeButton.SetActive (true);
		if (UnibillIAPManager.Instance.IsIAPDisabled) {
			errorText.text = I2.Loc.ScriptLocalization.Get ("key_IAPDisabled");
			m_restoreBtn.gameObject.SetActive (false);
			m_freeButton.SetActive (false);
			m_playerNeedCurrencyText.gameObject.SetActive (false);
			return;
		}
		m_freeButton.SetActive (true);
		// Smart mode places two spacer slots at each end of the list; they go through the local
		// Instantiate overload and are removed by RemoveSmartChoose.
		if (issmartIAP) {
			Instantiate(emptySlot,scrollcontainer);
			Instantiate(emptySlot,scrollcontainer);
		}
        ZalreLiaLogs.Log("UnibillIAPManager.Instance.purchaseItems length=" + UnibillIAPManager.Instance.purchaseItems.Length);
foreach (PurchasableItem p in UnibillIAPManager.Instance.purchaseItems) {
    int val = UnibillIAPManager.Instance.purchasePackValue (p.LocalId);
				// A product is shown only if its pack value is positive, its Id does not contain
				// "vgp" and its LocalId does not contain "starter".
				if (val > 0 && !p.Id.Contains("vgp") &&!p.LocalId.Contains("starter")) {
					GameObject obj = Instantiate (smartIAPSlot);
					obj.name = p.Id;
					slots.Add (obj);
					// The asset style follows paid order: the first paid slot gets TYPE_1, and the
					// sixth and later all get TYPE_6.
					obj.GetComponent<SmartIAPSlot> ().Populate (GetIAPDataAsset (GetIAPAssetType (m_paidSlotCount)), val, p);
                    obj.GetComponent<SmartIAPSlot>().m_popupRef = this;
					if (GlobalManager.ItemCollection != null && GlobalManager.ItemCollection.GetItem (p.Id) != null) {
						string str = Utils.UtilityClass.GetItemText (GlobalManager.ItemCollection.GetItem (p.Id));
						obj.GetComponent<SmartIAPSlot> ().m_bonusText.text = (str != null) ? str : string.Empty;
						string strOffer = Utils.UtilityClass.GetItemText (GlobalManager.ItemCollection.GetItem (p.Id),true);
						// The offer badge is enabled only when offer text exists; bonus text falls
						// back to empty.
						if (strOffer != null) {
							obj.GetComponent<SmartIAPSlot> ().m_offerObject.SetActive (true);
							obj.GetComponent<SmartIAPSlot> ().m_offerText.text = strOffer;
						}
					}
					obj.transform.SetParent (scrollcontainer, false);
					m_totalSlotCount++;
					m_paidSlotCount++;
				}
			}
		AddFreeCoinSection ();
		if(issmartIAP)
		{
			Instantiate(emptySlot,scrollcontainer);
			Instantiate(emptySlot,scrollcontainer);
		}
		ZalreLiaLogs.Log ("slots=" + slots.Count);
		// slots also includes free slots, so the error appears only when neither a paid nor a free
		// slot was made.
		if (slots.Count <= 0) {
			errorText.text = I2.Loc.ScriptLocalization.Get ("key_IAPError");
		}else{
			errorText.text = string.Empty;
		}
	}

	void AddFreeCoinSection(){
			// Walks the enum from TYPE_FREE up to but not including TYPE_CAP, so it relies on that
			// enum order; the video slot is skipped on devices that cannot show ads.
			for (int i = (int)IAPDataType.TYPE_FREE; i < (int)IAPDataType.TYPE_CAP ; i++) {
			if (((IAPDataType)i) == IAPDataType.TYPE_FREE && !RGAdSupportManager.IsDeviceCapableToShowAds()) {
				continue;
			}
			m_totalSlotCount++;
			GameObject obj = Instantiate(smartIAPSlot);
			obj.name = ((IAPDataType)i).ToString();
			slots.Add(obj);
			obj.GetComponent<SmartIAPSlot>().Populate(GetIAPDataAsset((IAPDataType)i), 0);
			obj.GetComponent<SmartIAPSlot>().m_popupRef = this;
			obj.transform.SetParent(scrollcontainer,false);

			if (((IAPDataType)i) == IAPDataType.TYPE_FREE && RGAdSupportManager.IsDeviceCapableToShowAds())
				InitFreeGoldSlot(obj.GetComponent<SmartIAPSlot> ());
		}
	}

    /// <summary>
    /// Visibility follows freeGoldAvaliable, and the amount comes from the first reward, which must
    /// be a GoldReward for the cast to succeed; the initialized flag keeps repeated calls from
    /// adding a second click listener.
    /// </summary>
    void InitFreeGoldSlot(SmartIAPSlot smartIAPSlot)
    {
		freeGoldSlot = smartIAPSlot;
		smartIAPSlot.gameObject.SetActive (freeGoldAvaliable);
		ZalreLiaLogs.Log ("############## Glod Slot before Initialized" + freeGoldSlot.initialized);
		if (freeGoldAvaliable) {
		if (goldRewards.Any ()) {
			GoldReward data = ((GoldReward)goldRewards.FirstOrDefault ());
			freeGoldSlot.txtValue.text = data.amount.ToString ();
			if (!freeGoldSlot.initialized) {
				ZalreLiaLogs.Log ("############## Glod Slot Initialized");
				freeGoldSlot.btnBuy.onClick.AddListener (OnVideoClick);
				freeGoldSlot.initialized = true;
			}
		}
		}
    }

    /// <summary>
    /// If the free slot does not exist yet, the stored rewards and flag are applied when
    /// AddFreeCoinSection creates it.
    /// </summary>
    public void OnGoldReward(IEnumerable<IReward> goldrewards)
    {
        freeGoldAvaliable = true;
        this.goldRewards = goldrewards;
        if (freeGoldSlot)
        {
            InitFreeGoldSlot(freeGoldSlot);
        }
    }

    public void OnGoldRewardAvalibility(bool avaliable)
    {
        freeGoldAvaliable = avaliable;
        if (freeGoldSlot)
        {
            InitFreeGoldSlot(freeGoldSlot);
        }
    }

    void OnVideoClick()
    {
        ZalreLiaLogs.Log("#################### On Video Click :");
		// OnFreeGold is invoked once PlayVideoFor returns, separately from the RefreshCurrency
		// callback.
		RewarderDelegate.PlayVideoFor (goldRewards, RefreshCurrency);
		OnFreeGold.Invoke ();
    }

	public IAPDataAssets GetIAPDataAsset(IAPDataType _type){
		for (int i = 0; i < DataAssetsList.Count; i++) {
			if(DataAssetsList[i].type == _type){
				return DataAssetsList[i];
			}
		}
		return DataAssetsList [0];
	}

	/// <summary>
	/// Threshold is 1 - (total - paid - 2) / total; e.g. 10 slots with 6 paid gives 1 - 2/10 = 0.8,
	/// so from 0.8 up the paid button shows and the free button hides.
	/// </summary>
	public void OnValueChange(float _slider){
		if (_slider >= 1 - ((1.0f/(float)m_totalSlotCount) * (m_totalSlotCount-m_paidSlotCount-2))) {
			m_freeButton.SetActive (false);
			m_padiButton.SetActive (true);
		}else{
			m_freeButton.SetActive (true);
			m_padiButton.SetActive (false);
		}
	}

	public void  OnvalueChangeScrollRect(Vector2 position){
		// Once the content moves further than the offset from where SetPopupInfo left it, the
		// spacer slots and message are removed.
		if (Vector2.Distance (scrollnormalPosition, position) > smartchooseremoveOffset) {
			RemoveSmartChoose ();
		}
	}

	/// <summary>
	/// The issmartchoose check makes this a no-op on repeat calls while the scroll keeps changing.
	/// </summary>
	void RemoveSmartChoose(){
		if (!issmartchoose) {
			return;
		}
		for (int i = 0; i < emptySlots.Count; i++) {
			Destroy (emptySlots[i]);
		}
		emptySlots.Clear ();
		m_playerNeedCurrencyText.gameObject.SetActive (false);
		issmartchoose = false;
	}

	public void SwitchToFreeSection(){
		m_freeButton.SetActive (false);
		m_padiButton.SetActive (true);
		// Lands 0.04 past the OnValueChange threshold; with 10 slots and 6 paid, 1 - (0.2 - 0.04)
		// = 0.84.
		m_scrollBar.value= 1 - ((1.0f/(float)m_totalSlotCount) * (m_totalSlotCount-m_paidSlotCount-2) - 0.04f);
	}

	public void SwitchToPaidSection(){
		m_freeButton.SetActive (true);
		m_padiButton.SetActive (false);
		// Value 0 is the end of the scrollbar that OnValueChange treats as the paid section.
		m_scrollBar.value= 0.0f;
	}

	public void RestorePurchase()
	{
		AudioController.Instance.PlayUISound ("button_click");
		Unibiller.restoreTransactions ();
	}

	/// <summary>
	/// Index 5 and above, and any negative index, map to TYPE_6.
	/// </summary>
	public IAPDataType GetIAPAssetType(int index){
		switch (index) {
		case 0:
			return IAPDataType.TYPE_1;
		case 1:
			return IAPDataType.TYPE_2;
		case 2:
			return IAPDataType.TYPE_3;
		case 3:
			return IAPDataType.TYPE_4;
		case 4:
			return IAPDataType.TYPE_5;
		case 5:
			return IAPDataType.TYPE_6;
		default:
			return IAPDataType.TYPE_6;
		}
	}

/// <summary>
/// Null target is a no-op, which covers GetSlot finding nothing. Canvases are rebuilt first so
/// newly made slots have laid-out positions; the offset between the marker and the target is taken
/// in scroll rect space with y zeroed and replaces the container position rather than adding to it.
/// </summary>
public void SnapTo(RectTransform target) {
		if (target == null ) {
			return;
		}
		Canvas.ForceUpdateCanvases();
			
		Vector2 offset = (Vector2)scrollRect.transform.InverseTransformPoint(smartchoosePosition.position)- (Vector2)scrollRect.transform.InverseTransformPoint(target.position);
		offset.y = 0;
		scrollcontainer.anchoredPosition = offset;
	}

	/// <summary>
	/// Two-argument calls in this class resolve to this method, so spacer copies are tracked in
	/// emptySlots; the one-argument calls used for real slots go to UnityEngine.Object.Instantiate.
	/// </summary>
	void Instantiate(GameObject obj, Transform parent){
		GameObject go = Instantiate (obj);
		go.transform.SetParent (parent, false);
		emptySlots.Add (go);
	}


	// Update is called once per frame
	void Update ()
	{
        base.Update();
    }

	void ClosePop(GameObject _ob){
		if (OnBackKey != null)
			OnBackKey ();
		
		Close ();
	}

	public void CloseCurrentPopup()
	{
		PopupController.Instance.DeactivatePopup();
	}

	/// <summary>
	/// A null item means normal mode, a non-null item means smart mode.
	/// </summary>
	public void SetPopupInfo(CurrencyItem curitem = null){
		m_playerGrindCurrency.text = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency.ToUnit();
		m_playerPremiunCurrency.text = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny.ToUnit();
		bool issmartIAP = (curitem == null) ? false : true;
		GenerateSlots (issmartIAP);
		if (issmartIAP) {
			// Absolute difference: an item worth 500 with 120 in the wallet gives 380, and the
			// slot that covers it is snapped to.
			int requiredCurr = Mathf.Abs(curitem.value - SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny);
			string msg = I2.Loc.ScriptLocalization.Get ("key_smartchoosemsg");
			m_playerNeedCurrencyText.text = msg.Replace("%a"," "+ requiredCurr.ToUnit() +" ");;
			SnapTo(GetSlot(requiredCurr));
		}else{
			SnapTo(slots.Count > 0 ? slots[0].GetComponent<RectTransform>() : null);
		}
		m_playerNeedCurrencyText.gameObject.SetActive (issmartIAP);
		// Recorded after snapping so OnvalueChangeScrollRect measures movement from the snapped
		// position.
		scrollnormalPosition = scrollRect.normalizedPosition;
		issmartchoose = issmartIAP;
	}

	public void RefreshCurrency(){
		m_playerGrindCurrency.text = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency.ToUnit();
		m_playerPremiunCurrency.text = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny.ToUnit();
	}

	/// <summary>
	/// Picks the slot whose slotGold exceeds the requirement by the smallest positive margin; for
	/// 380 with slots of 300, 500 and 1200 the differences are -80, 120 and 820, so 500 wins. Exact
	/// matches and margins of 100000 or more are never chosen, and null is returned when nothing
	/// qualifies.
	/// </summary>
	RectTransform GetSlot(int requiredGold){
		int smallestDif = 100000;
		RectTransform slot = null;
		SmartIAPSlot smartslot;
		foreach (GameObject sl in slots) {
			smartslot = sl.GetComponent<SmartIAPSlot> ();
			int slotgold = smartslot.slotGold;
			int dif = slotgold - requiredGold;
			if (smallestDif > dif && dif >0) {
				smallestDif = dif;
				slot = sl.GetComponent<RectTransform> ();
			}
		}
		return slot;
	}

	/// <summary>
	/// Grants a fixed 100 premium, writes raw ToString values instead of ToUnit, then closes the
	/// popup.
	/// </summary>
	public void AddPremiumCurrency(){
		CurrencyItem _Item= new CurrencyItem();
		_Item.type = eCurrencyType.PREMIUM;
		_Item.value = 100;
		SingletonManager<GlobalManager>.Get.AddCurrencyItem(_Item);
		m_playerGrindCurrency.text = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency.ToString();
		m_playerPremiunCurrency.text = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny.ToString();
		CloseCurrentPopup();
	}


	//Error in Billing Process
	public void PurchaseFailed(PurchaseFailedEvent e)
	{
        ToggleLoadingIndicator (false);
	}

    //success event called by iabManager
	public void UpdateValues()
	{
		m_playerGrindCurrency.text = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency.ToString();
		m_playerPremiunCurrency.text = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny.ToString();
        ToggleLoadingIndicator(false);
    }

    /// <summary>
    /// The indicator object is activated before StartLoading or EndLoading; the back-key override
    /// follows _enabled even when no indicator is assigned.
    /// </summary>
    public void ToggleLoadingIndicator(bool _enabled)
    {
        if (m_loadingIndicator != null)
        {
            if (m_loadingIndicator && !m_loadingIndicator.activeInHierarchy)
                m_loadingIndicator.SetActive(true);
           
            if (_enabled)
            {
                m_loadingIndicator.GetComponent<LoadingIndicator>().StartLoading();
            }
            else
            {
                m_loadingIndicator.GetComponent<LoadingIndicator>().EndLoading();
            }
        }

        Mainscript.OverrideBackKey = _enabled;
    }

    void ResetInteraction()
    {
        foreach (GameObject go in slots)
        {
            go.GetComponent<SmartIAPSlot>().btnBuy.interactable = true;
        }
    }

	void OnDisable(){
		scrollRect.gameObject.SetActive (false);
	}

	/// <summary>
	/// Unsubscribes from the static events so this destroyed popup is not called, and releases the
	/// back key.
	/// </summary>
	void OnDestroy() {
        UnibillIAPManager.PurchaseSuccessEvent -= UpdateValues;
		Unibiller.onPurchaseFailed -= PurchaseFailed;
		Mainscript.OverrideBackKey = false;
		UnibillReadyEvent -= UnibillReady;
		ReinitUnibillEvent -= ReInitUnibill;
	}


	/// <summary>
	/// The item is kept so UnibillReady can buy it once Init reports back.
	/// </summary>
	void ReInitUnibill(PurchasableItem item)
	{
        ZalreLiaLogs.Log("UNIBILL init");
		UnibillIAPManager.Instance.Init ();
		ToggleLoadingIndicator (true);
		m_PurchasableItem = item;
	}

	/// <summary>
	/// On success with a pending item this logs a checkout event with the USD price, starts the
	/// purchase and shows the indicator until the success or failure callback hides it; on failure
	/// it shows a network popup.
	/// </summary>
	void UnibillReady(bool val)
	{
        ToggleLoadingIndicator(false);
		if (val) {
			if (m_PurchasableItem != null) {
				FacebookController.Instance.LogInitiatedCheckoutEvent (m_PurchasableItem.LocalId, eCurrencyType.PREMIUM.ToString(), 1, true,"USD",GlobalManager.GetIAPPriceInUSD(m_PurchasableItem.priceInLocalCurrency,m_PurchasableItem.isoCurrencySymbol));
				Unibiller.initiatePurchase (m_PurchasableItem, string.Empty);
                ToggleLoadingIndicator(true);
            }
        }
		else {
			ShowOKPopUp (I2.Loc.ScriptLocalization.Get ("key_network"),I2.Loc.ScriptLocalization.Get ("key_disconnected"));
		}
    }

    //ok button pop up
    void ShowOKPopUp(string title, string msg, Action method = null)
	{
		// Without a method, the OK button runs DeactivatePopup.
		OKPopup instance = PopupController.Instance.ActivatePopup("OkPopup", null, SlideFrom.RIGHTSIDE) as OKPopup;
		if (method == null) {
			instance.SetPopUpInformation (title,msg, DeactivatePopup);
		} else {
			instance.SetPopUpInformation (title,msg, method);
		}
	}

	private void DeactivatePopup()
	{
		PopupController.Instance.DeactivatePopup();
	}

		/// <summary>
		/// Builds an analytics event from the name and param0, fills Param_5 to Param_8 with the
		/// player's last mission data, then sends it.
		/// </summary>
		public void SendRGA(string _RGAEventName,string param0){
			RGAEvent _RGAEvent = new RGAEvent ();
			_RGAEvent.EventName = _RGAEventName;
			_RGAEvent.Param_0 = param0;
			_RGAEvent.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
			_RGAEvent.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
			_RGAEvent.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
			_RGAEvent.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;

			_RGAEvent.SendEvent();
		}
}
