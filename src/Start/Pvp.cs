using System;
using Galtelor.Unity3d.Bindings;
using UnityEngine;
using UnityEngine.UI;

// The start, MainUI scene: the PVP lobby, find match, battle log, player base, PVP consumables, the result screen, the league panels.
public static partial class Program
{
	static void BuildPvpScreens(GameObject canvas, UIManager ui)
	{
		PvpPopups();
		GameObject map = canvas.transform.Find("UGUIMapScreen").gameObject;
		GameObject lobby = Child(map, "UGUIPVPScreenPanel", false);
		Screen<PVPScreenUIController>(lobby, ui, c =>
		{
			c.energyFill = new Image[] { Add<Image>(Child(lobby, "m_energy1")), Add<Image>(Child(lobby, "m_energy2")), Add<Image>(Child(lobby, "m_energy3")) };
			c.m_WeaponSlotsUIOfVehicle = new System.Collections.Generic.List<MapScreen.VehicleWeaponSlotsUIDetails>();
			for (int i = 0; i < 3; i++)
			{
				c.m_WeaponSlotsUIOfVehicle.Add(PartOf<MapScreen.VehicleWeaponSlotsUIDetails>(lobby, "m_weaponSlot" + (i + 1)));
			}
			c.m_btnSinglePlayer = Btn(Child(lobby, "m_btnSinglePlayer"), c, "GoToSPSelect");
			c.m_switchVehicleButton = Btn(Child(lobby, "m_switchVehicleButton"), c, "TogglePlayerHALAVehicle");
			c.battleLogButton = Btn(Child(lobby, "m_btnBattleLog"), c, "GotoBattleLog").GetComponent<Button>();
			Btn(Child(lobby, "m_btnFindMatch"), c, "FindAMatch");
			Btn(Child(lobby, "m_btnEnergy"), c, "EnergyPopup");
			Btn(Child(lobby, "m_btnBase"), c, "GoToBase");
			// The league panel: the running league's milestones, prizes and leaderboard, each opened by its button.
			GameObject league = Child(lobby, "m_leagueEventPanel");
			c.m_leagueEventPanel = Add<DG.Tweening.DOTweenAnimation>(league, a => a.id = "In");
			foreach (Type screen in new[] { typeof(PVPLeagueMilestoneScreen), typeof(PVPLeaguePrizeScreen), typeof(PVPLeagueLeaderBoardScreen) })
			{
				GameObject panel = Child(league, screen.Name, false);
				Add<Button>(Child(league, "m_btn" + screen.Name)).onClick.AddListener(() => panel.SetActive(!panel.activeSelf));
				Component view = panel.AddComponent(screen);
				Add<Bindable>(panel, b => b.DataContext = view);
				if (view is PVPLeagueLeaderBoardScreen board)
				{
					board.toggleButton = Btn(Child(panel, "toggleButton"), board, "OnToggleTopTen").GetComponent<Button>();
					Texts(panel, "title subTitle timeRemainingStr userName userRank userScore");
					Rows(panel, "players", "m_rank m_name m_score");
				}
				else
				{
					GameObject row = Rows(panel, "prizes", "headerTitle headerSubTitle tailerTitle");
					Rows(row, "subItems", "amount");
					if (view is PVPLeagueMilestoneScreen)
					{
						// A milestone's row view: its target against the player's VP, reached or not.
						Texts(panel, "progressStatus");
						Add<PVPEventItem>(row, e => e.m_vfxForLevelUp = Child(row, "m_vfxForLevelUp", false));
						Add<Binding>(row, b => { b.path = "targetVP"; b.target = "PVPEventItem.targetVP"; });
						Add<Binding>(row, b => { b.path = "^userVP"; b.target = "PVPEventItem.userVP"; });
						Texts(row, "PVPEventItem.acheived");
					}
				}
				EngineHost.Wire(view);
			}
		});

		GameObject findMatch = Child(map, "UGUIFindMatchScreen(New)", false);
		Screen<FindMatchScreen>(findMatch, ui, c =>
		{
			c.m_btnAttack = Btn(Child(findMatch, "m_btnAttack"), c, "Attack").GetComponent<Button>();
		});

		GameObject battleLog = Child(map, "UGUIBattleLogScreen", false);
		Screen<BattleLogScreen>(battleLog, ui, c =>
		{
			c.m_slotTemplate = Template<BattleLogSlot>(battleLog, "BattleLogSlot", s =>
			{
				// Both hidden: Populate shows the one that the battle offers.
				s.btnRevenge = Btn(Child(s.gameObject, "btnRevenge", false), s, "ButtonRevenge").GetComponent<Button>();
				s.btnView = Btn(Child(s.gameObject, "btnView", false), s, "ButtonView").GetComponent<Button>();
			});
		});

		GameObject consumables = Child(map, "UIGUIPVPConusmable", false);
		Screen<ConsumablePvpScreen>(consumables, ui, c =>
		{
			c.m_CinematicController = canvas.transform.Find("CinematicController")?.GetComponent<CinematicController>();
			c.m_laSection = Section(consumables, "m_laSection", "SelectButtonLA", c, ui);
			c.m_haSection = Section(consumables, "m_haSection", "SelectButtonHA", c, ui);
			Btn(Child(consumables, "m_btnAttack"), c, "OnAttack");
		});

		if (!EngineHost.Roots.Exists(r => r.name == "EventSystem"))
		{
			Add<UnityEngine.EventSystems.EventSystem>(new GameObject("EventSystem"));
		}
		GameObject playerBase = Child(canvas, "UGUIPlayerBase(New)", false);
		Screen<PlayerBaseUIController>(playerBase, ui, c =>
		{
			c.upgradeButtonsList = new System.Collections.Generic.List<PVPUpgradeUIButton>();
			foreach (BASECURRENTUPGRADE type in new[] { BASECURRENTUPGRADE.CARRIER, BASECURRENTUPGRADE.SHIELD, BASECURRENTUPGRADE.DESTROYER, BASECURRENTUPGRADE.ECONOMY })
			{
				PVPUpgradeUIButton line = new PVPUpgradeUIButton { upgradeType = type, button = Btn(Child(playerBase, "m_btn" + type), c, "GotoUpgradeState", ((int)type).ToString()).GetComponent<Button>() };
				line.upgradeNametxt = Add<Text>(Child(line.button.gameObject, "upgradeNametxt"));
				line.upgradeStatustxt = Add<Text>(Child(line.button.gameObject, "upgradeStatustxt"));
				line.gatedImageobject = Child(line.button.gameObject, "gatedImageobject", false);
				line.upgradingSlider = Add<Slider>(Child(line.button.gameObject, "upgradingSlider", false));
				line.upgradeBarfillContainertransform = Child(line.button.gameObject, "upgradeBar").transform;
				Add<Image>(Child(line.upgradeBarfillContainertransform.gameObject, "Templete", false));
				line.ship = PartOf<PlayerBaseShipAnimation>(line.button.gameObject, "ship");
				c.upgradeButtonsList.Add(line);
			}
			GameObject units = Child(playerBase, "UIAnimationData");
			c.UIAnimationData = new BaseUIAnimationData
			{
				carrierUIanimationdata = new CarrierShipUIAnimation { shipAnimation = Ship(units), turretAnimations = Turrets(units) },
				shieldshipUIanimationdata = new ShieldShipUIAnimation { shipAnimations = Ships(units), turretAnimations = Turrets(units) },
				destoryershipUIanimationdata = new DestroyerShipUIAnimation { shipAnimations = Ships(units), turretAnimations = Turrets(units) },
				economyUIanimationdata = PartOf<EconomyUIAnimation>(units, "economy"),
				levelUpUIanimationdata = PartOf<LevelUpUIAnimation>(units, "levelUp"),
			};
			Btn(Child(playerBase, "m_btnUpgrade"), c, "UpgradeLevel");
			Btn(Child(playerBase, "m_btnGoToPvp"), c, "GoToPvp");
		});

		GameObject result = Child(canvas, "UGUIResultScreenPanel", false);
		Screen<ResultScreenUIController>(result, ui);
		Screen<RewardScreenController>(result, ui, c =>
		{
			c.continueBtn = Btn(Child(result, "continueBtn"), c, "GoToPVP");
			c.replayBtn = Btn(Child(result, "replayBtn"), c, "ButtonClickReplay");
			c.videoAdBtn = Btn(Child(result, "videoAdBtn", false), c, "OnVideoClick"); // hidden, as the scene held it: no ad to offer
			c.videoshareBtn = Btn(Child(result, "videoshareBtn"), c, "VideoShareButtonClicked");
			c.m_PVPRewardScreen = Add<PVPRewardScreen>(c.PVP_Container = Child(result, "PVP_Container", false), p =>
			{
				p.rewardcontroller = c;
				p.UsercompareArrow = Add<Image>(Child(p.gameObject, "UsercompareArrow")).gameObject;
				p.oppUsercompareArrow = Add<Image>(Child(p.gameObject, "oppUsercompareArrow")).gameObject;
				p.videoshareBtn = Btn(Child(p.gameObject, "videoshareBtn"), p, "VideoShareButtonClicked");
				p.ButtonsContainer = Child(p.gameObject, "ButtonsContainer");
				Btn(Child(p.ButtonsContainer, "btnContinue"), p, "GoToMapScreen");
			});
			c.m_ObjectiveTemplate = Template<ResultScreenObjectiveTemplate>(result, "m_ObjectiveTemplate");
			c.m_ObjectiveGrid = Child(result, "m_ObjectiveGrid").transform;
		});
		// These screens have no first state of their own (their states are shown by the code).
		foreach (GameObject screen in new[] { lobby, findMatch, battleLog, consumables, playerBase, result })
		{
			foreach (BaseUIController controller in screen.GetComponents<BaseUIController>())
			{
				UnityEngine.Object.DestroyImmediate(controller.m_IntialPrefab);
				controller.m_IntialPrefab = null;
			}
		}
	}

