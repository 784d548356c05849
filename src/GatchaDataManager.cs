/*
 * Keeps the serialized list of gatcha packs and answers lookups by key or by unlock tier.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GatchaDataManager : BaseDataManager
{
	[SerializeField]
	private List<GatchaDataPack> m_allGatchaPacks;

	public GatchaDataManager()
	{
		m_allGatchaPacks = new List<GatchaDataPack>();
	}

	public List<GatchaDataPack> AllGatchaPacks
	{
		get
		{
			return m_allGatchaPacks;
		}
		set
		{
			m_allGatchaPacks = value;
		}
	}

	public GatchaDataPack GetGatchaForKey(string _key)
	{
		// Returns the first pack with the key, or null.
		for (int i = 0; i < m_allGatchaPacks.Count; i++)
		{
			if (_key == m_allGatchaPacks[i].Key)
			{
				return m_allGatchaPacks[i];
			}
		}
		return null;
	}

	public List<GatchaDataPack> GetGatchaPacksForTier(int _tierIndex)
	{
		List<GatchaDataPack> packsForTier = new List<GatchaDataPack>();

		for (int i = 0; i < m_allGatchaPacks.Count; i++)
		{
			// Tiers are cumulative: for tier 2, a pack unlocking at 0, 1 or 2 is included, and one
			// unlocking at 3 is not.
			if (m_allGatchaPacks[i].UnlockAtTier <= _tierIndex)
			{
				packsForTier.Add(m_allGatchaPacks[i]);
			}
		}

		return packsForTier;
	}

	public List<string> GetGatchaPackKeysForTier(int _tierIndex)
	{
		List<string> packsForTier = new List<string>();

		for (int i = 0; i < m_allGatchaPacks.Count; i++)
		{
			if (m_allGatchaPacks[i].UnlockAtTier <= _tierIndex)
			{
				packsForTier.Add(m_allGatchaPacks[i].Key);
			}
		}

		return packsForTier;
	}

	/// <summary>
	/// Searches whatever list the caller supplies, such as one returned by GetGatchaPacksForTier,
	/// not the manager's own list.
	/// </summary>
	public bool IsPackExist(List<GatchaDataPack> _packs, string _key)
	{
		for (int i = 0; i < _packs.Count; i++)
		{
			if (_packs[i].Key == _key)
			{
				return true;
			}
		}

		return false;
	}
}
