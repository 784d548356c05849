// The level the player's base reached in one PVP upgrade line (carrier, shield, destroyer, economy).
[System.Serializable]
public class PvPUpgradeData
{
	public int m_tierIndex;
	public int m_upgradeLevel;
	public string m_upgradeKey;
	public string m_pendingUpgradekey;

	public PvPUpgradeData()
	{
	}

	public void SaveData(string _key)
	{
		DataSaveUtility.Instance.SetInt(_key + PlayerProfile.TierIndex, m_tierIndex);
		DataSaveUtility.Instance.SetInt(_key + "Level", m_upgradeLevel);
		DataSaveUtility.Instance.SetString(_key, m_upgradeKey);
		DataSaveUtility.Instance.SetString(_key + PlayerProfile.VehiclePendingUpgradeSuffix, m_pendingUpgradekey);
	}

	public void LoadData(string _key)
	{
		m_tierIndex = DataSaveUtility.Instance.GetInt(_key + PlayerProfile.TierIndex, 0);
		m_upgradeLevel = DataSaveUtility.Instance.GetInt(_key + "Level", 0);
		m_upgradeKey = DataSaveUtility.Instance.GetString(_key, null);
		m_pendingUpgradekey = DataSaveUtility.Instance.GetString(_key + PlayerProfile.VehiclePendingUpgradeSuffix, null);
	}
}
