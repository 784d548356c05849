using UnityEngine;

// A level of the economy upgrade line of the player's PVP base: the intel it generates per hour, how much uncollected
// intel it holds, and the intel vault's capacity.
[System.Serializable]
public class EconomyProgressionData : BasePvPUpgradeData
{
	[SerializeField]
	private float m_roIntelGeneration;

	[SerializeField]
	private int m_intelLimit;

	[SerializeField]
	private int m_vaultCapacity;

	public EconomyProgressionData() : base()
	{
	}

	public float ROIntelGeneration
	{
		get
		{
			return m_roIntelGeneration;
		}
	}

	public int IntelLimit
	{
		get
		{
			return m_intelLimit;
		}
	}

	public int VaultCapacity
	{
		get
		{
			return m_vaultCapacity;
		}
	}
}
