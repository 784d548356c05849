using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = MissionManagerScript.MissionState;

namespace Game.Tests
{
	// D: the rules under the mission jobs: each objective's win and fail branches, through the first-commit handlers
	// (CheckForDone) of the events that only the missing gameplay code raises (a unit gone, a shot fired, a unit at a point).
	[Collection("engine")]
	public class MissionRuleTests : IDisposable
	{
		readonly MissionManagerScript m_manager;

		public MissionRuleTests()
		{
			EngineHost.Reset();
			GameObject level = new GameObject("MissionManager");
			level.SetActive(false);
			m_manager = level.AddComponent<MissionManagerScript>();
			MissionManagerScript.SetMissionState(State.InProgress);
		}

		public void Dispose()
		{
			UnityEngine.Object.DestroyImmediate(m_manager.gameObject);
			EngineHost.Reset();
		}

		static T Objective<T>(string json) where T : MissionObjectiveBase
		{
			T objective = ScriptableObject.CreateInstance<T>();
			JsonUtility.FromJsonOverwrite(json, objective);
			return objective;
		}

		static GameObject Unit(string tag, TypeInfoScript.UnitType type, Vector3 position = default)
		{
			GameObject unit = new GameObject(tag + type);
			unit.tag = tag;
			unit.AddComponent<TypeInfoScript>().m_UnitType = type;
			unit.AddComponent<SphereCollider>();
			unit.transform.position = position;
			return unit;
		}

		[Fact]
		public void D3_KillObjective_counts_enemies_of_its_type_then_wins_or_fails()
		{
			KillObjective win = Objective<KillObjective>("{m_unitToKill:'AnyVehicle',m_killCount:2}");
			win.Init(m_manager);
			win.CheckForDone(Unit("Ally", TypeInfoScript.UnitType.AnyVehicle));
			win.CheckForDone(Unit("Enemy", TypeInfoScript.UnitType.AnyAircraft));
			win.CheckForDone(Unit("Enemy", TypeInfoScript.UnitType.AnyVehicle));
			Assert.Equal(State.InProgress, MissionManagerScript.GetMissionState());
			win.CheckForDone(Unit("Enemy", TypeInfoScript.UnitType.AnyVehicle));
			Assert.Equal(State.Completed, MissionManagerScript.GetMissionState());
			Assert.Equal(2f, win.AcquiredCount);

			MissionManagerScript.SetMissionState(State.InProgress);
			KillObjective lose = Objective<KillObjective>("{m_unitToKill:'Any',m_killCount:1,m_isLoseObjective:true}");
			lose.Init(m_manager);
			lose.CheckForDone(Unit("Enemy", TypeInfoScript.UnitType.SAM));
			Assert.Equal(State.Failed_EnemyAtPoint, MissionManagerScript.GetMissionState());
		}

		[Fact]
		public void D3_DefendObjective_fails_when_too_many_allies_are_lost()
		{
			DefendObjective defend = Objective<DefendObjective>("{m_maxKillLimit:2}");
			defend.Init(m_manager);
			defend.CheckForDone(Unit("Enemy", TypeInfoScript.UnitType.AnyVehicle));
			defend.CheckForDone(Unit("Ally", TypeInfoScript.UnitType.AnyVehicle));
			Assert.Equal(State.InProgress, MissionManagerScript.GetMissionState());
			defend.CheckForDone(Unit("Ally", TypeInfoScript.UnitType.AnyInfantry));
			Assert.Equal(State.Failed_AlliesKilled, MissionManagerScript.GetMissionState());
		}

