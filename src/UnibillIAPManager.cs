using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
using ZalreLia.Billing;

// The game's wrapper of Unibill: offers the IAP items of the game data, credits the premium currency of a paid one.
public class UnibillIAPManager : MonoBehaviour
{
	public static UnibillIAPManager Instance { get; private set; }

	public static event Action PurchaseSuccessEvent;

	public bool IsIAPDisabled;

	public PurchasableItem[] purchaseItems = new PurchasableItem[0];

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Unibiller.onPurchaseCompleteEvent -= OnPurchaseComplete;
	}

	public void Init()
	{
		GetBackendIAPRewardGoldCurrencies();
		Unibiller.onPurchaseCompleteEvent -= OnPurchaseComplete;
		Unibiller.onPurchaseCompleteEvent += OnPurchaseComplete;
		Unibiller.Initialise();
		if (SmartIAPPopup.UnibillReadyEvent != null)
		{
			SmartIAPPopup.UnibillReadyEvent(true);
		}
	}

	// The items on sale are the IAP entries of the game data, with the premium currency each gives.
	public void GetBackendIAPRewardGoldCurrencies()
	{
		List<PurchasableItem> _items = new List<PurchasableItem>();
		foreach (PaidObjectData _iap in SingletonManager<GlobalManager>.Get.m_dataWarehouse.IAPDataManager.IAPData)
		{
			_items.Add(new PurchasableItem(_iap.Key));
		}
		purchaseItems = _items.ToArray();
	}

	public PurchasableItem GetItemForKey(string _key)
	{
		return Array.Find(purchaseItems, _item => _item.Id == _key);
	}

	public int purchasePackValue(string _localId)
	{
		return (int)SingletonManager<GlobalManager>.Get.m_dataWarehouse.IAPDataManager.GetGoldCurrencyForKey(_localId);
	}

	// Reads the store's receipt into the details; returns the signed data, null when there is no receipt.
	public string GetPurchaseDetails(string _receipt, ref PurchaseDetails _details)
	{
		if (string.IsNullOrEmpty(_receipt))
		{
			return null;
		}
		JObject _json = JObject.Parse(_receipt);
		_details.productId = (string)_json["productId"];
		_details.orderId = (string)_json["orderId"];
		return _receipt;
	}

	void OnPurchaseComplete(Unibill.PurchaseEvent _event)
	{
		int _gold = purchasePackValue(_event.PurchasedItem.LocalId);
		if (_gold > 0)
		{
			CurrencyHolder _currency = new CurrencyHolder();
			_currency.PremiumCurrecny = _gold;
			SingletonManager<GlobalManager>.Get.AddCurrency(_currency);
		}
		if (PurchaseSuccessEvent != null)
		{
			PurchaseSuccessEvent();
		}
	}
}
