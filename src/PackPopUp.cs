/*
 * Shows the starter pack offer and runs its in-app purchase. OnEnable subscribes to the billing
 * callbacks and fills the price and discount text, and OnDisable removes the same handlers, so
 * purchase results reach this popup only while it is active. BuyButton either starts the purchase
 * or, when billing is not initialised, re-initialises it behind a loading indicator and lets
 * UnibillReady start the purchase later. A verified purchase, or a failure reporting the item as
 * already owned, walks the selected pack's items, grants them by type and closes the popup. Update
 * refreshes the countdown text every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using static TypeInfoScript;
using System;
using ZalreLia.Billing;

public class PackPopUp : DoneButtonPopup
{
	/// <summary>
	/// Pack definition whose items are granted on purchase; it is set only by OnInit, and only when
	/// the starter pack offer is available.
	/// </summary>
	private PacksData m_selectedPack;

	/// <summary>
	/// Billing item passed to the purchase calls; it stays null if OnInit's condition failed, and
	/// in that case UnibillReady skips the purchase.
	/// </summary>
	private PurchasableItem m_item;

	public Text m_currency;

	public Text m_discount;

	public Text m_timer;

	public GameObject m_loadingIndicator;

	// Use this for initialization
	public override void OnEnable()
	{
		base.OnEnable();

		// Subscribed after base.OnEnable and removed in OnDisable, so repeated enable and disable
		// cycles do not stack handlers.
		Unibiller.onPurchaseFailed += OnPurchaseFailed;
		Unibiller.onPurchaseCompleteEvent += OnPurchaseSuccessful;
		SmartIAPPopup.UnibillReadyEvent += UnibillReady;
		OnInit();
	}

	public override void OnDisable()
	{
		Unibiller.onPurchaseFailed -= OnPurchaseFailed;
		Unibiller.onPurchaseCompleteEvent -= OnPurchaseSuccessful;
		SmartIAPPopup.UnibillReadyEvent -= UnibillReady;
		base.OnDisable();
	}

	private void OnInit()
	{
		// The offer is set up only when the catalog has the starter pack item and the game data
		// still asks for it; otherwise the text fields keep what they had.
		if (UnibillIAPManager.Instance.GetItemForKey("com.rg.shadowstrike2.starter_pack") != null && SingletonManager<GlobalManager>.Get.m_gameData.ShowStarterPack) {
			m_item = UnibillIAPManager.Instance.GetItemForKey("com.rg.shadowstrike2.starter_pack");
			float _var = AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds("com.rg.shadowstrike2.starter_pack");
			string _strtime = Utils.UtilityClass.CovertTimeToString((int)_var);
			m_selectedPack = SingletonManager<GlobalManager>.Get.m_dataWarehouse.PacksDataManager.GetPackForKey("com.rg.shadowstrike2.starter_pack");
			// An empty localized price falls back to a localized label.
			if (!string.IsNullOrEmpty(m_item.localizedPriceString))
			{
				m_currency.text = m_item.localizedPriceString;
			}
			else
			{
				m_currency.text = I2.Loc.ScriptLocalization.Get("key_getWeapon");
			}
			
			// The discount comes from a game variable; a value of 50 shows "50%", and an empty
			// value shows the built-in 70%.
			if (!string.IsNullOrEmpty (ZalreLia.PluginsManager.GetVariableValue ("KEY_GAMEVAR_DISCOUNT_SP"))) {
				m_discount.text = ZalreLia.PluginsManager.GetVariableValue("KEY_GAMEVAR_DISCOUNT_SP") + "%";
			} else {
				m_discount.text = "70%";
			}

		}
	}

	void OnDestroy()
	{
		Mainscript.OverrideBackKey = false;
	}

	private void StartPackTimerOver()
	{
		SingletonManager<GlobalManager>.Get.m_gameData.ShowStarterPack = false;

	}

	public void OnStarterPackClicked()
	{
	}

	private void OnPurchaseSuccessful(Unibill.PurchaseEvent e)
	{
		//It is required in order to check what was purchased coz the IAP event is shared by all IAP.
		PurchaseDetails purchaseDetails=new PurchaseDetails();

		// GetPurchaseDetails fills purchaseDetails through the ref argument and returns the signed
		// data; null means there is nothing to verify, so the purchase counts as invalid and
		// nothing is granted.
		string signedData=UnibillIAPManager.Instance.GetPurchaseDetails(e.Receipt, ref purchaseDetails);
		bool purchaseValidity=true;
		if ( signedData!=null) {
			purchaseValidity = Utils.UtilityClass.ProductVerification (e.PurchasedItem.Id, signedData, purchaseDetails);
		} else {
			purchaseValidity = false;
		}


		if (purchaseValidity) {
			PurchaseSuccessful();
		}
	}

	private void PurchaseSuccessful()
	{
		SingletonManager<GlobalManager>.Get.m_gameData.ShowStarterPack = false;
		// Consumables add the content count of the matching consumable record, vehicles and
		// weapons go into inventory and a weapon is also equipped; taunt cards grant nothing here
		// and unknown types are only logged.
		foreach (PackItem packitems in m_selectedPack.PackItems) {
			switch (packitems.ItemType) {
			case eItemType.Consumable:
				SingletonManager<GlobalManager>.Get.m_playerProfile.AddConsumables (SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey (packitems.ItemKey).MyType, SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey (packitems.ItemKey).ContentCount);
				break;
			case eItemType.TauntCard:
				break;
			case eItemType.Vehicle:
				SingletonManager<GlobalManager>.Get.m_playerProfile.AddVehicleToInventory (SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey (packitems.ItemKey));
				break;
			case eItemType.Weapon:
				SingletonManager<GlobalManager>.Get.m_playerProfile.AddWeaponToInventory (SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey (packitems.ItemKey));
				SingletonManager<GlobalManager>.Get.m_playerProfile.SetEquippedWeapon (packitems.ItemKey);
				break;
			default:
				Debug.LogError ("Invalid Item Found : " + packitems.ItemKey);
				break;
		
			}
		}
		SingletonManager<GlobalManager>.Get.m_gameData.ShowStarterPack = false;
		CloseCurrentPopup();


	}

	private void OnPurchaseFailed(Unibill.PurchaseFailedEvent e)
	{
		// An already-owned result takes the same grant path as a successful purchase; every other
		// failure reason is ignored.
		if (e.Reason == Unibill.PurchaseFailureReason.ItemAlreadyOwned) {
			PurchaseSuccessful ();
		}
	}

	public void BuyButton()
	{
		
		// Without initialised billing the player gets a disconnected notice when there is no
		// network; otherwise billing is re-initialised and the purchase resumes in UnibillReady.
		if (!Unibiller.Initialised) {
			if(!AsyncController.Instance.IsNetworkAvailable)
				ShowOKPopUp(I2.Loc.ScriptLocalization.Get("key_network"), I2.Loc.ScriptLocalization.Get("key_disconnected"));
			else
				ReInitUnibill();
			return;
		}

		// The checkout event is logged before the purchase starts, with the price converted to USD
		// from the item's local price and currency symbol.
		FacebookController.Instance.LogInitiatedCheckoutEvent (id: m_item.LocalId, currency: TypeInfoScript.eCurrencyType.PREMIUM.ToString (), num_items: 1, paymentinfo_avail: true, curCode: "USD", value: GlobalManager.GetIAPPriceInUSD(m_item.priceInLocalCurrency, m_item.isoCurrencySymbol));
		Unibiller.initiatePurchase(m_item);

	}

	private void ShowOKPopUp(string title,string msg, Action method = null)
	{
		OKPopup okpopup = (OKPopup)PopupController.Instance.ActivatePopup ("OkPopup", _slideAnimType: SlideFrom.RIGHTSIDE);

		// With no callback given, the OK button just closes the top popup.
		if (method == null) {
			okpopup.SetPopUpInformation(title, msg, DeactivatePopup);
		} else {
			okpopup.SetPopUpInformation(title, msg, method);
		}


	}

	void DeactivatePopup()
	{
		PopupController.Instance.DeactivatePopup ();
	}

	public override void Update()
	{
		base.Update();
		// The remaining seconds are truncated to int before formatting.
		m_timer.text = Utils.StringOperations.ConvertToTimeString((int)AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds("com.rg.shadowstrike2.starter_pack"));
	}

	private void ReInitUnibill()
	{
		UnibillIAPManager.Instance.Init();
		// Turning the indicator on also raises the back-key override until UnibillReady turns it
		// off.
		ToggleLoadingIndicator(true);
	}

	private void UnibillReady(bool val)
	{
		// Loading ends whatever the outcome; true resumes the purchase, false shows the
		// disconnected notice.
		ToggleLoadingIndicator(false);
		if(val){
			//If initialization was completed,re-open the purchase popup.
			if(m_item != null){
				FacebookController.Instance.LogInitiatedCheckoutEvent (id: m_item.LocalId, currency: TypeInfoScript.eCurrencyType.PREMIUM.ToString (), num_items: 1, paymentinfo_avail: true, curCode: "USD", value: GlobalManager.GetIAPPriceInUSD(m_item.priceInLocalCurrency, m_item.isoCurrencySymbol));
				Unibiller.initiatePurchase(m_item);
			}
		}else{
			ShowOKPopUp(I2.Loc.ScriptLocalization.Get("key_network"), I2.Loc.ScriptLocalization.Get("key_disconnected"));
		}
	}


	public void ToggleLoadingIndicator(bool _enabled)
	{
		if(m_loadingIndicator != null)
		{
			// The indicator object is activated if hidden so its LoadingIndicator component can
			// run StartLoading or EndLoading.
			if(m_loadingIndicator && !m_loadingIndicator.activeInHierarchy)
			{
				m_loadingIndicator.SetActive(true);
			}
			if (_enabled)
				m_loadingIndicator.GetComponent<LoadingIndicator>().StartLoading();
			else
				m_loadingIndicator.GetComponent<LoadingIndicator>().EndLoading();
		}
		// The back-key override follows the loading state: set while loading, cleared when it
		// ends.
		Mainscript.OverrideBackKey = _enabled;
	}
}
