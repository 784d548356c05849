using System.Collections.Generic;
using UnityEngine;

// An xp table of the drones: the xp each level starts at, level 1 first.
[System.Serializable]
public class VehicleProgressionData
{
	[SerializeField]
	private string m_key;

	[SerializeField]
	private List<int> m_levelXp;

	public VehicleProgressionData()
	{
		m_levelXp = new List<int>();
	}

	public string Key
	{
		get
		{
			return m_key;
		}
	}

	public int GetLevel(int _xp)
	{
		int level = 0;
		while (level < m_levelXp.Count && _xp >= m_levelXp[level])
		{
			level++;
		}
		return level;
	}
}
