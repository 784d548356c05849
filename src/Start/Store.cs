using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The start, MainUI scene: the store and its states.
public static partial class Program
{
	static void BuildStoreScreens(GameObject canvas, UIManager ui)
	{
		// The UI manager's pictures that the store's screens look up: weapon classes, consumables by name, currencies.
		if (ui.m_arrWeaponClassIcon == null)
		{
			ui.m_arrWeaponClassIcon = new Image[6];
			for (int i = 0; i < 6; i++)
			{
				ui.m_arrWeaponClassIcon[i] = Child(ui.gameObject, "WeaponClassIcon" + i).AddComponent<Image>();
			}
		}
		if (ui.m_consumableImages == null)
		{
			ui.m_consumableImages = Array.ConvertAll((TypeInfoScript.ConsumableType[])Enum.GetValues(typeof(TypeInfoScript.ConsumableType)),
				t => Resources.Load<Sprite>("UIIcons/Consumables/" + t.ToString().ToLower()));
		}
		if (ui.m_currencyIcons == null)
		{
			ui.m_currencyIcons = new Sprite[3];
		}
		GameObject store = Child(canvas, "UIGUIStoreScreen", false);
		store.AddComponent<CanvasGroup>();
		Add<LoadingManager>(Child(store, "LoadingManager"), l => l.m_indicator = Child(l.gameObject, "LoadingIndicator", false));
		ProvideModels();
		StoreDefaultScreen home = StoreState<StoreDefaultScreen>(store, "StoreDefaultScreen", ui, (c, s) =>
		{
			c.m_listOfSprites = new List<Sprite>(new Sprite[6]);
			c.iPanel = Panel(s);
		});
		StoreNavigationController nav = StoreState<StoreNavigationController>(store, "StoreNavigationScreen", ui, (c, s) =>
		{
			c.nxtBtn = Btn(Child(s, "nxtBtn"), c, "SwitchToNext");
			c.preBtn = Btn(Child(s, "preBtn"), c, "SwitchToPrevious");
			c.m_CampaignBtn = Btn(Child(s, "m_CampaignBtn"), c, "GotoCampaign").GetComponent<RectTransform>();
			c.m_StoreDefaultScreen = store.transform.Find("StoreDefaultScreen").gameObject;
		});
		home.m_NavigationBottomBar = nav.m_bottomBarObject;
		StoreState<VehicleScreenController>(store, "VehicleScreen", ui, (c, s) =>
		{
			c.m_doneButton = Btn(Child(s, "m_doneButton"), c, "OnDone").GetComponent<Button>();
			c.m_otherButton = Btn(Child(s, "m_otherButton"), c, "OnFullScreen").GetComponent<Button>();
			c.iPanel = Panel(s);
		});
		StoreState<VehicleFullScreenController>(store, "VehicleFullScreen", ui, (c, s) => c.iPanel = Panel(s));
		StoreState<WeaponScreenController>(store, "WeaponScreen", ui, (c, s) =>
		{
			c.m_doneButton = Btn(Child(s, "m_doneButton"), c, "OnDone").GetComponent<Button>();
			c.m_otherButton = Btn(Child(s, "m_otherButton"), c, "OnFulScreenWeapon").GetComponent<Button>();
			c.iPanel = Panel(s);
		});
		StoreState<FullScreenController>(store, "WeaponFullScreen", ui);
		StoreState<UpgradeScreen>(store, "UpgradeScreen", ui, (c, s) =>
		{
			c.iPanel = Panel(s);
			c.m_parentGrid = Add<HorizontalLayoutGroup>(Child(s, "m_parentGrid")).gameObject;
			c.m_upgradeContainer = PrefabObject("UpgradeStoreContainer");
			EngineHost.Place<UpgradeStoreContainer>(c.m_upgradeContainer, u => u.m_upgradeLevelIndication = Array.ConvertAll(new int[5],
				i => Child(u.gameObject, "Level").AddComponent<Image>()));
		});
		StoreState<GatchaScreenController>(store, "GatchaScreen", ui, (c, s) =>
		{
			c.m_doneButton = Btn(Child(s, "m_doneButton"), c, "OnDone");
			GameObject stop = Child(s, "m_stopButton");
			Child(stop, "Arrow").AddComponent<DG.Tweening.DOTweenAnimation>();
			c.m_stopButton = Btn(stop, c, "OnStop");
			c.m_stopButton.AddComponent<UIToggleActive>();
			c.m_stopButton.AddComponent<DG.Tweening.DOTweenAnimation>();
			c.m_stopButton.SetActive(false);
			c.m_claimButton = Btn(Child(s, "m_claimButton"), c, "OnClaim");
			c.m_claimButton.AddComponent<DG.Tweening.DOTweenAnimation>();
			c.m_claimButton.SetActive(false);
			c.m_claimGratification = Child(s, "m_claimGratification", false);
			c.m_claimGratification.AddComponent<DG.Tweening.DOTweenAnimation>();
			c.m_claimText = Child(c.m_claimGratification, "m_claimText").AddComponent<Text>();
			c.iPanel = Panel(s);
			c.m_infiniteRollGrp = Add<RolloutGroup>(Child(s, "m_infiniteRollGrp"));
			c.m_infiniteRollGrp.m_onFocus.AddListener(c.OnFocus);
			c.m_infiniteRollGrp.m_outFocus.AddListener(c.OutFocus);
			c.m_gatchaItem = Prefab<GatchaItemContainer>("GatchaItem").gameObject;
		});
		StoreState<StoreUIController>(store, "ConsumableScreen", ui);
		StoreState<StoreUIController>(store, "PacksScreen", ui);
		Screen<StoreScreen>(store, ui, s => s.m_IntialPrefab = home.gameObject);
	}

