using System.Collections.Generic;
using UnityEngine;

// The upgrades of one weapon property: in the catalogue the upgrade levels of that property, in a weapon loadout the
// upgrade key reached (or pending) for each property, indexed by eUprgradableProps.
[System.Serializable]
public class WeaponUpgrades
{
	[SerializeField]
	private eUprgradableProps m_myType;

	[SerializeField]
	public List<UpgradeContainer> m_upgradeData;

	private string[] m_allUpgrades;

	public WeaponUpgrades(eUprgradableProps _type)
	{
		m_myType = _type;
		m_upgradeData = new List<UpgradeContainer>();
		m_allUpgrades = new string[(int)eUprgradableProps.None];
		for (int i = 0; i < m_allUpgrades.Length; i++)
		{
			m_allUpgrades[i] = string.Empty;
		}
	}

	public eUprgradableProps MyType
	{
		get
		{
			return m_myType;
		}
	}

	public string[] AllUpgrades
	{
		get
		{
			return m_allUpgrades;
		}
		set
		{
			m_allUpgrades = value;
		}
	}

	public UpgradeContainer GetUpgradeForKey(string _key)
	{
		foreach (UpgradeContainer upgrade in m_upgradeData)
		{
			if (upgrade.Key == _key)
			{
				return upgrade;
			}
		}
		return null;
	}
}
