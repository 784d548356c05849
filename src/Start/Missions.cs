using System;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ClipID = CinematicController.CinematicConfiguration.ClipID;

// The start, mission and PVP battle scenes: what those scenes held around their gameplay (flying, firing, the
// units' damage), which is not in this code base: the mission manager with the mission's objectives, the HUD (objective
// lines, consumables, messages, pause button), the pause menu, the result banner, the cinematics, the VO manager, the
// player's drone; in a PVP battle the level controller that builds the opponent's base, and the intro camera.
public static partial class Program
{
	// Low-altitude missions: destroy vehicles, lose no more than two of the convoy, within ten minutes.
	static void BuildMissionLA()
	{
		BuildBattle<MissionManagerScript>(ClipID.PVE_INTRO, (level, cinematics) =>
		{
			level.m_objectives.Add(Objective<KillObjective>("{m_unitToKill:'AnyVehicle',m_killCount:5,m_descriptionKey:'key_obj_destroy_vehicles',m_winResultKey:'key_win_vehicles'}"));
			level.m_objectives.Add(Objective<DefendObjective>("{m_maxKillLimit:2,m_descriptionKey:'key_obj_convoy_lost',m_loseResultKey:'key_lose_convoy'}"));
			level.m_objectives.Add(Objective<TimeObjective>("{m_timeLimit:600,m_descriptionKey:'key_obj_time_left',m_loseResultKey:'key_lose_time'}"));
		});
	}

	// High-altitude missions: shoot down helicopters before any enemy reaches the base, within ten minutes.
	static void BuildMissionHA()
	{
		BuildBattle<MissionManagerScript>(ClipID.PVE_INTRO, (level, cinematics) =>
		{
			Child(level.gameObject, "EnemyTarget");
			level.m_objectives.Add(Objective<KillObjective>("{m_unitToKill:'AnyAircraft',m_killCount:3,m_descriptionKey:'key_obj_destroy_helicopters',m_winResultKey:'key_win_helicopters'}"));
			level.m_objectives.Add(Objective<PointObjective>("{m_threshold:1,m_pointRadius:50,m_pointNames:['EnemyTarget'],m_unitType:'Any',m_descriptionKey:'key_obj_enemy_at_base',m_loseResultKey:'key_lose_enemy_at_point'}"));
			level.m_objectives.Add(Objective<TimeObjective>("{m_timeLimit:600,m_descriptionKey:'key_obj_time_left',m_loseResultKey:'key_lose_time'}"));
		});
	}