	// The 3D models that the store's screens load from Resources (the missing prefabs): a vehicle's with its UI script,
	// a weapon's with its scan line effect.
	static void ProvideModels()
	{
		VehiclePrefabs();
		foreach (WeaponData weapon in GlobalManager.Get.m_dataWarehouse.WeaponDataManager.AllWeapons)
		{
			string path = "Prefabs/GameObjects/UI/" + weapon.ModelName;
			if (Resources.Load<GameObject>(path) == null)
			{
				EngineHost.RegisterPrefab(path, Prefab<WeaponScanline>(weapon.ModelName, w => Child(w.gameObject, "Mesh").AddComponent<MeshRenderer>()).gameObject);
			}
		}
	}

	// A store state: a screen with its own bottom bar (the bar's button templates) and its buy button (the button
	// templates of ButtonInstigator), a Done button, and what setup sets.
	static T StoreState<T>(GameObject store, string name, UIManager ui, Action<T, GameObject> setup = null) where T : StoreUIController
	{
		GameObject state = Child(store, name, false);
		return Screen<T>(state, ui, c =>
		{
			GameObject bar = Child(state, "BottomBar", false);
			c.m_bottomBarObject = bar;
			c.m_bottomBarControllerRef = Add<BottomBarController>(bar, b =>
			{
				b.m_content = Child(bar, "Content").transform;
				b.m_templates = new[] { BarButton<SingleImageContainer>("SingleText"), BarButton<SingleImageContainer>("SingleText2"),
					BarButton<VehicleContainer>("VehicleContainer"), BarButton<WeaponContainer>("WeaponContainer"), BarButton<ConsumableContainer>("ConsumableContainer") };
			});
			c.m_btnInstigator = Add<ButtonInstigator>(Child(state, "BuyButton"), i => i.m_buttons = new[]
			{
				BuyButton(ButtonInstigator.BUYBUTTON), BuyButton(ButtonInstigator.DISCOUNTBUTTON), BuyButton(ButtonInstigator.GOTOBUTTON)
			});
			if (setup != null)
			{
				setup(c, state);
			}
			if (state.transform.Find("m_doneButton") == null)
			{
				Btn(Child(state, "Done"), c, "OnDone");
			}
		});
	}

