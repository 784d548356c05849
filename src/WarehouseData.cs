/*
 * A ScriptableObject that bundles the game's data managers behind get/set properties, so other
 * code reaches vehicle, weapon, mod, consumable, player, mission, progression, pack, gatcha and
 * purchase data through one asset. Its one query, GetAllRewardItemForGatcha, gathers the paid
 * items eligible as rewards for a gatcha key by asking the vehicle manager.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class WarehouseData : ScriptableObject
{
	#region MembersVriavles

	[SerializeField]
	private VehicleDataManager m_vehicleDataManager;
	[SerializeField]
	private WeaponDataManager m_weaponDataManager;
	[SerializeField]
	private ModDataManager m_modDataManager;
	[SerializeField]
	private ConsumableDataManager m_consumableDataManager;
	[SerializeField]
	private PlayerDataManager m_playerDataManager;
	[SerializeField]
	private MissionDataManager m_missionDataManager;
	[SerializeField]
	private VehicleProgressionManager m_vehicleProgressionManager;
	[SerializeField]

	private PVPProgressionManager m_pvpProgressionManager;
	[SerializeField]
	private PacksDataManager m_packsDataManager;
	[SerializeField]
	private GatchaDataManager m_gatchaDataManager;
	[SerializeField]
	private IAPDataManager m_iapDataManager;

	public GameObject m_myObject;

	#endregion


	#region Constructor

	public WarehouseData()
	{
		// Serialized values loaded for an asset replace these defaults. The mission and vehicle
		// progression managers are not created here, so on a fresh instance they stay null until
		// assigned.
		m_vehicleDataManager = new VehicleDataManager();
		m_weaponDataManager = new WeaponDataManager();
		m_modDataManager = new ModDataManager();
		m_consumableDataManager = new ConsumableDataManager();
		m_playerDataManager = new PlayerDataManager();
		m_pvpProgressionManager = new PVPProgressionManager();
		m_packsDataManager = new PacksDataManager();
		m_gatchaDataManager = new GatchaDataManager();
		m_iapDataManager = new IAPDataManager();
	}

	#endregion


	#region Properties

	/// <summary>
	/// Each property hands out the manager instance itself, so changes made through it alter the
	/// data this object holds.
	/// </summary>
	public VehicleDataManager VehicleDataManager
	{
		get
		{
			return m_vehicleDataManager;
		}
		set
		{
			m_vehicleDataManager = value;
		}
	}

	public WeaponDataManager WeaponDataManager
	{
		get
		{
			return m_weaponDataManager;
		}
		set
		{
			m_weaponDataManager = value;
		}
	}

	public ModDataManager ModDataManager
	{
		get
		{
			return m_modDataManager;
		}
		set
		{
			m_modDataManager = value;
		}
	}

	public ConsumableDataManager ConsumableDataManager
	{
		get
		{
			return m_consumableDataManager;
		}
		set
		{
			m_consumableDataManager = value;
		}
	}

	public PlayerDataManager PlayerDataManager
	{
		get
		{
			return m_playerDataManager;
		}
		set
		{
			m_playerDataManager = value;
		}
	}

	public MissionDataManager MissionDataManager
	{
		get
		{
			return m_missionDataManager;
		}
		set
		{
			m_missionDataManager = value;
		}
	}

	public VehicleProgressionManager VehicleProgressionManager
	{
		get
		{
			return m_vehicleProgressionManager;
		}
		set
		{
			m_vehicleProgressionManager = value;
		}
	}

	public PVPProgressionManager PvPProgressionManager
	{
		get
		{
			return m_pvpProgressionManager;
		}
		set
		{
			m_pvpProgressionManager = value;
		}
	}

	public PacksDataManager PacksDataManager
	{
		get
		{
			return m_packsDataManager;
		}
		set
		{
			m_packsDataManager = value;
		}
	}

	public GatchaDataManager GatchaDataManager
	{
		get
		{
			return m_gatchaDataManager;
		}
		set
		{
			m_gatchaDataManager = value;
		}
	}

	public IAPDataManager IAPDataManager
	{
		get
		{
			return m_iapDataManager;
		}
		set
		{
			m_iapDataManager = value;
		}
	}



	#endregion

	public List<PaidObjectData> GetAllRewardItemForGatcha(string _gatchaKey)
	{
		List<PaidObjectData> paidObjData = new List<PaidObjectData>();
		// Only vehicles are collected: the vehicle manager's eligible list is converted with
		// Typecast<VehicleData> and appended. A new list is always returned, empty when nothing
		// matches.
		paidObjData.AddRange(VehicleDataManager.Typecast<VehicleData>(VehicleDataManager.GetAllVehiclesEligibleForGatcha(_gatchaKey)));

		return paidObjData;
	}


}