	// A PVP attack: the opponent's base (templates the level controller copies), its shield ships to destroy, the intro camera.
	static void BuildPvpBattle()
	{
		TutorialRival();
		BuildBattle<PVPLevelController>(ClipID.PVP_INTRO, (level, cinematics) =>
		{
			GameObject templates = Child(level.gameObject, "Templates", false);
			GameObject destination = Child(level.gameObject, "DestinationPoint");
			destination.transform.position = new Vector3(0f, 0f, 600f);
			level.m_base = Child(level.gameObject, "Base").transform;
			// As many shield ships to destroy as the opponent's shield level puts in the base (the level controller spawns them).
			KillObjective shields = Objective<KillObjective>("{m_unitToKill:'ShieldShip',m_isNeutralObj:true,m_descriptionKey:'key_obj_destroy_shields'}");
			GlobalManager game = SingletonManager<GlobalManager>.Get;
			foreach (BasePvPShipUpgradeData units in game.m_dataWarehouse.PvPProgressionManager.GetShieldDataFor(game.m_currentOpponentProfile.m_shieldUpgradeData.m_upgradeKey).m_BaseUIunitSpawnData)
			{
				shields.KillCount += units.m_Count;
			}
			level.m_objectives.Add(shields);
			level.m_carrierTemplate = Unit(templates, "Carrier", TypeInfoScript.UnitType.None);
			GameObject ship = Unit(level.m_carrierTemplate, "CarrierShip", TypeInfoScript.UnitType.CarrierShip);
			Add<CarrierShip>(ship, c =>
			{
				c.m_DestinationPoint = destination.transform;
				c.m_CinematicController = cinematics;
				c.m_ProfilePicture = Child(ship, "m_ProfilePicture");
				c.m_ShieldEffect = Child(ship, "m_ShieldEffect", false);
				Add<Renderer>(c.m_ProfilePicture);
				Add<Renderer>(c.m_ShieldEffect);
			});
			GameObject bridge = Unit(ship, "Bridge", TypeInfoScript.UnitType.None);
			Add<CarrierShipBridge>(bridge);
			Add<UIUnitScript>(bridge);
			level.m_deckVehicleTemplate = Unit(templates, "DeckVehicle", TypeInfoScript.UnitType.AnyAircraft);
			Add<DeckPlayerVehicles>(level.m_deckVehicleTemplate);
			level.m_destroyerTemplate = Unit(templates, "Destroyer", TypeInfoScript.UnitType.None);
			GameObject destroyer = Unit(level.m_destroyerTemplate, "DestroyerShip", TypeInfoScript.UnitType.DestroyerShip);
			Add<DestroyerShip>(destroyer);
			Add<UIUnitScript>(destroyer);
			level.m_shieldShipTemplate = Unit(templates, "ShieldShip", TypeInfoScript.UnitType.ShieldShip);
			Add<Animator>(Child(level.gameObject, "CameraIntro"));
			Add<CameraIntroHandler>(level.transform.Find("CameraIntro").gameObject);
			TutorialBattle(level, cinematics);
		});
	}

	// An enemy unit of the opponent's base: tagged, typed, with its health.
	static GameObject Unit(GameObject parent, string name, TypeInfoScript.UnitType type)
	{
		GameObject unit = Child(parent, name);
		unit.tag = "Enemy";
		Add<TypeInfoScript>(unit, t => t.m_UnitType = type);
		Add<HealthScript>(unit);
		return unit;
	}

	// An objective as the scene's asset held it (its serialized fields).
	static T Objective<T>(string json) where T : MissionObjectiveBase
	{
		T objective = ScriptableObject.CreateInstance<T>();
		JsonUtility.FromJsonOverwrite(json, objective);
		return objective;
	}

