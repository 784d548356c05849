using System;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using Utils;

// Base of the store's screens (the states of StoreScreen): the bottom bar filled on each enable (PopulateBottomBar),
// the buy/equip button (m_btnInstigator) priced with the pricing tool's discounts, sale tags and offer badges, the 3D
// model anchor, and Done going back to the screen before.
public class StoreUIController : BaseUIController
{
	public BottomBarController m_bottomBarControllerRef;
	public GameObject m_bottomBarObject;
	public ButtonInstigator m_btnInstigator;
	public GameObject m_modelAnchor;
	public GameObject m_blingFX;

	protected PlayerProfile m_playerProfile;

	// Set by a list screen when it opens the detail screen of its item, cleared on Done.
	public static bool m_refreshBottom;

	PaidObjectData m_buyItem;
	CurrencyItem m_buyPrice;

	public override void OnEnable()
	{
		base.OnEnable();
		m_playerProfile = SingletonManager<GlobalManager>.Get.m_playerProfile;
		PopulateBottomBar();
	}

	// The screens fill the bar, then call this to show it.
	protected virtual void PopulateBottomBar()
	{
		m_bottomBarObject.SetActive(true);
	}

	public virtual void OnBuy()
	{
	}

	public virtual void OnDone()
	{
		AudioController.Instance.PlayUISound("button_click", false);
		if (!ParentManager.GoBack())
		{
			ParentManager.ParentManager.GoBack();
		}
	}

	// The buy button for _item at _price (the discount button while the pricing tool discounts it); _isLevelLocked:
	// bought before the player reaches its level, it says the level.
	protected void SetupBuyButton(CurrencyItem _price, PaidObjectData _item, bool _isLevelLocked = false)
	{
		m_buyItem = _item;
		m_buyPrice = _price;
		if (_item.IsItemOnDiscount())
		{
			m_btnInstigator.SpawnButton(ButtonInstigator.DISCOUNTBUTTON);
			m_btnInstigator.SetButtonProps(_price, _item.GetDiscountForItem());
		}
		else
		{
			m_btnInstigator.SpawnButton(ButtonInstigator.BUYBUTTON);
			m_btnInstigator.SetButtonProps(_price);
		}
		if (_isLevelLocked)
		{
			m_btnInstigator.SetPreText(ScriptLocalization.Get(KeysForLocalization.key_level) + " " + _item.LevelRequired);
		}
		m_btnInstigator.ButtonPressEvent += OnBuy;
	}

	// What buying _item costs: the price on its buy button (else its cost), less the discount.
	protected CurrencyItem GetBuyCurrencyForItem(PaidObjectData _item)
	{
		CurrencyItem _price = _item == m_buyItem ? m_buyPrice : _item.Cost.GetNonZeroCurrency();
		if (!_item.IsItemOnDiscount())
		{
			return _price;
		}
		return new CurrencyItem(_price.type, (int)(_price.value - _price.value * (0.01 * _item.GetDiscountForItem())));
	}

	// An item sold only in a pack or a gacha crate (or won in an event): the button names where, and goes there.
	protected void SpawnExclusiveButton(ExclusiveDataItem _item)
	{
		m_btnInstigator.SpawnButton(ButtonInstigator.GOTOBUTTON);
		m_btnInstigator.SetButtonProps(ScriptLocalization.Get(_item.m_containerKey));
		if (_item.m_exclusiveType == ExclusiveItemDataManager.eExclusiveType.EVENTS)
		{
			m_btnInstigator.DisableCtaOnBtn();
			return;
		}
		bool _isPack = _item.m_exclusiveType == ExclusiveItemDataManager.eExclusiveType.PACKS;
		m_btnInstigator.ButtonPressEvent += () =>
		{
			ParentManager.m_uiManagerRef.m_selectedKey = _item.m_containerKey;
			ParentManager.m_uiManagerRef.m_selectedIndex = _isPack ? 3 : 4;
			ParentManager.SwitchState(_isPack ? "PacksScreen" : "GatchaScreen");
		};
	}

	protected void ShowDiscount(PaidObjectData _item, OffertagHandler _offerTag)
	{
		ParentManager.m_uiManagerRef.ShowDiscount(_item, _offerTag);
	}

	// The biggest discount among the items of _keys on the tag.
	protected void ShowSaleTag(List<string> _keys, OffertagHandler _offerTag)
	{
		ZalreLia.PricingTool.Item _best = null;
		foreach (string _key in _keys)
		{
			ZalreLia.PricingTool.Item _item = GlobalManager.ItemCollection != null ? GlobalManager.ItemCollection.GetItem(_key) : null;
			if (_item != null && _item.IsOnDiscount && (_best == null || float.Parse(_item.Discount, System.Globalization.CultureInfo.InvariantCulture) > float.Parse(_best.Discount, System.Globalization.CultureInfo.InvariantCulture)))
			{
				_best = _item;
			}
		}
		if (_best != null)
		{
			_offerTag.gameObject.SetActive(true);
			_offerTag.SetOffer(UtilityClass.GetItemText(_best, true), false);
		}
	}

	// The offer badge on a bottom bar button, for the store section it belongs to.
	protected void AddNotificationOnButtons(ItemContainer _button, string _section)
	{
		string _name = _section.ToLower();
		NotificationBadgeHandler _badge = _button.GetComponentInChildren<NotificationBadgeHandler>(true);
		_badge.m_key = _button.name;
		_badge.m_itemTypeMask = _name.Contains("vehicle") ? NotificationManager.eNotItems.Vehicles
			: _name.Contains("weapon") ? NotificationManager.eNotItems.Weapons
			: _name.Contains("consumable") ? NotificationManager.eNotItems.Consumables
			: _name.Contains("pack") ? NotificationManager.eNotItems.Packs
			: _name.Contains("gacha") || _name.Contains("crate") ? NotificationManager.eNotItems.Gatcha
			: _name.Contains("premium") ? NotificationManager.eNotItems.IAP : NotificationManager.eNotItems.None;
		_badge.gameObject.SetActive(true);
		_badge.CheckForNotification();
	}

	// The item is no longer on offer once bought: its badges go.
	protected void DisableNotifications(NotificationManager.eNotItems _type, string _key)
	{
		SingletonManager<GlobalManager>.Get.m_notificationManager.RemoveFromOfferList(_type, _key);
		foreach (GameObject _button in m_bottomBarControllerRef.SpawnedObjects)
		{
			foreach (NotificationBadgeHandler _badge in _button.GetComponentsInChildren<NotificationBadgeHandler>(true))
			{
				_badge.CheckForNotification();
			}
		}
	}

	// The purchase celebration.
	protected void StartTheBling()
	{
		m_blingFX.SetActive(false);
		m_blingFX.SetActive(true);
		AudioController.Instance.PlayUISound("levelup", false);
	}

	// The header's navigation and the bottom bar answer taps or not (off while the gacha wheel spins).
	protected void ToggleCanvas(bool _interactable)
	{
		ParentManager.m_uiManagerRef.m_headerRef.GetComponent<CanvasGroup>().interactable = _interactable;
		m_bottomBarObject.SetActive(_interactable);
	}
}
