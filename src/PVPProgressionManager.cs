using System.Collections.Generic;
using UnityEngine;

// The tiers of the player's PVP base and their upgrade lines.
[System.Serializable]
public class PVPProgressionManager
{
	[SerializeField]
	private List<UpgradeTierData> m_upgradeData;

	public PVPProgressionManager()
	{
		m_upgradeData = new List<UpgradeTierData>();
	}

	public List<UpgradeTierData> UpgradeData
	{
		get
		{
			return m_upgradeData;
		}
	}

	public CarrierProgressionData GetCarrierDataFor(string _key)
	{
		foreach (UpgradeTierData tier in m_upgradeData)
		{
			CarrierProgressionData data = tier.CarrierUpgradeLevels.Find(level => level.Key == _key);
			if (data != null)
			{
				return data;
			}
		}
		return null;
	}

	public ShieldProgressionData GetShieldDataFor(string _key)
	{
		foreach (UpgradeTierData tier in m_upgradeData)
		{
			ShieldProgressionData data = tier.ShieldUpgradeLevels.Find(level => level.Key == _key);
			if (data != null)
			{
				return data;
			}
		}
		return null;
	}

	public DestroyerProgressionData GetDestroyerDataFor(string _key)
	{
		foreach (UpgradeTierData tier in m_upgradeData)
		{
			DestroyerProgressionData data = tier.DestroyerUpgradeLevels.Find(level => level.Key == _key);
			if (data != null)
			{
				return data;
			}
		}
		return null;
	}

	public EconomyProgressionData GetEconomyDataFor(string _key)
	{
		foreach (UpgradeTierData tier in m_upgradeData)
		{
			EconomyProgressionData data = tier.EconomyUpgradeLevels.Find(level => level.Key == _key);
			if (data != null)
			{
				return data;
			}
		}
		return null;
	}

	// By key, else by the upgrade level within the tier (the key is empty right after a tier change).
	public EconomyProgressionData GetEconomyDataFor(string _key, int _upgradeLevel, int _tierIndex)
	{
		EconomyProgressionData data = GetEconomyDataFor(_key);
		if (data != null)
		{
			return data;
		}
		UpgradeTierData tier = m_upgradeData.Find(item => item.TierIndex == _tierIndex);
		return tier != null ? tier.EconomyUpgradeLevels.Find(level => level.UpgradeLevel == _upgradeLevel) : null;
	}

	// The first economy level of the tier.
	public EconomyProgressionData GetBaseEconomyDataForTier(int _tierIndex)
	{
		return GetEconomyDataFor(null, 0, _tierIndex);
	}
}
