using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.ControlSystem;
using UnityEngine.UI;

// The start, MainUI scene: the map, the briefing, the mini-loadout, the consumables.
public static partial class Program
{
	static void BuildCampaignScreens(GameObject canvas, UIManager ui)
	{
		ui.m_arrWeaponClassIcon = Many<Image>(ui.gameObject, "m_arrWeaponClassIcon", 6);
		ui.m_arrVehicleClassIcon = Many<Image>(ui.gameObject, "m_arrVehicleClassIcon", 2);
		ui.m_consumableImages = Array.ConvertAll(Enum.GetNames(typeof(TypeInfoScript.ConsumableType)), n => Resources.Load<Sprite>(n.ToLower()));
		ui.m_currencyIcons = new[] { Resources.Load<Sprite>("grind"), Resources.Load<Sprite>("premium"), Resources.Load<Sprite>("intel") };
		ui.m_mainCanvas = Add<Canvas>(canvas);
		ui.m_nonInteractiveTansparentPanel = Child(canvas, "m_nonInteractiveTansparentPanel", false);
		TakeOffClips();

		GameObject mapState = Child(canvas, "UGUIMapScreen", false);
		ui.m_mapScreenRef = Screen<MapScreen>(mapState, ui);
		GameObject mapPanel = Child(mapState, "MapPanel");
		GameObject mapContent = Child(mapPanel, "m_contentToMooveForZoom");
		Child(mapContent, "SpawnPoint");
		GameObject missionIcon = PrefabObject("MissionIcon");
		Add<Image>(missionIcon);
		Add<Toggle>(missionIcon);
		Add<AttachToParentScript>(missionIcon, a => a.m_ParentRef = mapContent);
		Add<MissionIconsController>(missionIcon, m =>
		{
			m.m_uiManagerRef = ui;
			m.m_missionIconGO = Child(missionIcon, "m_missionIconGO");
			m.m_missionCompletedTickMark = Add<Image>(Child(missionIcon, "m_missionCompletedTickMark"), i => i.enabled = false).gameObject;
			Add<DOTweenAnimation>(m.m_missionIconGO, a => a.id = "PopIn");
		});
		ui.m_mapScreenUIControllerRef = Screen<MapScreenUIController>(mapPanel, ui, m =>
		{
			m.m_templateBtnMission = missionIcon;
			m.m_contentToMooveForZoom = mapContent;
			m.m_contentToScaleForZoom = mapContent;
			m.m_mapZoomOutBtn = Btn(Child(mapPanel, "m_mapZoomOutBtn", false), m, "MapZoomOut");
		});

		CampaignPopups();
		ADRewardPopup video = CampaignPopup<ADRewardPopup>("PVEADRewardPopUp");
		video.rewarderObject = new ReferenceObject { UnityObject = Add<Rewarder>(Child(mapPanel, "Rewarder")).gameObject };
		video.mapScreenUIController = new ReferenceObject { UnityObject = mapPanel };

		GameObject tierPanel = Child(mapState, "TierPanel");
		Screen<PvpDisabledScreen>(tierPanel, ui, p =>
		{
			p.m_tierIconImage = new List<Sprite> { Resources.Load<Sprite>("tier_1"), Resources.Load<Sprite>("tier_2"), Resources.Load<Sprite>("tier_3") };
			p.m_tierButtonContainer = Child(tierPanel, "m_tierButtonContainer");
			GameObject tierButton = PrefabObject("TierButton");
			Add<Image>(tierButton);
			Add<Button>(tierButton);
			Add<AttachToParentScript>(tierButton, a => a.m_ParentRef = p.m_tierButtonContainer);
			Add<TierIconsController>(tierButton, t => t.m_tierWiseIcon = p.m_tierIconImage);
			p.m_btnTemplateTierButton = tierButton;
			p.m_campaignProgressSlider = Add<Slider>(Child(tierPanel, "m_campaignProgressSlider"));
			p.m_jiggleAnimation = Btn(Child(tierPanel, "m_btnTierReward"), p, "OnGetRewardPress");
			Add<DOTweenAnimation>(p.m_jiggleAnimation);
			Add<TransitionHandler>(p.m_jiggleAnimation);
			Btn(Child(tierPanel, "m_btnPVP"), p, "OnPVPButtonClickEvent");
			p.m_pvpStartedPack = Btn(Child(tierPanel, "m_pvpStartedPack"), p, "ShowStarterPack");
		});

		GameObject briefState = Child(mapState, "UGUICampaignDetailsMissionBreif", false);
		GameObject cinematics = Child(canvas, "CinematicController", false);
		CinematicController cinematic = Add<CinematicController>(cinematics, c => c.m_CinematicConfig = new[]
		{
			new CinematicController.CinematicConfiguration { m_ClipID = CinematicController.CinematicConfiguration.ClipID.TAKEOFF, m_CameraConfig = new List<CinematicController.CinematicCameraConfiguration> { new CinematicController.CinematicCameraConfiguration { m_FXConfig = new List<CinematicController.CinematicFXConfig>() } } },
		});
		ui.m_campaignDetailsScreenRef = Screen<CampaignDetailsScreen>(briefState, ui, c =>
		{
			c.m_CinematicController = cinematic;
			c.m_btnLaunchVehicle = Btn(Child(briefState, "m_btnLaunchVehicle"), c, "EnterGamePlay").GetComponent<Button>();
			c.m_RenderTextureImage = Child(briefState, "m_RenderTextureImage");
			Add<DOTweenAnimation>(c.m_RenderTextureImage, a => a.id = "VehicleYoyo");
			c.m_WeaponSlotsUIOfVehicle = new List<MapScreen.VehicleWeaponSlotsUIDetails>();
			c.m_slotIcons = new List<Image>();
			for (int i = 0; i < 3; i++)
			{
				GameObject slot = Child(briefState, "m_WeaponSlot" + i);
				MapScreen.VehicleWeaponSlotsUIDetails details = Filled<MapScreen.VehicleWeaponSlotsUIDetails>(slot);
				Btn(details.m_WeaponMiniLoadOutButton.gameObject, c, "GotoMiniLoadOut", i.ToString());
				Add<Image>(details.m_buttonCTA.gameObject);
				c.m_WeaponSlotsUIOfVehicle.Add(details);
				c.m_slotIcons.Add(Add<Image>(Child(slot, "m_slotIcon")));
			}
			c.m_timerLockedPanel = Child(briefState, "m_timerLockedPanel");
			c.m_grindMissionUnlockContainer = Add<CurrencyContainer>(Btn(Child(c.m_timerLockedPanel, "m_btnUnlockGrind"), c, "UnlockGrindByCurrency"));
			c.m_tbbWeaponNotPurPanel = Child(briefState, "m_tbbWeaponNotPurPanel");
			c.m_weaponMissionUnlockContainer = Add<CurrencyContainer>(Btn(Child(c.m_tbbWeaponNotPurPanel, "m_btnBuyWeapon"), c, "BuyWeaponByCurrency"));
			c.m_tbbPerkNotPurPanel = Child(briefState, "m_tbbPerkNotPurPanel");
			c.m_perkMissionUnlockContainer = Add<CurrencyContainer>(Btn(Child(c.m_tbbPerkNotPurPanel, "m_btnBuyPerk"), c, "BuyPerkByCurrency"));
		});
		GameObject description = Child(briefState, "m_missionDetailsDescription");
		ui.m_missionDetailsDescription = description;
		ui.m_descriptionRef = Add<MissionDetailsDescription>(description);

		GameObject miniState = Child(mapState, "MiniLoadOut", false);
		ui.m_miniLoadOutScreenRef = Screen<MiniLoadOutScreen>(miniState, ui, m =>
		{
			m.m_UpgradeContainer = new List<MiniLoadOutScreen.UpgradeContainerClass>();
			for (int i = 0; i < 4; i++)
			{
				MiniLoadOutScreen.UpgradeContainerClass container = Filled<MiniLoadOutScreen.UpgradeContainerClass>(Child(miniState, "m_UpgradeContainer" + i));
				Btn(container.UpgradeObj.gameObject, m, "UpgradeContainerClicked", i.ToString());
				m.m_UpgradeContainer.Add(container);
			}
			m.m_BuyContainer = Child(miniState, "m_BuyContainer").transform;
			m.m_BuyBtn = Btn(Child(m.m_BuyContainer.gameObject, "m_BuyBtn"), m, "BuyBtnClicked").GetComponent<Button>();
			Add<CurrencyPriority>(m.m_BuyBtn.gameObject, p => p.LstCurrencyPriority.AddRange(new[] { eCurrencyType.GRIND, eCurrencyType.PREMIUM }));
			m.m_BuyBtnCurencyContainer = Add<CurrencyContainer>(Child(m.m_BuyBtn.gameObject, "m_BuyBtnCurencyContainer"));
			m.m_disctBtnController = Add<ButtonController>(Child(miniState, "m_disctBtnController"), b => b.m_currencyIcons = ui.m_currencyIcons);
			m.m_LockedContainer = Child(miniState, "m_LockedContainer").transform;
			m.m_UnlockBtn = Btn(Child(m.m_LockedContainer.gameObject, "m_UnlockBtn"), m, "UnlockedBtnClicked").GetComponent<Button>();
			Add<CurrencyPriority>(m.m_UnlockBtn.gameObject, p => p.LstCurrencyPriority.AddRange(new[] { eCurrencyType.PREMIUM, eCurrencyType.GRIND }));
			m.m_UnlockBtnCurencyContainer = Add<CurrencyContainer>(Child(m.m_UnlockBtn.gameObject, "m_UnlockBtnCurencyContainer"));
			m.m_DoneBtn = Btn(Child(miniState, "m_DoneBtn"), m, "DoneBtnClicked").GetComponent<Button>();
			m.m_DoneBtnText = Add<Text>(Child(m.m_DoneBtn.gameObject, "m_DoneBtnText"));
			m.m_UpgradeDoneBtn = Btn(Child(miniState, "m_UpgradeDoneBtn"), m, "DoneBtnClicked").transform;
			m.m_WeaponChangeLeftArrow = Btn(Child(miniState, "m_WeaponChangeLeftArrow"), m, "WeaponChangeArrowBtnClicked", "false").GetComponent<Button>();
			m.m_WeaponChangeRightArrow = Btn(Child(miniState, "m_WeaponChangeRightArrow"), m, "WeaponChangeArrowBtnClicked", "true").GetComponent<Button>();
			GameObject weaponImage = PrefabObject("WeaponImage");
			Add<WeaponImageHandler>(weaponImage);
			m.m_WeaponImagePrefab = weaponImage.transform;
			m.m_weaponUpgradeTemplate = UpgradeTemplate();
			m.m_weaponUpgradePurchasePanel = PurchasePanelTemplate();
		});
		// The weapon picture is made from its prefab when the screen first shows.
		UnityEngine.Object.DestroyImmediate(ui.m_miniLoadOutScreenRef.m_WeaponImageRef.gameObject);
		ui.m_miniLoadOutScreenRef.m_WeaponImageRef = null;

		GameObject consumables = Child(canvas, "UGUIConsumables", false);
		GameObject consumable = PrefabObject("Consumable");
		Screen<ConsumableEquipScreen>(consumables, ui, c =>
		{
			c.m_CinematicController = cinematic;
			c.m_grid = Child(consumables, "m_grid");
			Add<ScrollRect>(consumables);
			c.m_AttackButton = Btn(Child(consumables, "m_AttackButton"), c, "OnAttack");
			c.m_consumable = consumable;
			Add<ConsumableSelectController>(consumable, s =>
			{
				Btn(consumable, c, "Button");
				consumable.GetComponent<SceneCall>().m_argObject = consumable;
				s.m_buyBtn = Add<ButtonController>(Btn(Child(consumable, "m_buyBtn"), s, "OnBuy"), b => b.m_currencyIcons = ui.m_currencyIcons);
				Add<UIToggleActive>(s.m_buyBtn.gameObject);
				Add<DOTweenAnimation>(Child(s.m_buyBtn.gameObject, "m_buyBtnCTA"));
				s.m_animText = Add<Text>(Child(consumable, "m_animText", false));
				Add<DOTweenAnimation>(s.m_animText.gameObject, a => { a.id = "ScaleIn"; a.target = s.m_animText.transform; });
				Add<SceneCall>(s.m_animText.gameObject, e => { e.m_target = s; e.m_method = "IncCounter"; });
			});
		});
		// These screens have no first state of their own (their states are shown by the code).
		foreach (BaseUIController screen in mapState.GetComponentsInChildren<BaseUIController>(true))
		{
			UnityEngine.Object.DestroyImmediate(screen.m_IntialPrefab);
			screen.m_IntialPrefab = null;
		}
		UnityEngine.Object.DestroyImmediate(consumables.GetComponent<ConsumableEquipScreen>().m_IntialPrefab);
	}