	// The store's popup templates (PopupTemplates): their buttons, the IAP slot templates, the busy signs.
	static void SetUpStorePopups(List<GameObject> popups)
	{
		foreach (GameObject template in popups)
		{
			if (template.GetComponent<SmartIAPPopup>() is SmartIAPPopup iap)
			{
				GameObject slot = PrefabObject("SmartIAPSlot");
				EngineHost.Place<SmartIAPSlot>(slot, s =>
				{
					s.btnBuy = Btn(Child(slot, "btnBuy"), s, "BuyButton").GetComponent<Button>();
					s.m_popupRef = iap;
				});
				iap.smartIAPSlot = slot;
				iap.emptySlot = PrefabObject("EmptySlot");
				foreach (IAPDataType type in Enum.GetValues(typeof(IAPDataType)))
				{
					iap.DataAssetsList.Add(new IAPDataAssets { type = type });
				}
				iap.m_loadingIndicator.AddComponent<LoadingIndicator>();
				Btn(Child(template, "CloseBtn"), iap, "CloseCurrentPopup");
			}
			else if (template.GetComponent<PackPopUp>() is PackPopUp pack)
			{
				pack.m_loadingIndicator.AddComponent<LoadingIndicator>();
				Btn(Child(template, "BuyBtn"), pack, "BuyButton");
				Btn(Child(template, "CloseBtn"), pack, "CloseCurrentPopup");
			}
			else if (template.GetComponent<ConvertGrindCurrencyPopup>() is ConvertGrindCurrencyPopup convert)
			{
				Btn(Child(template, "ConvertBtn"), convert, "ConvertBtnClicked");
				Btn(Child(template, "CloseBtn"), convert, "CloseBtnClicked");
			}
		}
	}

	// A bottom bar button template: a button with its container, a sale tag and an offer badge.
	static GameObject BarButton<T>(string name) where T : ItemContainer
	{
		GameObject template = PrefabObject(name);
		template.AddComponent<Button>();
		Add<NotificationBadgeHandler>(Child(template, "Badge", false));
		Add<T>(template, c =>
		{
			c.m_offertag = Add<OffertagHandler>(Child(template, "m_offertag", false));
			if (c is WeaponContainer w)
			{
				// A star a level of the weapon's damage upgrades (as many as the upgrade popup's indicators), hidden until SetUpStars.
				w.m_stars = new GameObject[5];
				for (int i = 0; i < w.m_stars.Length; i++)
				{
					w.m_stars[i] = Add<Image>(Child(template, "m_stars" + i, false)).gameObject;
				}
			}
		});
		return template;
	}

	// A buy/equip button template of ButtonInstigator: prices and currency icons (grind, premium, intel).
	static GameObject BuyButton(string name)
	{
		GameObject template = PrefabObject(name);
		template.AddComponent<Button>();
		Add<ButtonController>(template, b => b.m_currencyIcons = new Sprite[3]);
		return template;
	}

	// An information panel with the named texts the store's screens fill, and six attribute icons.
	static InformationPanel Panel(GameObject state)
	{
		InformationPanel panel = Add<InformationPanel>(Child(state, "iPanel"));
		foreach (string name in new[] { "Title", "Name", "Power", "Altitude", "WeaponAttribute", "WeaponAttributeValue" })
		{
			Child(panel.gameObject, name).AddComponent<Text>();
		}
		InformationPanel icons = Add<InformationPanel>(Child(panel.gameObject, "AttributeIcons"));
		for (int i = 1; i <= 6; i++)
		{
			Child(icons.gameObject, "Icon_" + i).AddComponent<Image>();
		}
		return panel;
	}
}