	// The league screens' data-bound views (the scene's binding components): a text per member path (named after its last
	// member), separated by spaces, and a list's rows (the template row, which holds its item, with its own texts).
	static void Texts(GameObject view, string paths)
	{
		foreach (string path in paths.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			Add<Binding>(Add<Text>(Child(view, path.Substring(path.LastIndexOf('.') + 1))).gameObject, b => b.path = path);
		}
	}

	static GameObject Rows(GameObject view, string path, string texts)
	{
		GameObject list = Child(view, path);
		Add<ListBinding>(list, b => b.path = path);
		GameObject row = Child(list, "Row", false);
		Add<Bindable>(row);
		Texts(row, texts);
		return row;
	}

	// A template the code instantiates: an inactive child with its component.
	static T Template<T>(GameObject parent, string name, Action<T> setup = null) where T : Component
	{
		return Add<T>(Child(parent, name, false), setup);
	}

	// A vehicle class's consumables: the slot template (its button calls the screen's select method with the slot) and its grid.
	static ConsumableSection Section(GameObject screen, string name, string select, ConsumablePvpScreen c, UIManager ui)
	{
		ConsumableSection section = PartOf<ConsumableSection>(screen, name);
		GameObject consumable = section.m_consumable;
		consumable.SetActive(false);
		Add<ConsumableSelectController>(consumable, s =>
		{
			Btn(consumable, c, select).GetComponent<SceneCall>().m_argObject = consumable;
			s.m_buyBtn = Add<ButtonController>(Btn(Child(consumable, "m_buyBtn"), s, "OnBuy"), b => b.m_currencyIcons = ui.m_currencyIcons);
			Add<UIToggleActive>(s.m_buyBtn.gameObject);
			Add<DG.Tweening.DOTweenAnimation>(Child(s.m_buyBtn.gameObject, "m_buyBtnCTA"));
			s.m_animText = Add<Text>(Child(consumable, "m_animText", false));
			Add<DG.Tweening.DOTweenAnimation>(s.m_animText.gameObject, a => { a.id = "ScaleIn"; a.target = s.m_animText.transform; });
			Add<SceneCall>(s.m_animText.gameObject, e => { e.m_target = s; e.m_method = "IncCounter"; });
		});
		return section;
	}