	static GameObject s_campaignPopups;

	// The campaign popups' buttons and the parts their code asks for (the popups themselves are in the popup table).
	static void CampaignPopups()
	{
		if (s_campaignPopups == PopupTemplates()[0])
		{
			return;
		}
		s_campaignPopups = PopupTemplates()[0];
		foreach (string name in new[] { "TierLockedPopUp", "VaultLimitLowPopup", "WeaponUpgradeCompletePopup", "SuggestiveSystemPopup", "GrindAndTBBUnlockedPopup" })
		{
			PopUp popup = CampaignPopup<PopUp>(name);
			Btn(Child(popup.gameObject, "m_btnClose"), popup, name == "VaultLimitLowPopup" ? "ClosePopUp" : name == "GrindAndTBBUnlockedPopup" ? "OkayBtnClicked" : "CloseCurrentPopup");
		}
		VaultLimitLowPopUp vault = CampaignPopup<VaultLimitLowPopUp>("VaultLimitLowPopup");
		Btn(Child(vault.gameObject, "m_btnUpgrade"), vault, "UpgradeBtnClickGoToBase");
		TierUnlockedPopUp complete = CampaignPopup<TierUnlockedPopUp>("TierUnlockedPopUp");
		Btn(complete.m_tapToClose.gameObject, complete, "GoToNextPopUpMode");
		TierUnlockedPopUp unlocked = CampaignPopup<TierUnlockedPopUp>("TierUnlockedPopUp_2");
		unlocked.m_isTierCompletePopUp = false;
		Btn(unlocked.m_tapToClose.gameObject, unlocked, "UnlockContentClicked");
		foreach (TierUnlockedPopUp tier in new[] { complete, unlocked })
		{
			tier.m_tierNamePart1Color = tier.m_tierNamePart2Color = Color.white;
		}
		TierLockedPopUp locked = CampaignPopup<TierLockedPopUp>("TierLockedPopUp");
		locked.m_tierNamePart1Color = locked.m_tierNamePart2Color = Color.white;
		TierRewardPopup reward = CampaignPopup<TierRewardPopup>("TierRewardPopup");
		Btn(reward.m_claimBtn, reward, "ClaimReward");
		Btn(reward.m_doneBtn, reward, "CloseCurrentPopup");
		LevelUpPopUp levelUp = CampaignPopup<LevelUpPopUp>("LevelUpPopUp");
		Btn(Child(levelUp.gameObject, "m_btnClaim"), levelUp, "ClaimReward");
		WeaponUpgradePopup upgrade = CampaignPopup<WeaponUpgradePopup>("WeaponUpgradePopup");
		upgrade.m_UpgradeLevelIndicatiors = Many<Image>(upgrade.gameObject, "m_UpgradeLevelIndicatiors", 5);
		PriceButton(upgrade.m_UpleftBtn.gameObject, upgrade.m_UpleftBtnCurrencyContainer, upgrade, "UpContLeftBtnclicked", eCurrencyType.GRIND);
		PriceButton(upgrade.m_UprightBtn.gameObject, upgrade.m_UprightBtnCurrencyContainer, upgrade, "UpContRightBtnclicked", eCurrencyType.PREMIUM);
		PriceButton(upgrade.m_SkipTimerRightBtn.gameObject, upgrade.m_SkipBtnCurrencyContainer, upgrade, "SkipTimerBtnclicked", eCurrencyType.PREMIUM);
		Btn(Child(upgrade.gameObject, "m_btnClose"), upgrade, "CloseCurrentPopup");
		foreach (Component part in new Component[] { upgrade.m_UpleftBtn, upgrade.m_UpleftBtnCurrencyContainer, upgrade.m_UprightBtn, upgrade.m_UprightBtnCurrencyContainer })
		{
			part.transform.SetParent(upgrade.m_UpgradeCont, false);
		}
		foreach (Component part in new Component[] { upgrade.m_SkipSlider, upgrade.m_txtSkipTimerValue, upgrade.m_SkipBtnCurrencyContainer, upgrade.m_SkipTimerRightBtn })
		{
			part.transform.SetParent(upgrade.m_SkipCont, false);
		}
		ADRewardPopup video = CampaignPopup<ADRewardPopup>("PVEADRewardPopUp");
		Btn(Child(video.gameObject, "m_btnWatch"), video, "OnWatchVideo", "true");
		Btn(Child(video.gameObject, "m_btnLater"), video, "OnLater", "false");
	}

