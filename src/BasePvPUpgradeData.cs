using System.Collections.Generic;
using UnityEngine;

// One level of a PVP base upgrade line: its price and build time (from PaidObjectData), level, threat rating and the
// units the base shows at that level.
[System.Serializable]
public class BasePvPUpgradeData : PaidObjectData
{
	[SerializeField]
	private int m_upgradeLevel;

	[SerializeField]
	private int m_threatRating;

	[SerializeField]
	public List<BasePvPShipUpgradeData> m_BaseUIunitSpawnData;

	public BasePvPUpgradeData() : base()
	{
		m_BaseUIunitSpawnData = new List<BasePvPShipUpgradeData>();
	}

	public int UpgradeLevel
	{
		get
		{
			return m_upgradeLevel;
		}
	}

	public int ThreatRating
	{
		get
		{
			return m_threatRating;
		}
	}
}
