using UnityEngine;

// The three currencies held together: a wallet, a price or a reward. An amount never goes below zero: a change that
// would take it there is refused and the amount stays as it was.
[System.Serializable]
public class CurrencyHolder
{
	private const string GrindKey = "GrindCurrency";
	private const string IntelKey = "IntelCurrency";
	private const string PremiumKey = "PremiumCurrency";

	[SerializeField]
	private int m_grindCurrency;

	[SerializeField]
	private int m_premiumCurrency;

	[SerializeField]
	private int m_intelCurrency;

	public CurrencyHolder()
	{
	}

	public int GrindCurrency
	{
		get
		{
			return m_grindCurrency;
		}
		set
		{
			if (value >= 0)
			{
				m_grindCurrency = value;
			}
		}
	}

	public int PremiumCurrecny
	{
		get
		{
			return m_premiumCurrency;
		}
		set
		{
			if (value >= 0)
			{
				m_premiumCurrency = value;
			}
		}
	}

	public int IntelCurrency
	{
		get
		{
			return m_intelCurrency;
		}
		set
		{
			if (value >= 0)
			{
				m_intelCurrency = value;
			}
		}
	}

	public void AddCurrency(CurrencyHolder _currency)
	{
		GrindCurrency += _currency.GrindCurrency;
		PremiumCurrecny += _currency.PremiumCurrecny;
		IntelCurrency += _currency.IntelCurrency;
	}

	// The first currency with an amount, grind before intel before premium; grind 0 when all are zero.
	public CurrencyItem GetNonZeroCurrency()
	{
		if (m_grindCurrency > 0)
		{
			return new CurrencyItem(eCurrencyType.GRIND, m_grindCurrency);
		}
		if (m_intelCurrency > 0)
		{
			return new CurrencyItem(eCurrencyType.INTEL, m_intelCurrency);
		}
		if (m_premiumCurrency > 0)
		{
			return new CurrencyItem(eCurrencyType.PREMIUM, m_premiumCurrency);
		}
		return new CurrencyItem(eCurrencyType.GRIND, 0);
	}

	public void SaveCurrency(string _key)
	{
		DataSaveUtility.Instance.SetInt(_key + GrindKey, m_grindCurrency);
		DataSaveUtility.Instance.SetInt(_key + IntelKey, m_intelCurrency);
		DataSaveUtility.Instance.SetInt(_key + PremiumKey, m_premiumCurrency);
	}

	public void LoadCurrency(string _key)
	{
		m_grindCurrency = DataSaveUtility.Instance.GetInt(_key + GrindKey, 0);
		m_intelCurrency = DataSaveUtility.Instance.GetInt(_key + IntelKey, 0);
		m_premiumCurrency = DataSaveUtility.Instance.GetInt(_key + PremiumKey, 0);
	}
}
