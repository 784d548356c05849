/*
 * Holds the serialized in-app purchase entries and finds one by key, logging each lookup.
 */
using System.Collections.Generic;
using ZalreLia.Utilities;
using UnityEngine;
[System.Serializable]
public class IAPDataManager : BaseDataManager
{
	[SerializeField]
	private List<PaidObjectData> m_iapData;

	public IAPDataManager() : base()
	{
		m_iapData = new List<PaidObjectData>();
	}

	public List<PaidObjectData> IAPData
	{
		get
		{
			return m_iapData;
		}
		set
		{
			m_iapData = value;
		}
	}

	public PaidObjectData GetIAPDataForKey(string _key)
	{
		// This logging runs on every call, before the search starts.
		ZalreLiaLogs.Log("RGUNIBILL : GetIAPDataForKey");
		ZalreLiaLogs.Log("RGUNIBILL : m_iapData.Count " + m_iapData.Count);

		for (int i = 0; i < m_iapData.Count; i++)
		{
			if (_key == m_iapData[i].Key)
			{
				ZalreLiaLogs.Log("RGUNIBILL : m_iapData[i] " + m_iapData[i].ToString());

				return m_iapData[i];
			}
		}
		return null;
	}

	public float GetGoldCurrencyForKey(string _key)
	{
		for (int i = 0; i < m_iapData.Count; i++)
		{
			if (_key == m_iapData[i].Key)
			{
				// This reads through PaidObjectData.Cost, so the backend's third price is used
				// when available. A missing key returns 0, the same as a zero price.
				return m_iapData[i].Cost.PremiumCurrecny;
			}
		}
		return 0;
	}
}