	static T CampaignPopup<T>(string name) where T : Component
	{
		return PopupTemplates().Find(t => t.name == name).GetComponent<T>();
	}

	// The mini-loadout's upgrades panel: a row for each property of the weapon, a button for each level of the property.
	static GameObject UpgradeTemplate()
	{
		GameObject level = PrefabObject("UpgradeLevel");
		Add<MiniloadoutUpgradeBtnTemplate>(level, b => b.m_btnStates = new List<BtnStateRelatedProp>(Array.ConvertAll((UpgradeBtnState[])Enum.GetValues(typeof(UpgradeBtnState)), state => new BtnStateRelatedProp { m_btnState = state })));
		GameObject row = PrefabObject("UpgradeRow");
		Add<MiniloadoutWeaponUpgrade>(row, u =>
		{
			u.m_upgradeBtnTemplate = level;
			u.m_weaponUpgradeStates = new List<WeaponUpgradeButtonState>(Array.ConvertAll((UpgradeBtnState[])Enum.GetValues(typeof(UpgradeBtnState)), state => new WeaponUpgradeButtonState { m_btnState = state }));
			u.m_upgradeBtn = Btn(row, u, "OnUpgradeBtnClicked").GetComponent<Button>();
		});
		GameObject panel = PrefabObject("UpgradePanel");
		Add<MiniloadoutWeaponUpgradeController>(panel, c => c.m_weaponUpgradeTemplate = row);
		return panel;
	}

