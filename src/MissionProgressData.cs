using System.Collections.Generic;

// The player's progress in one tier: cluster reached, missions completed, grind missions left and last played.
[System.Serializable]
public class MissionProgressData
{
	private int m_tierIndex;
	private int m_clusterIndex;
	private int m_grindLoopHA;
	private int m_grindLoopLA;
	private string m_lastPlayedGrindHA;
	private string m_lastPlayedGrindLA;
	private bool m_isRewardClaimed;
	private List<string> m_completedMissions;

	public MissionProgressData()
	{
		m_completedMissions = new List<string>();
	}

	public int TierIndex
	{
		get
		{
			return m_tierIndex;
		}
		set
		{
			m_tierIndex = value;
		}
	}

	public int ClusterIndex
	{
		get
		{
			return m_clusterIndex;
		}
		set
		{
			m_clusterIndex = value;
		}
	}

	public int GrindLoopHA
	{
		get
		{
			return m_grindLoopHA;
		}
		set
		{
			m_grindLoopHA = value;
		}
	}

	public int GrindLoopLA
	{
		get
		{
			return m_grindLoopLA;
		}
		set
		{
			m_grindLoopLA = value;
		}
	}

	public string LastPlayedGrindHA
	{
		get
		{
			return m_lastPlayedGrindHA;
		}
		set
		{
			m_lastPlayedGrindHA = value;
		}
	}

	public string LastPlayedGrindLA
	{
		get
		{
			return m_lastPlayedGrindLA;
		}
		set
		{
			m_lastPlayedGrindLA = value;
		}
	}

	public List<string> CompletedMissions
	{
		get
		{
			return m_completedMissions;
		}
	}

	public bool IsRewardClaimed
	{
		get
		{
			return m_isRewardClaimed;
		}
		set
		{
			m_isRewardClaimed = value;
		}
	}

	public void SaveData(string _key)
	{
		DataSaveUtility.Instance.SetInt(_key + PlayerProfile.TierIndex, m_tierIndex);
		DataSaveUtility.Instance.SetInt(_key + PlayerProfile.ClusterIndex, m_clusterIndex);
		DataSaveUtility.Instance.SetInt(_key + PlayerProfile.HAGrindTimer, m_grindLoopHA);
		DataSaveUtility.Instance.SetInt(_key + PlayerProfile.LAGrindTimer, m_grindLoopLA);
		DataSaveUtility.Instance.SetString(_key + PlayerProfile.HAGrindTimer + PlayerProfile.MissionKey, m_lastPlayedGrindHA);
		DataSaveUtility.Instance.SetString(_key + PlayerProfile.LAGrindTimer + PlayerProfile.MissionKey, m_lastPlayedGrindLA);
		DataSaveUtility.Instance.SetBool(_key + "RewardClaimed", m_isRewardClaimed);
		DataSaveUtility.Instance.SetInt(_key + PlayerProfile.CompletedMissionsCount, m_completedMissions.Count);
		for (int i = 0; i < m_completedMissions.Count; i++)
		{
			DataSaveUtility.Instance.SetString(_key + PlayerProfile.MissionKey + i, m_completedMissions[i]);
		}
	}

	public void LoadData(string _key)
	{
		m_tierIndex = DataSaveUtility.Instance.GetInt(_key + PlayerProfile.TierIndex, 0);
		m_clusterIndex = DataSaveUtility.Instance.GetInt(_key + PlayerProfile.ClusterIndex, 0);
		m_grindLoopHA = DataSaveUtility.Instance.GetInt(_key + PlayerProfile.HAGrindTimer, 0);
		m_grindLoopLA = DataSaveUtility.Instance.GetInt(_key + PlayerProfile.LAGrindTimer, 0);
		m_lastPlayedGrindHA = DataSaveUtility.Instance.GetString(_key + PlayerProfile.HAGrindTimer + PlayerProfile.MissionKey, null);
		m_lastPlayedGrindLA = DataSaveUtility.Instance.GetString(_key + PlayerProfile.LAGrindTimer + PlayerProfile.MissionKey, null);
		m_isRewardClaimed = DataSaveUtility.Instance.GetBool(_key + "RewardClaimed", false);
		m_completedMissions = new List<string>();
		int count = DataSaveUtility.Instance.GetInt(_key + PlayerProfile.CompletedMissionsCount, 0);
		for (int i = 0; i < count; i++)
		{
			m_completedMissions.Add(DataSaveUtility.Instance.GetString(_key + PlayerProfile.MissionKey + i, null));
		}
	}
}
