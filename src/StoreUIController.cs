using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using Utils;
using ZalreLia.PricingTool;

// Base of the store's states (the children of the store screen). Each state fills the store's bottom bar with its buttons
// when shown (PopulateBottomBar), shows the selected item's 3D model under m_modelAnchor and its buy, equip or go-to button
// through m_btnInstigator. Prices follow the pricing tool: an item on a running discount costs its price less the discount.
public class StoreUIController : BaseUIController
{
	public GameObject m_bottomBarObject;
	public ButtonInstigator m_btnInstigator;
	public GameObject m_modelAnchor;
	public ParticleSystem m_blingFX;

	// Set when a state leaves for one of its sub-screens (upgrade) whose changes its bottom bar must show on the way back.
	public static bool m_refreshBottom;

	protected PlayerProfile m_playerProfile;

	PaidObjectData m_buyItem;
	CurrencyItem m_buyPrice;
	float m_buyDiscount;

	static readonly Dictionary<string, NotificationManager.eNotItems> m_notificationTypes = new Dictionary<string, NotificationManager.eNotItems>
	{
		{ "VEHICLES", NotificationManager.eNotItems.Vehicles }, { "key_store_vehicles", NotificationManager.eNotItems.Vehicles },
		{ "WEAPONS", NotificationManager.eNotItems.Weapons }, { "key_store_weapons", NotificationManager.eNotItems.Weapons },
		{ "CONSUMABLES", NotificationManager.eNotItems.Consumables }, { "key_store_consumables", NotificationManager.eNotItems.Consumables },
		{ "PACKS", NotificationManager.eNotItems.Packs }, { "key_store_packs", NotificationManager.eNotItems.Packs },
		{ "MYSTERY CRATES", NotificationManager.eNotItems.Gatcha }, { "key_store_gacha", NotificationManager.eNotItems.Gatcha },
		{ "key_premium", NotificationManager.eNotItems.IAP }
	};

	protected BottomBarController m_bottomBarControllerRef
	{
		get { return m_bottomBarObject != null ? m_bottomBarObject.GetComponent<BottomBarController>() : null; }
	}

	public override void OnEnable()
	{
		base.OnEnable();
		if (m_playerProfile == null)
		{
			m_playerProfile = SingletonManager<GlobalManager>.Get.m_playerProfile;
		}
		if (m_refreshBottom || m_bottomBarControllerRef == null || m_bottomBarControllerRef.SpawnedObjects.Count == 0)
		{
			PopulateBottomBar();
		}
		m_refreshBottom = false;
	}

	public override void OnDisable()
	{
		base.OnDisable();
	}

	// Fills the bottom bar with this state's buttons; the base shows the bar.
	protected virtual void PopulateBottomBar()
	{
		if (m_bottomBarObject != null)
		{
			m_bottomBarObject.SetActive(true);
		}
	}

	public virtual void OnBuy()
	{
	}

	// The done button: back to the state shown before, or out of the store when there is none.
	public virtual void OnDone()
	{
		if (!ParentManager.GoBack() && ParentManager.ParentManager != null)
		{
			ParentManager.ParentManager.GoBack();
		}
	}

	// Spawns the buy button for _item at _price: the discount button while the item's offer runs, unless _noDiscount
	// (a price other than the item's own, such as premium for a level-locked weapon). Pressing it calls OnBuy.
	protected void SetupBuyButton(CurrencyItem _price, PaidObjectData _item, bool _noDiscount = false)
	{
		m_buyItem = _item;
		m_buyPrice = _price;
		m_buyDiscount = _noDiscount ? 0f : GetRunningDiscount(_item);
		m_btnInstigator.Clear();
		if (m_buyDiscount > 0f)
		{
			m_btnInstigator.SpawnButton(ButtonInstigator.DISCOUNTBUTTON);
			m_btnInstigator.SetButtonProps(_price, m_buyDiscount);
		}
		else
		{
			m_btnInstigator.SpawnButton(ButtonInstigator.BUYBUTTON);
			m_btnInstigator.SetButtonProps(_price);
		}
		m_btnInstigator.ButtonPressEvent += OnBuy;
	}