		[Fact]
		public void D3_PointObjective_wins_when_allies_reach_the_point_and_fails_when_enemies_do()
		{
			new GameObject("Point").transform.position = new Vector3(100f, 0f, 0f);
			PointObjective rescue = Objective<PointObjective>("{m_threshold:1,m_pointRadius:10,IsAllies:true,m_pointNames:['Point'],m_unitType:'Any',m_deactivateUnitAtPoint:false}");
			rescue.Init(m_manager);
			Unit("Ally", TypeInfoScript.UnitType.AnyVehicle, new Vector3(50f, 0f, 0f));
			rescue.CheckForDone(0f);
			Assert.Equal(State.InProgress, MissionManagerScript.GetMissionState());
			Unit("Ally", TypeInfoScript.UnitType.AnyVehicle, new Vector3(95f, 0f, 0f));
			rescue.CheckForDone(0f);
			Assert.Equal(State.Completed, MissionManagerScript.GetMissionState());

			MissionManagerScript.SetMissionState(State.InProgress);
			PointObjective guard = Objective<PointObjective>("{m_threshold:1,m_pointRadius:10,m_pointNames:['Point'],m_unitType:'Any',m_deactivateUnitAtPoint:false}");
			guard.Init(m_manager);
			Unit("Enemy", TypeInfoScript.UnitType.AnyVehicle, new Vector3(104f, 0f, 0f));
			guard.CheckForDone(0f);
			Assert.Equal(State.Failed_EnemyAtPoint, MissionManagerScript.GetMissionState());
		}

		[Fact]
		public void D3_ProjFiredObjective_counts_its_projectile_then_wins_or_fails()
		{
			ProjFiredObjective win = Objective<ProjFiredObjective>("{m_projFired:'Missile',m_count:2,m_isWin:true}");
			win.Init(m_manager);
			win.CheckForDone("Rocket", null);
			win.CheckForDone("Missile", null);
			Assert.Equal(State.InProgress, MissionManagerScript.GetMissionState());
			win.CheckForDone("Missile", null);
			Assert.Equal(State.Completed, MissionManagerScript.GetMissionState());

			MissionManagerScript.SetMissionState(State.InProgress);
			ProjFiredObjective lose = Objective<ProjFiredObjective>("{m_projFired:'Scud',m_count:1}");
			lose.Init(m_manager);
			lose.CheckForDone("Scud", null);
			Assert.Equal(State.Failed_ProjFired, MissionManagerScript.GetMissionState());
		}

		[Fact]
		public void D3_UnitsRemaining_wins_when_the_enemies_are_down_and_fails_when_the_allies_are()
		{
			UnitsRemaining enemies = Objective<UnitsRemaining>("{m_threshold:0,m_unitType:'AnyVehicle'}");
			enemies.Init(m_manager);
			MessageManagerScript.SetStatEvent("AllVehicleEnemiesRemaining", 1f);
			enemies.CheckForDone(null);
			Assert.Equal(State.InProgress, MissionManagerScript.GetMissionState());
			MessageManagerScript.SetStatEvent("AllVehicleEnemiesRemaining", 0f);
			enemies.CheckForDone(null);
			Assert.Equal(State.Completed, MissionManagerScript.GetMissionState());

			MissionManagerScript.SetMissionState(State.InProgress);
			UnitsRemaining allies = Objective<UnitsRemaining>("{m_threshold:1,m_isAllies:true,m_unitType:'AnyInfantry'}");
			allies.Init(m_manager);
			MessageManagerScript.SetStatEvent("AllSoldierAlliesRemaining", 1f);
			allies.CheckForDone(null);
			Assert.Equal(State.Failed_AlliesDefeated, MissionManagerScript.GetMissionState());
		}
	