	// What every battle scene held. Built inactive, then shown, as MainUI is.
	static void BuildBattle<T>(ClipID intro, Action<T, CinematicController> setup) where T : MissionManagerScript
	{
		BattleClips();
		GameObject others = new GameObject("Mission");
		others.SetActive(false);
		Add<ColorManager>(Child(others, "ColorManager"));
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.SetActive(false);
		Add<Camera>(camera);
		Add<PostProcessingScriptable>(camera);
		GameObject canvas = BuildCanvas();
		canvas.SetActive(false);
		Add<PopupController>(canvas, p => { p.m_Popups = new List<GameObject>(PopupTemplates()) { PauseMenuTemplate() }; p.m_walletHeader = WalletHeaderTemplate(); });
		GameObject hud = Child(canvas, "HUD");
		OnClick(Child(hud, "m_PauseBtn"), () =>
		{
			MessageManagerScript.PauseGameEvent();
			PopupController.Instance.ActivatePopup("PauseMenuPopup");
		});
		GameObject objectives = Child(hud, "Objectives");
		Text[] slots = new Text[3];
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i] = Add<Text>(Child(objectives, "Objective" + (i + 1)));
		}
		Add<HUDConsumableManager>(Child(hud, "Consumables"), h =>
		{
			h.m_Activeconsumable = ConsumableTemplate(h.gameObject, "ActiveConsumable");
			h.m_Passiveconsumable = ConsumableTemplate(h.gameObject, "PassiveConsumable");
		});
		Add<MissionMessaging>(Child(hud, "Messages"));
		ResultScreen result = BuildResultScreen(canvas);
		Add<MissionVOManager>(Child(others, "MissionVOManager"));
		Add<HealthScript>(Add<PlayerDroneControllerScript>(Child(others, "PlayerDrone")).gameObject);
		CinematicController cinematics = Add<CinematicController>(Child(others, "CinematicController"), c =>
		{
			c.m_MainCamera = camera.GetComponent<Camera>();
			c.m_InitialClip = intro;
			c.m_CinematicConfig = CinematicClips(intro, intro == ClipID.PVP_INTRO ? ClipID.HA_TO_LA : ClipID.WIN, intro == ClipID.PVP_INTRO ? ClipID.NONE : ClipID.LOSE);
		});
		GameObject level = new GameObject(typeof(T).Name);
		level.SetActive(false);
		Add<T>(level, m =>
		{
			m.m_resultScreen = result;
			m.m_objectiveSlots = slots;
			if (m is PVPLevelController pvp)
			{
				pvp.m_unitCountText = Add<Text>(Child(hud, "UnitCount"));
			}
			setup(m, cinematics);
		});
		others.SetActive(true);
		camera.SetActive(true);
		canvas.SetActive(true);
		level.SetActive(true);
		PlayBattleMusic();
	}

	// A consumable of the HUD's lists (copied per consumable): its button, count, icons and reload ring; scaled up once reloaded.
	static HUDConsumableContainer ConsumableTemplate(GameObject parent, string name)
	{
		GameObject template = Child(parent, name, false);
		Add<DOTweenAnimation>(template, a => a.id = "ScaleUp");
		return Add<HUDConsumableContainer>(template, c =>
		{
			c.m_ActiveCont = Child(template, "m_ActiveCont");
			GameObject button = Child(c.m_ActiveCont, "m_ActiveSelBtn");
			Add<Image>(button);
			c.m_ActiveSelBtn = Add<Button>(button);
			c.m_CountValue = Add<Text>(Child(c.m_ActiveCont, "m_CountValue"));
			c.m_CirularProgressCont = Child(template, "m_CirularProgressCont", false);
			c.m_CirProgressbar = Add<Image>(c.m_CirularProgressCont);
		});
	}

	// The victory or defeat banner: the texts, the reason of a defeat, then replay or go on to the result screen.
	static ResultScreen BuildResultScreen(GameObject canvas)
	{
		GameObject banner = Child(canvas, "ResultScreen", false);
		return Add<ResultScreen>(banner, r =>
		{
			r.missionStateWinText = Add<Text>(Child(banner, "missionStateWinText"));
			Add<DOTweenAnimation>(r.missionStateWinText.gameObject);
			r.missionText = Add<Text>(Child(banner, "missionText"));
			Add<DOTweenAnimation>(r.missionText.gameObject, a => a.endValueString = ScriptLocalization.Get("key_missionFailed"));
			r.failedTextInfo = Add<Text>(Child(banner, "failedTextInfo", false));
			r.missionFailedbuttoncontainer = Child(banner, "missionFailedbuttoncontainer", false);
			Btn(Child(r.missionFailedbuttoncontainer, "ReplayBtn"), r, "ButtonReplayClick");
			Btn(Child(r.missionFailedbuttoncontainer, "ProceedBtn"), r, "ButtonProceedClick");
		});
	}

	static GameObject s_pauseMenu;

	// The pause menu popup: resume, restart, quit, and the music and sound switches with their indicators.
	static GameObject PauseMenuTemplate()
	{
		if (s_pauseMenu == null)
		{
			s_pauseMenu = PrefabObject("PauseMenuPopup");
			EngineHost.Place<PauseMenuPopup>(s_pauseMenu, p =>
			{
				p.m_PauseContainer = Child(s_pauseMenu, "m_PauseContainer");
				p.m_BtnResume = Child(p.m_PauseContainer, "m_BtnResume");
				p.m_BtnRestart = Child(p.m_PauseContainer, "m_BtnRestart");
				p.m_BtnQuit = Child(p.m_PauseContainer, "m_BtnQuit");
				p.m_SndContainer = Child(p.m_PauseContainer, "m_SndContainer");
				Btn(p.m_BtnResume, p, "UnpauseGame");
				Btn(p.m_BtnRestart, p, "ResetGame");
				Btn(p.m_BtnQuit, p, "QuitClicked");
				p.Music_indicator = Add<Image>(Child(Btn(Child(p.m_SndContainer, "Music"), p, "ToggleSound", "Music"), "Music_indicator"));
				p.Sfx_indicator = Add<Image>(Child(Btn(Child(p.m_SndContainer, "Sound"), p, "ToggleSound", "Sound"), "Sfx_indicator"));
			});
		}
		return s_pauseMenu;
	}

	// A button of the scene and what pressing it calls (the listeners a saved scene holds).
	static void OnClick(GameObject go, UnityAction call)
	{
		Add<Image>(go);
		Add<Button>(go).onClick.AddListener(call);
	}

	// The cinematics of a scene, each clip with one camera set-up; the clips load from Resources/InGameCinematics.
	static CinematicController.CinematicConfiguration[] CinematicClips(params ClipID[] clips)
	{
		List<CinematicController.CinematicConfiguration> configs = new List<CinematicController.CinematicConfiguration>();
		foreach (ClipID clip in clips)
		{
			if (clip != ClipID.NONE)
			{
				configs.Add(new CinematicController.CinematicConfiguration { m_ClipID = clip, m_CameraConfig = new List<CinematicController.CinematicCameraConfiguration> { new CinematicController.CinematicCameraConfiguration { m_FXConfig = new List<CinematicController.CinematicFXConfig>() } } });
			}
		}
		return configs.ToArray();
	}

	// The clip prefabs of Resources/InGameCinematics that the battle scenes play: a drone's intro, win and lose clips
	// (<model>_<class>_<CLIP>), and the PVP intro and drone switch of each pair of drones (<HA model>_AND_<LA model>_<CLIP>).
	static void BattleClips()
	{
		List<VehicleData> vehicles = GlobalManager.Get.m_dataWarehouse.VehicleDataManager.AllVehicleData;
		foreach (VehicleData vehicle in vehicles)
		{
			string[] model = vehicle.ModelName.Split('/');
			foreach (ClipID id in new[] { ClipID.PVE_INTRO, ClipID.WIN, ClipID.LOSE })
			{
				BattleClip(model[1] + "_" + model[0] + "_" + id, id);
			}
			foreach (VehicleData low in vehicles.FindAll(v => v.MyType == eVehicleType.LOWALITITUDE && vehicle.MyType == eVehicleType.HIGHALTITUDE))
			{
				BattleClip(model[1] + "_AND_" + low.ModelName.Split('/')[1] + "_" + ClipID.PVP_INTRO, ClipID.PVP_INTRO);
				BattleClip(model[1] + "_AND_" + low.ModelName.Split('/')[1] + "_" + ClipID.HA_TO_LA, ClipID.HA_TO_LA);
			}
		}
	}

	// A clip: its camera, and the event at the end of its animation (four seconds), which ends the clip (ClipEndEvent).
	static void BattleClip(string name, ClipID id)
	{
		if (Resources.Load<GameObject>("InGameCinematics/" + name) != null)
		{
			return;
		}
		GameObject prefab = PrefabObject(name);
		CinematicCameraHandler handler = EngineHost.Place<CinematicCameraHandler>(prefab, h => h.m_CinematicCamera = Child(prefab, "CinematicCamera", false));
		UnityEngine.Object.DestroyImmediate(handler.m_CinemactiController.gameObject);
		EngineHost.Place<ClipEndEvent>(prefab, e => { e.m_clipID = (int)id; e.m_length = 4f; });
		EngineHost.RegisterPrefab("InGameCinematics/" + name, prefab);
	}
}