	// The mini-loadout's purchase panel: buy the selected upgrade with a timer (grind) or at once (premium), or skip its timer.
	static GameObject PurchasePanelTemplate()
	{
		GameObject panel = PrefabObject("PurchasePanel");
		Add<MinoloadoutUpgradePurchaseController>(panel, p =>
		{
			p.m_grindCurrencycontainer = PriceButton(panel, p, "OnPurchaseViaGrindRegisterTimer", eCurrencyType.GRIND);
			p.m_premiumCurrencycontainer = PriceButton(panel, p, "OnPurchaseViaPremium", eCurrencyType.PREMIUM);
			p.m_skipCurrencycontainer = PriceButton(panel, p, "OnSkipTimerBtnclicked", eCurrencyType.PREMIUM);
			p.m_SkipSlider = Add<Slider>(Child(p.m_skipCurrencycontainer.transform.parent.gameObject, "m_SkipSlider"));
		});
		return panel;
	}

	// A buy button (with the currencies it takes) holding the price shown.
	static CurrencyContainer PriceButton(GameObject parent, Component target, string method, eCurrencyType currency)
	{
		GameObject button = Child(parent, method);
		return PriceButton(button, Child(button, "m_currency").transform, target, method, currency);
	}

	static CurrencyContainer PriceButton(GameObject button, Transform price, Component target, string method, eCurrencyType currency)
	{
		Btn(button, target, method);
		Add<CurrencyPriority>(button, p => p.LstCurrencyPriority.Add(currency));
		CurrencyContainer container = price.GetComponent<CurrencyContainer>();
		return container != null ? container : Add<CurrencyContainer>(price.gameObject);
	}

