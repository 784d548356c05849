// Stand-in for Unibill (Outlinegames): billing is not rebuilt; every purchase fails unpaid, unless a test has asked for the next one to succeed.
using System;
using UnityEngine;
using Unibill;

public class PurchasableItem
{
	public string Id { get; private set; }
	public string LocalId { get; private set; }
	public string localizedPriceString { get; private set; }
	public string isoCurrencySymbol { get; private set; }
	public decimal priceInLocalCurrency { get; private set; }

	// No store answers with prices, so an item has none.
	public PurchasableItem(string id)
	{
		Id = LocalId = id;
		localizedPriceString = string.Empty;
		isoCurrencySymbol = "USD";
	}
}

public static class Unibiller
{
	static bool s_SucceedNext;
	static int s_Orders;

	public static bool Initialised { get; private set; }

	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchaseFailedEvent> onPurchaseFailed;

	public static void Initialise()
	{
		Initialised = true;
	}

	// Only a test calls this: the next purchase is paid.
	public static void SucceedNextPurchaseForTest()
	{
		s_SucceedNext = true;
	}

	public static void initiatePurchase(PurchasableItem item, string developerPayload = "")
	{
		if (s_SucceedNext)
		{
			s_SucceedNext = false;
			string receipt = "{\"productId\":\"" + item.Id + "\",\"orderId\":\"order." + (++s_Orders) + "\"}";
			Debug.Log("Unibill: purchase of " + item.Id + " paid");
			onPurchaseCompleteEvent?.Invoke(new PurchaseEvent(item, receipt));
			return;
		}
		Debug.Log("Unibill: purchase of " + item.Id + " failed, unpaid");
		onPurchaseFailed?.Invoke(new PurchaseFailedEvent(item, PurchaseFailureReason.PaymentDeclined));
	}

	// Nothing was ever paid, so nothing comes back.
	public static void restoreTransactions()
	{
		Debug.Log("Unibill: no transactions to restore");
	}
}

namespace Unibill
{
	public enum PurchaseFailureReason { PaymentDeclined, ItemAlreadyOwned }

	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem { get; private set; }
		public string Receipt { get; private set; }

		public PurchaseEvent(PurchasableItem item, string receipt)
		{
			PurchasedItem = item;
			Receipt = receipt;
		}
	}

	public class PurchaseFailedEvent
	{
		public PurchasableItem PurchasedItem { get; private set; }
		public PurchaseFailureReason Reason { get; private set; }

		public PurchaseFailedEvent(PurchasableItem item, PurchaseFailureReason reason)
		{
			PurchasedItem = item;
			Reason = reason;
		}
	}
}