	// What buying _item costs now: the price on its buy button (or its own price), less the running discount.
	protected CurrencyItem GetBuyCurrencyForItem(PaidObjectData _item)
	{
		bool _shown = _item == m_buyItem && m_buyPrice != null;
		CurrencyItem _price = _shown ? m_buyPrice : _item.Cost.GetNonZeroCurrency();
		float _discount = _shown ? m_buyDiscount : GetRunningDiscount(_item);
		return new CurrencyItem(_price.type, (int)(_price.value - _price.value * (0.01 * _discount)));
	}

	float GetRunningDiscount(PaidObjectData _item)
	{
		Item _pricing = GlobalManager.ItemCollection != null ? GlobalManager.ItemCollection.GetItem(_item.Key) : null;
		return _item.IsItemOnDiscount() && UtilityClass.HasOfferStarted(_pricing) ? _item.GetDiscountForItem() : 0f;
	}

	// An exclusive item is only had from its pack, crate or event: the button says where and goes there.
	protected void SpawnExclusiveButton(ExclusiveDataItem _item)
	{
		m_btnInstigator.Clear();
		m_btnInstigator.SpawnButton(ButtonInstigator.GOTOBUTTON);
		m_btnInstigator.SetButtonProps(ScriptLocalization.Get("key_exclusive_" + _item.m_exclusiveType.ToString().ToLower()));
		if (_item.m_exclusiveType == ExclusiveItemDataManager.eExclusiveType.EVENTS)
		{
			m_btnInstigator.DisableCtaOnBtn();
			return;
		}
		m_btnInstigator.ButtonPressEvent += () =>
		{
			ParentManager.m_uiManagerRef.m_selectedKey = _item.m_containerKey;
			ParentManager.SwitchState(_item.m_exclusiveType == ExclusiveItemDataManager.eExclusiveType.PACKS ? "PacksScreen" : "GatchaScreen", true, false);
		};
	}

	// The effect played on a bought item.
	protected void StartTheBling()
	{
		if (m_blingFX != null)
		{
			m_blingFX.Play();
		}
	}

	// While false the bottom bar takes no presses (the gacha wheel turning).
	protected void ToggleCanvas(bool _interactable)
	{
		CanvasGroup _group = m_bottomBarObject.GetComponent<CanvasGroup>();
		if (_group == null)
		{
			_group = m_bottomBarObject.AddComponent<CanvasGroup>();
		}
		_group.interactable = _interactable;
	}

	// Shows the offer badge of the button's category (a store category key or a bottom-bar heading) when it has offers.
	protected void AddNotificationOnButtons(ItemContainer _button, string _category)
	{
		NotificationManager.eNotItems _type;
		NotificationBadgeHandler _badge = _button.GetComponentInChildren<NotificationBadgeHandler>(true);
		if (_badge == null || !m_notificationTypes.TryGetValue(_category, out _type))
		{
			return;
		}
		_badge.m_itemTypeMask = _type;
		_badge.gameObject.SetActive(true);
		_badge.CheckForNotification();
	}

	// A bought item is no longer on offer: its badges go.
	protected void DisableNotifications(NotificationManager.eNotItems _type, string _key)
	{
		SingletonManager<GlobalManager>.Get.m_notificationManager.RemoveFromOfferList(_type, _key);
		foreach (NotificationBadgeHandler _badge in m_bottomBarObject.GetComponentsInChildren<NotificationBadgeHandler>())
		{
			_badge.CheckForNotification();
		}
	}

	// The sale tag of a category button: the first of its items with an offer text, else no tag.
	protected void ShowSaleTag(List<string> _keys, OffertagHandler _offerTag)
	{
		foreach (string _key in _keys)
		{
			string _text = GlobalManager.ItemCollection != null ? UtilityClass.GetItemText(GlobalManager.ItemCollection.GetItem(_key), true) : null;
			if (_text != null)
			{
				_offerTag.gameObject.SetActive(true);
				_offerTag.SetOffer(_text, false);
				return;
			}
		}
		_offerTag.gameObject.SetActive(false);
	}

	protected void ShowDiscount(PaidObjectData _item, OffertagHandler _offerTag)
	{
		ParentManager.m_uiManagerRef.ShowDiscount(_item, _offerTag);
	}
}