		[Fact]
		public void D2_a_consumable_with_none_left_is_refused()
		{
			GameObject global = new GameObject("GlobalManager");
			GlobalManager manager = global.AddComponent<GlobalManager>();
			global.AddComponent<ColorManager>();
			manager.m_playerProfile = new PlayerProfile();
			manager.m_playerProfile.AddConsumables(TypeInfoScript.ConsumableType.LA_MISSILESTRIKE, 1);
			manager.SetLastUsedVehicleType(eVehicleType.LOWALITITUDE);
			manager.m_CurrentSelectedMission = new MissionData();
			manager.m_equippedConsumables = new List<TypeInfoScript.ConsumableType> { TypeInfoScript.ConsumableType.LA_MISSILESTRIKE, TypeInfoScript.ConsumableType.HA_AIRSTRIKE };
			GameObject hud = new GameObject("HUD");
			hud.SetActive(false);
			GameObject template = new GameObject("Active");
			template.transform.SetParent(hud.transform, false);
			template.SetActive(false);
			EngineHost.Place<DOTweenAnimation>(template, a => a.id = "ScaleUp");
			HUDConsumableContainer active = EngineHost.Place<HUDConsumableContainer>(template, c => { });
			HUDConsumableManager consumables = EngineHost.Place<HUDConsumableManager>(hud, h => h.m_Activeconsumable = active);
			hud.SetActive(true);
			MessageManagerScript.SpecialWeaponReloadTimer(TypeInfoScript.ConsumableType.LA_MISSILESTRIKE, 5f);
			Assert.Equal(0, consumables.m_HaGrid.childCount);
			HUDConsumableContainer missile = consumables.m_LaGrid.GetChild(0).GetComponent<HUDConsumableContainer>();
			Assert.Equal("1", missile.m_CountValue.text);
			string fired = null;
			Action<string> onFire = drone => fired = drone;
			MessageManagerScript.PlayerFireSpecialWeaponEventList += onFire;
			missile.m_ActiveSelBtn.onClick.Invoke();
			MessageManagerScript.PlayerFireSpecialWeaponEventList -= onFire;
			Assert.Equal("SOLCannon", fired);
			Assert.Equal(0, manager.m_playerProfile.GetConsumableCount(TypeInfoScript.ConsumableType.LA_MISSILESTRIKE));
			Assert.False(missile.m_ActiveSelBtn.interactable);
			MessageManagerScript.ReloadedSpecialWeapon(TypeInfoScript.ConsumableType.LA_MISSILESTRIKE);
			Assert.Equal("0", missile.m_CountValue.text);
			Assert.False(missile.m_ActiveSelBtn.interactable);
			UnityEngine.Object.DestroyImmediate(hud);
		}
	
		[Fact]
		public void D6_a_won_mission_shows_the_victory_banner_then_opens_the_menu_on_the_result_state()
		{
			GameObject global = new GameObject("GlobalManager");
			GlobalManager manager = global.AddComponent<GlobalManager>();
			global.SetActive(false);
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<PostProcessingScriptable>();
			GameObject banner = new GameObject("ResultScreen");
			banner.SetActive(false);
			ResultScreen result = EngineHost.Place<ResultScreen>(banner, r => { });
			result.missionStateWinText.gameObject.AddComponent<DOTweenAnimation>();
			KillObjective kill = Objective<KillObjective>("{m_unitToKill:'Any',m_killCount:1,m_descriptionKey:'key_obj_destroy_vehicles'}");
			m_manager.m_resultScreen = result;
			m_manager.m_objectiveSlots = new[] { new GameObject("Objective1").AddComponent<Text>() };
			m_manager.m_objectives.Add(kill);
			m_manager.gameObject.SetActive(true);
			EngineHost.Step();
			Assert.Equal("Enemy vehicles destroyed 00/01", m_manager.m_objectiveSlots[0].text);
			kill.CheckForDone(Unit("Enemy", TypeInfoScript.UnitType.AnyVehicle));
			Assert.Equal(State.Completed, manager.lastmissionState);
			Assert.True(manager.m_isPVEMissionWon);
			Assert.Equal(1f, manager.m_ResultScreenObjectives[0].ProgressVal);
			EngineHost.RunFor(1.5f);
			Assert.True(banner.activeSelf);
			Assert.Equal("Victory", result.missionStateWinText.text);
			RawDataHandler.Instance.ForceState = null;
			EngineHost.RunFor(5f);
			Assert.Equal("UGUIResultScreenPanel", RawDataHandler.Instance.ForceState);
		}
	
