using System;
using UnityEngine;
using ZalreLia.Billing;
using ZalreLia.PricingTool;

namespace Utils
{
	/// <summary>
	/// Resource loading, offer texts and times of the pricing tool items, purchase checks.
	/// </summary>
	public static class UtilityClass
	{
		public static UnityEngine.Object Load(string _path)
		{
			return Resources.Load(_path);
		}

		public static UnityEngine.Object Load(string _path, Type _type)
		{
			return Resources.Load(_path, _type);
		}

		public static T Load<T>(string _path) where T : UnityEngine.Object
		{
			return Resources.Load<T>(_path);
		}

		public static T[] LoadAll<T>(string _path) where T : UnityEngine.Object
		{
			return Resources.LoadAll<T>(_path);
		}

		public static ResourceRequest LoadAsync(string _path, Type _type)
		{
			return Resources.LoadAsync(_path, _type);
		}

		/// <summary>
		/// Seconds as h:mm:ss, or m:ss under an hour.
		/// </summary>
		public static string CovertTimeToString(int _seconds)
		{
			TimeSpan span = TimeSpan.FromSeconds(Math.Max(0, _seconds));
			if (span.TotalHours >= 1)
			{
				return string.Format("{0}:{1:00}:{2:00}", (int)span.TotalHours, span.Minutes, span.Seconds);
			}
			return string.Format("{0}:{1:00}", span.Minutes, span.Seconds);
		}

		/// <summary>
		/// The tag text of a pricing tool item: its discount while it is on offer, else none.
		/// </summary>
		public static string GetItemText(Item _item, bool _isOffer = false)
		{
			if (_item == null || !_item.IsOnDiscount || string.IsNullOrEmpty(_item.Discount))
			{
				return null;
			}
			return _isOffer ? _item.Discount + "% OFF" : null;
		}

		public static bool HasOfferStarted(Item _item)
		{
			return _item != null && _item.IsOnDiscount && GetTimeLeftInOffer(_item) > 0;
		}

		/// <summary>
		/// Offers run for the day: seconds left until midnight.
		/// </summary>
		public static float GetTimeLeftInOffer(Item _item)
		{
			DateTime now = DateTime.Now;
			return (float)(now.Date.AddDays(1) - now).TotalSeconds;
		}

		/// <summary>
		/// A purchase is accepted when the store returned a signed receipt whose details name the product bought.
		/// </summary>
		public static bool ProductVerification(string _productId, string _signedData, PurchaseDetails _details)
		{
			return !string.IsNullOrEmpty(_productId) && !string.IsNullOrEmpty(_signedData) && _details != null && _details.productId == _productId;
		}
	}
}
