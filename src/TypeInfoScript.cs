using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tells what a unit is; holds the game's type enums.
/// </summary>
public class TypeInfoScript : MonoBehaviour
{
	public UnitType m_UnitType;

	[System.Flags]
	public enum UnitType
	{
		None = 0,
		AnyInfantry = 1,
		AnyVehicle = 2,
		AnyAircraft = 4,
		AnyRadar = 8,
		AnyStaticTarget = 16,
		AASite = 32,
		SAM = 64,
		AnyAA = AASite | SAM,
		CarrierShip = 128,
		DestroyerShip = 256,
		ShieldShip = 512,
		Any = ~0
	}

	public enum UnitGroup
	{
		NONE,
		Infantry,
		Vehicle,
		Aircraft,
		Ship
	}

	[System.Flags]
	public enum WeaponGroup
	{
		None = 0,
		NONE = 0,
		Machinegun = 1,
		Cannon = 2,
		Bomb = 4,
		Rocket = 8,
		Missile = 16,
		AMR = 32,
		Countermeasure = 64,
		Howitzer = 128,
		Any = ~0
	}

	public enum ConsumableType
	{
		NONE = -1,
		LA_ROCKETDAMAGE = 0,
		LA_FIRST = 0,
		LA_MGDAMAGE = 1,
		LA_MISSILESTRIKE = 2,
		LA_LAST = 3,
		HA_FIRST = 50,
		HA_MISSILEDAMAGE = 51,
		HA_RAPIDCANNON = 52,
		HA_AIRSTRIKE = 53,
		HA_LAST = 54
	}

	public enum eItemType
	{
		None,
		Currency,
		Weapon,
		Vehicle,
		Consumable,
		TauntCard,
		Message
	}

	public enum eCurrencyType
	{
		GRIND,
		PREMIUM,
		INTEL
	}

	public enum eCallType
	{
		Close,
		Home,
		Campaign,
		CampaignWithPvp,
		Base,
		Store,
		Weapons,
		Vehicles,
		Consumables,
		Packs,
		Gacha,
		Inbox,
		Settings,
		URLLink
	}

	/// <summary>
	/// Name of each unit type as the mission stats spell it (name + StatsKey).
	/// </summary>
	public static Dictionary<UnitType, string> m_UnitNameDict = new Dictionary<UnitType, string>
	{
		{ UnitType.None, string.Empty },
		{ UnitType.AnyInfantry, "AllSoldier" },
		{ UnitType.AnyVehicle, "AllVehicle" },
		{ UnitType.AnyAircraft, "Heli" },
		{ UnitType.AnyRadar, "Radar" },
		{ UnitType.AnyStaticTarget, "StaticTarget" },
		{ UnitType.AASite, "AASite" },
		{ UnitType.SAM, "SAM" },
		{ UnitType.AnyAA, "AllAA" },
		{ UnitType.CarrierShip, "CarrierShip" },
		{ UnitType.DestroyerShip, "DestroyerShip" },
		{ UnitType.ShieldShip, "ShieldShip" },
		{ UnitType.Any, "All" }
	};

	public static UnitType UnitTypeOf(GameObject _object)
	{
		TypeInfoScript info = _object != null ? _object.GetComponent<TypeInfoScript>() : null;
		return info != null ? info.m_UnitType : UnitType.None;
	}
}
