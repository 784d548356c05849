// A drone the player owns: its key, armour upgrade (reached and pending), xp and level.
[System.Serializable]
public class VehicleLoadout
{
	private string m_vehicleKey;
	private string m_upgradeKey;
	private string m_pendingUpgradeKey;
	private int m_threatRating;
	private int m_vehicleXp;
	private int m_vehicleLevel;
	private eVehicleType m_myVehicleType;

	public VehicleLoadout()
	{
		m_vehicleKey = string.Empty;
		m_upgradeKey = string.Empty;
		m_pendingUpgradeKey = string.Empty;
	}

	public string VehicleKey
	{
		get
		{
			return m_vehicleKey;
		}
		set
		{
			m_vehicleKey = value;
		}
	}

	public string UpgradeKey
	{
		get
		{
			return m_upgradeKey;
		}
		set
		{
			m_upgradeKey = value;
		}
	}

	public string PendingUpgradeKey
	{
		get
		{
			return m_pendingUpgradeKey;
		}
		set
		{
			m_pendingUpgradeKey = value;
		}
	}

	public int ThreatRating
	{
		get
		{
			return m_threatRating;
		}
		set
		{
			m_threatRating = value;
		}
	}

	public int VehicleXp
	{
		get
		{
			return m_vehicleXp;
		}
		set
		{
			m_vehicleXp = value;
		}
	}

	public int VehicleLevel
	{
		get
		{
			return m_vehicleLevel;
		}
		set
		{
			m_vehicleLevel = value;
		}
	}

	public eVehicleType MyVehicleType
	{
		get
		{
			return m_myVehicleType;
		}
		set
		{
			m_myVehicleType = value;
		}
	}

	public void SaveData(string _key)
	{
		DataSaveUtility.Instance.SetString(_key, m_vehicleKey);
		DataSaveUtility.Instance.SetString(_key + PlayerProfile.VehicleUpgradeSuffix, m_upgradeKey);
		DataSaveUtility.Instance.SetString(_key + PlayerProfile.VehiclePendingUpgradeSuffix, m_pendingUpgradeKey);
		DataSaveUtility.Instance.SetInt(_key + PlayerProfile.VehicleXP, m_vehicleXp);
		DataSaveUtility.Instance.SetInt(_key + PlayerProfile.VehicleLevel, m_vehicleLevel);
		DataSaveUtility.Instance.SetInt(_key + PlayerProfile.VehicleType, (int)m_myVehicleType);
	}

	public void LoadData(string _key)
	{
		m_vehicleKey = DataSaveUtility.Instance.GetString(_key, string.Empty);
		m_upgradeKey = DataSaveUtility.Instance.GetString(_key + PlayerProfile.VehicleUpgradeSuffix, string.Empty);
		m_pendingUpgradeKey = DataSaveUtility.Instance.GetString(_key + PlayerProfile.VehiclePendingUpgradeSuffix, string.Empty);
		m_vehicleXp = DataSaveUtility.Instance.GetInt(_key + PlayerProfile.VehicleXP, 0);
		m_vehicleLevel = DataSaveUtility.Instance.GetInt(_key + PlayerProfile.VehicleLevel, 0);
		m_myVehicleType = (eVehicleType)DataSaveUtility.Instance.GetInt(_key + PlayerProfile.VehicleType, 0);
	}
}
