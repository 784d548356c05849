// A weapon the player owns: its key, group, and the upgrade key reached and pending for each property.
[System.Serializable]
public class WeaponLoadout
{
	private string m_weaponKey;
	private int m_threatRating;
	private WeaponUpgrades m_weaponUpgrades;
	private WeaponUpgrades m_pendingWeaponUpgrades;
	private TypeInfoScript.WeaponGroup m_myWeaponType;

	public WeaponLoadout()
	{
		m_weaponKey = string.Empty;
		m_weaponUpgrades = new WeaponUpgrades(eUprgradableProps.None);
		m_pendingWeaponUpgrades = new WeaponUpgrades(eUprgradableProps.None);
	}

	public string WeaponKey
	{
		get
		{
			return m_weaponKey;
		}
		set
		{
			m_weaponKey = value;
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

	public WeaponUpgrades WeaponUpgrades
	{
		get
		{
			return m_weaponUpgrades;
		}
	}

	public WeaponUpgrades PendingWeaponUpgrades
	{
		get
		{
			return m_pendingWeaponUpgrades;
		}
	}

	public TypeInfoScript.WeaponGroup MyWeaponType
	{
		get
		{
			return m_myWeaponType;
		}
		set
		{
			m_myWeaponType = value;
		}
	}

	public void SaveData(string _key)
	{
		DataSaveUtility.Instance.SetString(_key, m_weaponKey);
		DataSaveUtility.Instance.SetInt(_key + PlayerProfile.WeaponType, (int)m_myWeaponType);
		for (int i = 0; i < m_weaponUpgrades.AllUpgrades.Length; i++)
		{
			DataSaveUtility.Instance.SetString(_key + PlayerProfile.VehicleUpgradeSuffix + i, m_weaponUpgrades.AllUpgrades[i]);
			DataSaveUtility.Instance.SetString(_key + PlayerProfile.VehiclePendingUpgradeSuffix + i, m_pendingWeaponUpgrades.AllUpgrades[i]);
		}
	}

	public void LoadData(string _key)
	{
		m_weaponKey = DataSaveUtility.Instance.GetString(_key, string.Empty);
		m_myWeaponType = (TypeInfoScript.WeaponGroup)DataSaveUtility.Instance.GetInt(_key + PlayerProfile.WeaponType, 0);
		for (int i = 0; i < m_weaponUpgrades.AllUpgrades.Length; i++)
		{
			m_weaponUpgrades.AllUpgrades[i] = DataSaveUtility.Instance.GetString(_key + PlayerProfile.VehicleUpgradeSuffix + i, string.Empty);
			m_pendingWeaponUpgrades.AllUpgrades[i] = DataSaveUtility.Instance.GetString(_key + PlayerProfile.VehiclePendingUpgradeSuffix + i, string.Empty);
		}
	}
}