		static void Died(Component unit)
		{
			unit.GetType().GetMethod("OnDied", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(unit, new object[] { null, false });
		}

		static T Ship<T>(GameObject parent, string name) where T : Component
		{
			GameObject ship = new GameObject(name);
			ship.transform.SetParent(parent.transform, false);
			ship.AddComponent<HealthScript>();
			ship.AddComponent<UIUnitScript>().m_buildingReticle = new GameObject("Reticle");
			return ship.AddComponent<T>();
		}

		[Fact]
		public void D4_the_base_units_react_to_shields_death_and_the_carrier_reaching_its_point()
		{
			new GameObject("GlobalManager").AddComponent<GlobalManager>().gameObject.SetActive(false);
			EngineHost.Place<AudioController>(new GameObject("AudioController"));
			int units = 0;
			List<State> ends = new List<State>();
			Action<int> onUnits = count => units += count;
			Action<State> onEnd = ends.Add;
			MessageManagerScript.PVPUnitAddedEventList += onUnits;
			MessageManagerScript.MissionEndEventList += onEnd;
			GameObject carrierRoot = new GameObject("Carrier");
			GameObject hull = new GameObject("CarrierShip");
			hull.SetActive(false);
			hull.transform.SetParent(carrierRoot.transform, false);
			hull.AddComponent<HealthScript>();
			CarrierShip carrier = EngineHost.Place<CarrierShip>(hull, c => c.m_DestinationPoint = new GameObject("Point") { transform = { position = new Vector3(0f, 0f, 300f) } }.transform);
			carrier.m_ShieldEffect.AddComponent<Renderer>();
			carrier.m_ProfilePicture.AddComponent<Renderer>();
			hull.SetActive(true);
			CarrierShipBridge bridge = Ship<CarrierShipBridge>(hull, "Bridge");
			DestroyerShip destroyer = Ship<DestroyerShip>(new GameObject("Destroyer"), "DestroyerShip");
			EngineHost.Step();
			Assert.Equal(1, units);
			MessageManagerScript.ShieldActivate(true);
			Assert.True(carrier.m_ShieldEffect.activeSelf);
			EngineHost.RunFor(2f);
			Assert.Equal(0f, carrierRoot.transform.position.z);
			MessageManagerScript.ShieldActivate(false);
			EngineHost.RunFor(2f);
			Assert.False(carrier.m_ShieldEffect.activeSelf);
			Assert.True(carrierRoot.transform.position.z > 10f);
			Died(bridge);
			Assert.Equal(0, units);
			Assert.False(bridge.GetComponent<UIUnitScript>().m_buildingReticle.activeSelf);
			Died(destroyer);
			Assert.NotNull(destroyer.transform.parent.GetComponent<Rigidbody>());
			EngineHost.RunFor(15f);
			Assert.Equal(new[] { State.Failed_EnemyAtPoint }, ends);
			Died(carrier);
			Assert.Equal(State.Completed, ends[1]);
			MessageManagerScript.PVPUnitAddedEventList -= onUnits;
			MessageManagerScript.MissionEndEventList -= onEnd;
		}
	
		[Fact]
		public void D3_unit_health_and_damage_come_from_the_missions_health_data()
		{
			GlobalManager manager = new GameObject("GlobalManager").AddComponent<GlobalManager>();
			manager.m_CurrentSelectedMission = new MissionData { HealthDataKey = "Tier1" };
			float health = 1f, damage = 1f, unknown = 7f;
			manager.SetHealthValueForUnitType("Tank", 16, ref health);
			manager.SetDamageValueForUnitType("Convoy", 8, ref damage);
			manager.SetHealthValueForUnitType("Tank", 8, ref unknown);
			Assert.Equal(200f, health);
			Assert.Equal(10f, damage);
			Assert.Equal(7f, unknown);
		}
	}
}
