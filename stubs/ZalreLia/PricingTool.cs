// Stand-in for the ZalreLia PricingTool: the items and prices of the pricing file (PricingData.json), handed over at once (its local copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace ZalreLia.PricingTool
{
	public class Item
	{
		public string Name, Category, Price1 = "0", Price2 = "0", Price3 = "0", Discount = "0", Extra_1 = string.Empty, Extra_2 = string.Empty;
		public bool IsOnSale, IsOnDiscount;
	}

	public class ItemCollection
	{
		Dictionary<string, Item> m_items;

		public ItemCollection(IEnumerable<Item> _items)
		{
			m_items = _items.ToDictionary(i => i.Name);
		}

		public IEnumerable<Item> Values { get { return m_items.Values; } }

		public Item GetItem(string _name)
		{
			Item item;
			return _name != null && m_items.TryGetValue(_name, out item) ? item : null;
		}
	}

	public static class PricingTool
	{
		static ItemCollection s_items;

		public static void Initialize(Action<ItemCollection> _onDone)
		{
			s_items = new ItemCollection(SdkData.Json<List<Item>>("PricingData.json"));
			_onDone(s_items);
		}

		public static ItemCollection GetItems()
		{
			return s_items;
		}
	}
}

namespace ZalreLia.GameBalancing
{
	// The player-specific price changes of the backend: none, the list comes back as it is, a frame later.
	public static class PricingToolWrapper
	{
		public static IEnumerator GetModifiedPricingList(ZalreLia.PricingTool.ItemCollection _items, Action<ZalreLia.PricingTool.ItemCollection> _onDone)
		{
			yield return null;
			_onDone(_items);
		}
	}
}