	// A [Serializable] part of a screen, wired as the scene holds it, under a child object of that name.
	static T PartOf<T>(GameObject parent, string name) where T : class
	{
		return Add<Part<T>>(Child(parent, name)).m_part;
	}

	public class Part<T> : MonoBehaviour where T : class
	{
		public T m_part;
	}

	// The base screen's ships and turrets that the upgrade lines' animations move (as many as a base level's units).
	static ShipUIElement Ship(GameObject units)
	{
		ShipUIElement ship = PartOf<ShipUIElement>(units, "ship");
		Add<Image>(ship.shipAnimation.gameObject);
		Add<Image>(ship.duplicateShipanimation.gameObject);
		return ship;
	}

	static System.Collections.Generic.List<ShipUIElement> Ships(GameObject units)
	{
		return new System.Collections.Generic.List<ShipUIElement>(Array.ConvertAll(new string[4], _ => Ship(units)));
	}

	static System.Collections.Generic.List<TurretUIElement> Turrets(GameObject units)
	{
		return new System.Collections.Generic.List<TurretUIElement>(Array.ConvertAll(new string[8], _ => new TurretUIElement { turretcomponenet = Add<PlayerBaseUIAnimationTurret>(Child(units, "turret")) }));
	}

	// The PVP popups' buttons and the parts their code asks for (the popups themselves are in the popup table).
	static void PvpPopups()
	{
		RefillEnergyPopup energy = Template<RefillEnergyPopup>("ReFillEnergyPopup");
		if (energy.transform.Find("btnDone") != null)
		{
			return;
		}
		energy.energyFillObj = Array.ConvertAll(new string[3], _ => { GameObject e = Child(energy.gameObject, "energy", false); Add<DG.Tweening.DOTweenAnimation>(e); return e; });
		energy.objRefill = Btn(energy.btnRefill.gameObject, energy, "ButtonClickReFill");
		energy.objWatchAd = Btn(energy.btnWatchAd.gameObject, energy, "OnVideoClick");
		energy.objBuy_1_Enegry = Priced(Btn(energy.btnBuy_1_Enegry.gameObject, energy, "ButtonClickBUY_1_Energy"), energy.m_buy_1_Energy_CurrencyContainer, eCurrencyType.PREMIUM);
		energy.objBuy_3_Energy = Priced(Btn(energy.btnBuy_3_Energy.gameObject, energy, "ButtonClickBUY_3_Energy"), energy.m_buy_3_Energy_CurrencyContainer, eCurrencyType.PREMIUM);
		Btn(Child(energy.gameObject, "btnDone"), energy, "ButtonClickDone");
		RateOrLikeUsPopup rate = Template<RateOrLikeUsPopup>("RateOrLikeUsPopup");
		Btn(Child(rate.gameObject, "btnYes"), rate, "YesBtnClicked");
		Btn(Child(rate.gameObject, "btnNo"), rate, "NoBtnClicked");
		foreach (string name in new[] { "PvpUnlockedPopup", "BattleLogPopup", "PlayerBaseUpgradeCompletePopup" })
		{
			Btn(Child(Template<PopUp>(name).gameObject, "btnClose"), Template<PopUp>(name), "CloseCurrentPopup");
		}
		PlayerBaseUpgradePopup upgrade = Template<PlayerBaseUpgradePopup>("PlayerBaseUpgradePopup");
		Priced(Btn(upgrade.m_UpleftBtn.gameObject, upgrade, "UpContLeftBtnclicked"), upgrade.m_UpleftBtnCurrencyContainer, eCurrencyType.INTEL);
		Priced(Btn(upgrade.m_UprightBtn.gameObject, upgrade, "UpContRightBtnclicked"), upgrade.m_UprightBtnCurrencyContainer, eCurrencyType.PREMIUM);
		Priced(Btn(upgrade.m_SkipTimerRightBtn.gameObject, upgrade, "SkipTimerBtnclicked"), upgrade.m_SkipBtnCurrencyContainer, eCurrencyType.PREMIUM);
		Btn(Child(upgrade.gameObject, "btnClose"), upgrade, "CloseCurrentPopup");
		// The prefab's layout: the buy buttons in the upgrade container, the timer and its skip in the skip container, a line in
		// the gated and maxed containers.
		upgrade.m_UpgradeCont.SetParent(upgrade.upgradeContainer.transform, false);
		foreach (Component part in new Component[] { upgrade.m_UpleftBtn, upgrade.m_UpleftBtnCurrencyContainer, upgrade.m_UprightBtn, upgrade.m_UprightBtnCurrencyContainer, upgrade.m_txtInstantUpgrade })
		{
			part.transform.SetParent(upgrade.m_UpgradeCont, false);
		}
		foreach (Component part in new Component[] { upgrade.m_SkipSlider, upgrade.m_txtSkipTimerValue, upgrade.m_txtUpgrading, upgrade.m_SkipBtnCurrencyContainer, upgrade.m_txtSkipTimer, upgrade.m_SkipTimerRightBtn })
		{
			part.transform.SetParent(upgrade.m_SkipCont, false);
		}
		Add<Text>(Child(upgrade.gatedContainer, "m_txtGated"), t => t.text = I2.Loc.ScriptLocalization.Get("key_gateddesc"));
		Add<Text>(Child(upgrade.maxedContainer, "m_txtMaxed"), t => t.text = I2.Loc.ScriptLocalization.Get("key_maxeddesc"));
		Btn(Child(Template<PopUp>("BaseEconomyUpgradedPopUp").gameObject, "btnClose"), Template<PopUp>("BaseEconomyUpgradedPopUp"), "ClosePopUp");
	}

	// A buy button's currency (a timed upgrade takes intel, an instant one or a purchase takes gold) and the price shown beside it.
	static GameObject Priced(GameObject button, Transform price, eCurrencyType currency)
	{
		Add<CurrencyPriority>(button).LstCurrencyPriority.Add(currency);
		Add<CurrencyContainer>(price.gameObject);
		return button;
	}
}