	// count components of type T, each on its own child of parent.
	static T[] Many<T>(GameObject parent, string name, int count) where T : Component
	{
		T[] items = new T[count];
		for (int i = 0; i < count; i++)
		{
			items[i] = Add<T>(Child(parent, name + i));
		}
		return items;
	}

	// A [Serializable] set of UI references as a saved scene holds it: each component or object on a child of owner.
	static T Filled<T>(GameObject owner) where T : new()
	{
		T target = new T();
		foreach (FieldInfo field in typeof(T).GetFields())
		{
			if (field.FieldType == typeof(GameObject) || field.FieldType == typeof(Transform))
			{
				GameObject child = Child(owner, field.Name);
				field.SetValue(target, field.FieldType == typeof(Transform) ? (object)child.transform : child);
			}
			else if (typeof(Component).IsAssignableFrom(field.FieldType))
			{
				GameObject child = Child(owner, field.Name);
				if (typeof(Selectable).IsAssignableFrom(field.FieldType))
				{
					Add<Image>(child);
				}
				field.SetValue(target, EngineHost.Place(child, field.FieldType));
			}
			else if (field.FieldType.IsArray && typeof(Component).IsAssignableFrom(field.FieldType.GetElementType()))
			{
				Array items = Array.CreateInstance(field.FieldType.GetElementType(), 5);
				for (int i = 0; i < items.Length; i++)
				{
					items.SetValue(EngineHost.Place(Child(owner, field.Name + i), field.FieldType.GetElementType()), i);
				}
				field.SetValue(target, items);
			}
		}
		return target;
	}

