/*
 * Shared purchasable-item data and its helper types. PaidObjectData keeps a stored cost, level
 * requirement, icon and timer. Its Cost, LevelRequired and discount reads first look up the
 * object's Key in GlobalManager.ItemCollection and use those backend values, falling back to the
 * stored ones when the collection or the item is missing. TimerAndSkip pairs a duration with a
 * skip cost, and GatchaContainer pairs a gatcha id with a probability. UpgradeBaseClass keeps a
 * key-searchable list of UpgradeContainer entries, each adding upgrade amounts to the paid data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

[Serializable]
public class PaidObjectData : ObjectData
{
	[SerializeField]
	private CurrencyHolder m_costOfObject;

	[SerializeField]
	private int m_levelRequired;

	[SerializeField]
	private int m_index;

	[SerializeField]
	private string m_iconName;

	[SerializeField]
	private TimerAndSkip m_timerAndSkip;

	GatchaContainer[] m_gatchaValues;

	public PaidObjectData()
	{
		// Both holders are created here, so the stored cost and timer are non-null on a freshly
		// built object.
		m_costOfObject = new CurrencyHolder();
		m_timerAndSkip = new TimerAndSkip();
	}

	public string IconName
	{
		get
		{
			return m_iconName;
		}
		set
		{
			m_iconName = value;
		}
	}

	public int LevelRequired
	{
		get
		{
			// The getter goes through GetBackendLevelReqd, while the setter writes only the
			// fallback, so a value set here is seen only when the backend gives none.
			return GetBackendLevelReqd();
		}
		set
		{
			m_levelRequired = value;
		}
	}

	public int Index
	{
		get
		{
			return m_index;
		}
		set
		{
			m_index = value;
		}
	}

	public CurrencyHolder Cost
	{
		get
		{
			// When a backend item exists, this returns a new holder on every read, so edits made
			// to it are lost. Only the fallback case returns the stored m_costOfObject itself.
			return GetBackendCurrency();
		}
		set
		{
			m_costOfObject = value;
		}
	}

	public TimerAndSkip TimerAndSkip
	{
		get
		{
			return m_timerAndSkip;
		}
		set
		{
			m_timerAndSkip = value;
		}
	}

	public virtual void ValidateData()
	{

	}

	public bool IsEligibleForGatcha(string _gatchaKey)
	{
		// This is a linear scan over the gatcha entries; a null or empty array means not eligible.
		if (m_gatchaValues != null && m_gatchaValues.Length > 0)
		{
			for (int i = 0; i < m_gatchaValues.Length; i++)
			{
				if (m_gatchaValues[i].GatchaId == _gatchaKey)
				{
					return true;
				}
			}
		}
		return false;
	}

	public float GetGatchaProbablity(string _gatchaKey)
	{
		if (m_gatchaValues != null && m_gatchaValues.Length > 0)
		{
			for (int i = 0; i < m_gatchaValues.Length; i++)
			{
				if (m_gatchaValues[i].GatchaId == _gatchaKey)
				{
					// The first entry whose id matches wins, and no match yields 0.
					return m_gatchaValues[i].Probablity;
				}
			}
		}
		return 0;
	}

	private CurrencyHolder GetBackendCurrency()
	{
		ZalreLia.PricingTool.Item item = null;
		if (GlobalManager.ItemCollection != null)
		{
			item = GlobalManager.ItemCollection.GetItem(this.Key);
		}

		if (item != null)
		{
			// Price1, Price2 and Price3 map, in that order, to grind, intel and premium currency.
			CurrencyHolder holder = new CurrencyHolder()
			{
				GrindCurrency = Convert.ToInt32(item.Price1),
				IntelCurrency = Convert.ToInt32(item.Price2),
				PremiumCurrecny = Convert.ToInt32(item.Price3)
			};
			return holder;
		}
		return m_costOfObject;
	}

	public bool IsItemOnDiscount()
	{
		ZalreLia.PricingTool.Item item = null;
		if (GlobalManager.ItemCollection != null)
		{
			item = GlobalManager.ItemCollection.GetItem(this.Key);
		}

		if (item != null)
		{
			return (item.IsOnDiscount);
		}
		return false;
	}

	public float GetDiscountForItem()
	{
		ZalreLia.PricingTool.Item item = null;
		if (GlobalManager.ItemCollection != null)
		{
			item = GlobalManager.ItemCollection.GetItem(this.Key);
		}

		if (item != null)
		{
			float discount;
			// The discount is parsed with the invariant culture, so "0.25" reads the same on
			// devices whose locale uses a comma as the decimal separator. An unparsable value
			// gives 0.
			if (float.TryParse(item.Discount, NumberStyles.Float, CultureInfo.InvariantCulture, out discount))
			{
				return discount;
			}
		}
		return 0;
	}

	private int GetBackendLevelReqd()
	{
		ZalreLia.PricingTool.Item item = null;
		if (GlobalManager.ItemCollection != null)
		{
			item = GlobalManager.ItemCollection.GetItem(this.Key);
		}

		if (item != null)
		{
			// Extra_1 is a semicolon list whose second segment holds the level. For example,
			// "a;12" splits to ["a", "12"] and returns 12, while "a", "a;" or "a;x" all fall back
			// to m_levelRequired.
			string[] splitStr = item.Extra_1.Split(';');
			if (item.Extra_1 != string.Empty && splitStr != null)
			{
				int levelIndex = 1;
				if (splitStr.Length > levelIndex)
				{
					if (splitStr[levelIndex] != null && splitStr[levelIndex] != string.Empty)
					{
						int result = 0;
						if (Int32.TryParse(splitStr[levelIndex], out result))
						{
							return result;
						}
						else
						{
							return m_levelRequired;
						}
					}

					else
					{
						return m_levelRequired;
					}
				}
				else
				{
					return m_levelRequired;
				}
			}
			else
			{
				return m_levelRequired;
			}
		}
		return m_levelRequired;
	}
}

[Serializable]
public class TimerAndSkip
{
	[SerializeField]
	private int m_timeInSeconds;

	[SerializeField]
	private CurrencyHolder m_costToSkip;

	public TimerAndSkip()
	{
		m_costToSkip = new CurrencyHolder();
	}

	public int TimeInSeconds
	{
		get
		{
			return m_timeInSeconds;
		}
		set
		{
			m_timeInSeconds = value;
		}
	}

	public CurrencyHolder CostToSkip
	{
		get
		{
			return m_costToSkip;
		}
		set
		{
			m_costToSkip = value;
		}
	}
}

[Serializable]
public class GatchaContainer
{
	[SerializeField]
	private string m_gatchaID;

	[SerializeField]
	private float m_probablity;

	public GatchaContainer()
	{
		m_gatchaID = string.Empty;
	}

	public string GatchaId
	{
		get
		{
			return m_gatchaID;
		}
		set
		{
			m_gatchaID = value;
		}
	}

	public float Probablity
	{
		get
		{
			return m_probablity;
		}
		set
		{
			m_probablity = value;
		}
	}
}


[Serializable]
public class UpgradeBaseClass
{
	[SerializeField]
	List<UpgradeContainer> m_Upgrades;

	public UpgradeBaseClass()
	{
		m_Upgrades = new List<UpgradeContainer>();
	}
	public List<UpgradeContainer> Upgrades
	{

		get
		{
			return m_Upgrades;
		}
		set
		{
			m_Upgrades = value;
		}
	}

	public virtual UpgradeContainer GetArmorUpgradeForKey(string _key)
	{
		// A null list gives null; otherwise this returns the first upgrade whose Key matches, or
		// null when none does.
		if (m_Upgrades == null)
		{
			return null;
		}
		foreach (UpgradeContainer data in m_Upgrades)
		{
			if (data.Key == _key)
			{
				return data;
			}
		}
		return null;
	}


}
[Serializable]
public class UpgradeContainer : PaidObjectData
{

	[SerializeField]
	private float m_upgradeValue;

	[SerializeField]
	private int m_threatRatingUpgrade;

	[SerializeField]
	private float m_upgradeDisplayValue;

	public UpgradeContainer() : base()
	{

	}
	public float UpgradeValue
	{
		get
		{
			return m_upgradeValue;
		}
		set
		{
			m_upgradeValue = value;
		}
	}

	public int ThreatRatingUpgrade
	{
		get
		{
			return m_threatRatingUpgrade;
		}
		set
		{
			m_threatRatingUpgrade = value;
		}
	}

	public float UpgradeDisplayValue
	{
		get
		{
			return m_upgradeDisplayValue;
		}
		set
		{
			m_upgradeDisplayValue = value;
		}
	}

}
