using System.Collections.Generic;
using UnityEngine;

// A drone of the catalogue: its weapon slots, consumable slots, threat rating, armour upgrades and xp table.
[System.Serializable]
public class VehicleData : PaidObjectData
{
	[SerializeField]
	private eVehicleType m_myType;

	[SerializeField]
	private string m_vehicleDesc;

	[SerializeField]
	private string m_3dModelName;

	[SerializeField]
	private int m_threatRating;

	[SerializeField]
	private int m_consumableSlotCount;

	[SerializeField]
	private int m_unlockAtTier;

	[SerializeField]
	private bool m_canShowInStore = true;

	[SerializeField]
	private List<WeaponSlotData> m_weaponSlots;

	[SerializeField]
	private UpgradeBaseClass m_armorUpgrades;

	[SerializeField]
	public string m_xpTableKey;

	public VehicleData() : base()
	{
		m_weaponSlots = new List<WeaponSlotData>();
		m_armorUpgrades = new UpgradeBaseClass();
	}

	public eVehicleType MyType
	{
		get
		{
			return m_myType;
		}
	}

	public string VehicleDesc
	{
		get
		{
			return m_vehicleDesc;
		}
	}

	public string ModelName
	{
		get
		{
			return m_3dModelName;
		}
	}

	public int ThreatRating
	{
		get
		{
			return m_threatRating;
		}
	}

	public int ConsumableSlotCount
	{
		get
		{
			return m_consumableSlotCount;
		}
	}

	public List<WeaponSlotData> WeaponsSlots
	{
		get
		{
			return m_weaponSlots;
		}
	}

	// The tier the pricing tool gives (first token of Extra_1), else the catalogue's.
	public int UnlockAtTier
	{
		get
		{
			ZalreLia.PricingTool.Item item = GlobalManager.ItemCollection != null ? GlobalManager.ItemCollection.GetItem(Key) : null;
			int tier;
			if (item != null && !string.IsNullOrEmpty(item.Extra_1) && int.TryParse(item.Extra_1.Split(';')[0], out tier))
			{
				return tier;
			}
			return m_unlockAtTier;
		}
	}

	public bool CanBeShownInStore
	{
		get
		{
			ZalreLia.PricingTool.Item item = GlobalManager.ItemCollection != null ? GlobalManager.ItemCollection.GetItem(Key) : null;
			return item != null ? item.IsOnSale : m_canShowInStore;
		}
	}

	// Adds the threat rating of every armour upgrade up to and including the one with this key.
	public void ApplyUpgrade(string _upgradeKey)
	{
		UpgradeContainer upgrade = m_armorUpgrades.GetArmorUpgradeForKey(_upgradeKey);
		if (upgrade == null)
		{
			return;
		}
		foreach (UpgradeContainer data in m_armorUpgrades.Upgrades)
		{
			if (data.Index <= upgrade.Index)
			{
				m_threatRating += data.ThreatRatingUpgrade;
			}
		}
	}
}