	// The take-off clips (Resources/InGameCinematics/<model>_<model>_TAKEOFF_<time of day>): each an animation whose last
	// frame's event tells its camera handler that the clip has ended.
	static void TakeOffClips()
	{
		foreach (VehicleData vehicle in GlobalManager.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData)
		{
			string[] model = vehicle.ModelName.Split('/');
			foreach (MissionData.ePeriodOfTime time in Enum.GetValues(typeof(MissionData.ePeriodOfTime)))
			{
				string path = "InGameCinematics/" + model[1] + "_" + model[0] + "_TAKEOFF_" + time;
				if (Resources.Load<GameObject>(path) == null)
				{
					GameObject clip = PrefabObject(path.Substring(17));
					CinematicCameraHandler handler = Add<CinematicCameraHandler>(clip, h => h.m_CinematicCamera = Child(clip, "CinematicCamera", false));
					UnityEngine.Object.DestroyImmediate(handler.m_CinemactiController.gameObject);
					Add<ClipEndEvent>(clip, e => e.m_clipID = (int)CinematicController.CinematicConfiguration.ClipID.TAKEOFF);
					EngineHost.RegisterPrefab(path, clip);
				}
			}
		}
	}

	// A cinematic clip's animation: at its end, its event calls CinematicCameraHandler.EndCinematic(clip id).
	public class ClipEndEvent : MonoBehaviour
	{
		public int m_clipID;
		public float m_length = 3f;

		IEnumerator Start()
		{
			yield return new WaitForSeconds(m_length);
			GetComponent<CinematicCameraHandler>().EndCinematic(m_clipID);
		}
	}
}
