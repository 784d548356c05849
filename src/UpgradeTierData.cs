using System.Collections.Generic;
using UnityEngine;

// One tier of the player's PVP base: the levels of its four upgrade lines, and the price and build time of the tier.
[System.Serializable]
public class UpgradeTierData
{
	[SerializeField]
	private int m_tierIndex;

	[SerializeField]
	private CurrencyHolder m_cost;

	[SerializeField]
	private TimerAndSkip m_skipTimer;

	[SerializeField]
	private List<CarrierProgressionData> m_carrierUpgradeLevels;

	[SerializeField]
	private List<ShieldProgressionData> m_shieldUpgradeLevels;

	[SerializeField]
	private List<DestroyerProgressionData> m_destroyerUpgradeLevels;

	[SerializeField]
	private List<EconomyProgressionData> m_economyUpgradeLevels;

	public UpgradeTierData()
	{
		m_cost = new CurrencyHolder();
		m_skipTimer = new TimerAndSkip();
		m_carrierUpgradeLevels = new List<CarrierProgressionData>();
		m_shieldUpgradeLevels = new List<ShieldProgressionData>();
		m_destroyerUpgradeLevels = new List<DestroyerProgressionData>();
		m_economyUpgradeLevels = new List<EconomyProgressionData>();
	}

	public int TierIndex
	{
		get
		{
			return m_tierIndex;
		}
	}

	public CurrencyHolder Cost
	{
		get
		{
			return m_cost;
		}
	}

	public TimerAndSkip SkipTimer
	{
		get
		{
			return m_skipTimer;
		}
	}

	public List<CarrierProgressionData> CarrierUpgradeLevels
	{
		get
		{
			return m_carrierUpgradeLevels;
		}
	}

	public List<ShieldProgressionData> ShieldUpgradeLevels
	{
		get
		{
			return m_shieldUpgradeLevels;
		}
	}

	public List<DestroyerProgressionData> DestroyerUpgradeLevels
	{
		get
		{
			return m_destroyerUpgradeLevels;
		}
	}

	public List<EconomyProgressionData> EconomyUpgradeLevels
	{
		get
		{
			return m_economyUpgradeLevels;
		}
	}
}
