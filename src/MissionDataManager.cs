using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stores missions grouped by tier. Every lookup scans linearly and matches TierIndex, not the
/// position in the list.
/// </summary>
[System.Serializable]
public class MissionDataManager : BaseDataManager {

	[SerializeField]
	private List<TierbaseMissions> m_tierMissions;

	public MissionDataManager ()
	{
		m_tierMissions = new List<TierbaseMissions> ();
	}


	#region All Data .

	public List<TierbaseMissions> TierMissions
	{
		get{ return m_tierMissions; }
		set{ m_tierMissions = value; }
	}
	/// <summary>
	/// returns all missions
	/// </summary>
	/// <returns>The all missions.</returns>
	public List<MissionData> GetAllMissions()
	{
		// A new list flattened in tier order, then mission order. The MissionData entries are the
		// stored objects, not copies.
		List<MissionData> _missions = new List<MissionData>();
		for(int j = 0; j< m_tierMissions.Count; j++)
		{
			for(int i =0; i < m_tierMissions[j].TierMissions.Count; i++)
			{	
				_missions.Add(m_tierMissions[j].TierMissions[i]);
			}
		}
		return _missions;
	}

	/// <summary>
	/// Determines whether a tier exists or not
	/// </summary>
	/// <returns><c>true</c> if a tier with the specified _tierIndex exists; otherwise, <c>false</c>.</returns>
	/// <param name="_tierIndex">Tier index.</param>
	public bool DoesTierExist(int _tierIndex)
	{
		for(int i = 0; i < m_tierMissions.Count; i++)
		{
			// Compares TierIndex values. Gaps or any order in the list are fine.
			if(m_tierMissions[i].TierIndex == _tierIndex)
				return true;
		}
		return false;
	}

	#endregion

	#region Methods.
	/// <summary>
	/// Gets the tier based on index
	/// </summary>
	/// <returns>The tier for index.</returns>
	/// <param name="_tierIndex">Tier index.</param>
	public TierbaseMissions GetTierForIndex(int _tierIndex)
	{
		// The first tier with a matching index wins, so a duplicate index hides the later tier.
		// Logs and returns null when no tier matches.
		for(int i =0; i < TierMissions.Count; i++)
		{
			if(TierMissions[i].TierIndex == _tierIndex)
				return TierMissions[i];
		}
		Debug.Log("Tier not found : "+_tierIndex);
		return null;
	}

	/// <summary>
	/// Gets the mission for key. Searches all tiers
	/// </summary>
	/// <returns>The mission for key.</returns>
	/// <param name="_key">_key.</param>
	public MissionData GetMissionForKey(string _key)
	{
		// Searches every tier. The first mission with an equal key wins.
		for(int j = 0; j<m_tierMissions.Count; j++)
		{
			for(int i = 0; i < m_tierMissions[j].TierMissions.Count; i++)
			{
				if(m_tierMissions[j].TierMissions[i].Key == _key)
					return m_tierMissions[j].TierMissions[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Gets the index of the tier for mission.
	/// </summary>
	/// <returns>The tier index for mission.</returns>
	/// <param name="_missionKey">Mission key.</param>
	public int GetTierIndexForMission(string _missionKey)
	{
		for(int j =0; j < m_tierMissions.Count; j++)
		{
			for(int i = 0 ; i < m_tierMissions[j].TierMissions.Count;i++)
			{
				if(m_tierMissions[j].TierMissions[i].Key == _missionKey)
				{
					return m_tierMissions[j].TierIndex;
				}
			}
		}
		// -1 means no tier holds the key.
		return -1;
	}

	/// <summary>
	/// Gets the missions defined for the tier.
	/// </summary>
	/// <returns>The missions for tier.</returns>
	/// <param name="_index">Index.</param>
	public List<MissionData> GetMissionsForTier(int _index)
	{
		for(int i = 0; i < m_tierMissions.Count; i++)
		{
			if(m_tierMissions[i].TierIndex == _index)
			{
				// Returns the tier's own list, so changes to it alter the stored data. Logs an
				// error and returns null for an unknown tier.
				return m_tierMissions[i].TierMissions;
			}
		}
		Debug.LogError("Tier not defined : "+_index);
		return null;
	}

	/// <summary>
	/// Gets the grind missions till the required cluster
	/// </summary>
	/// <returns>The grind missions till cluster.</returns>
	/// <param name="_tierIndex">Tier index.</param>
	/// <param name="_clusterIndex">Cluster index.</param>
	public List<MissionData> GetGrindMissionsTillCluster(int _tierIndex,int _clusterIndex)
	{
		TierbaseMissions _tierMissions = GetTierForIndex(_tierIndex);
		List<MissionData> _missions = new List<MissionData>();
		// An unknown tier yields an empty list, not null.
		if(_tierMissions != null)
		{
			// Clusters are walked as 1-based and cumulatively. For example, _clusterIndex 3
			// gathers Grind missions from clusters 1, 2 and 3; zero or less gathers nothing.
			for(int index = 1;index <= _clusterIndex;index++)
			{
				List<MissionData> _clusterMissions = GetMissionsForCluster(_tierMissions.TierIndex, index);
				for(int indexPos = 0; indexPos < _clusterMissions.Count;indexPos++)
				{
					if(_clusterMissions[indexPos].MissionCategory == eMissionCategory.Grind)
					{
						_missions.Add(_clusterMissions[indexPos]);
					}
				}
			}
		}
		return _missions;
	}

	/// <summary>
	/// Gets the missions for specified category ,tier and the cluster Index.
	/// </summary>
	/// <returns>The missions for category.</returns>
	/// <param name="_category">Category.</param>
	/// <param name="_tierIndex">Tier index.</param>
	/// <param name="_clusterIndex">Cluster index.</param>
	public List<MissionData> GetMissionsForCategory(eMissionCategory _category,int _tierIndex, int _clusterIndex = 0)
	{
		List<MissionData> _allMissions = new List<MissionData>();
		// Cluster 0 means the whole tier. With a cluster given, Grind is cumulative up to that
		// cluster, while other categories use that cluster alone.
		if(_clusterIndex == 0)
		{
			// The tier must exist, because GetMissionsForTier returns null for an unknown index.
			List<MissionData> _missions= GetMissionsForTier(_tierIndex);
			foreach(MissionData _data in _missions)
			{
				if(_data.MissionCategory == _category)
				{
					_allMissions.Add(_data);
				}
			}
		}
		else
		{
			if(_category == eMissionCategory.Grind)
				return GetGrindMissionsTillCluster(_tierIndex,_clusterIndex);
			else
			{
				List<MissionData> _missions = GetMissionsForCluster(_tierIndex, _clusterIndex);
				foreach(MissionData _data in _missions)
				{
					if(_data.MissionCategory == _category)
					{
						_allMissions.Add(_data);
					}
				}
			}
		}
		return _allMissions;
	}

	/// <summary>
	/// Gets the missions for type in the specified tier.
	/// </summary>
	/// <returns>The missions for type.</returns>
	/// <param name="_missionType">Mission type.</param>
	/// <param name="_tierIndex">Tier index.</param>
	public List<MissionData> GetMissionsForType(eMissionType _missionType,int _tierIndex)
	{
		List<MissionData> _allMissions = new List<MissionData>();
		// The tier must exist, because GetMissionsForTier returns null for an unknown index.
		List<MissionData> _missions= GetMissionsForTier(_tierIndex);
		foreach(MissionData _data in _missions)
		{
			if(_data.MissionType == _missionType)
			{
				_allMissions.Add(_data);
			}
		}
		return _allMissions;
	}

	/// <summary>
	/// Gets the mission for key.
	/// </summary>
	/// <returns>The mission for key.</returns>
	/// <param name="_key">Key.</param>
	/// <param name="_tierIndex">Tier index.</param>
	public MissionData GetMissionForKey(string _key , int _tierIndex)
	{
		// Only this tier is searched. The tier must exist.
		List<MissionData> _missions = GetMissionsForTier(_tierIndex);
		foreach(MissionData _data in _missions)
		{
			if(_data.Key == _key)
			{
				return _data;
			}
		}
		return null;
	}

	/// <summary>
	/// Get the missions for cluster in specified Tier
	/// </summary>
	/// <returns>The missions for cluster.</returns>
	/// <param name="_tierIndex">Tier index.</param>
	/// <param name="_clusterIndex">Cluster index.</param>
	public List<MissionData> GetMissionsForCluster(int _tierIndex ,int _clusterIndex)
	{
		List<MissionData> _allMissions = new List<MissionData>();
		// The tier must exist. Cluster values are compared as stored, with no range check.
		List<MissionData> _missions= GetMissionsForTier(_tierIndex);
		foreach(MissionData _data in _missions)
		{
			if(_data.ClusterIndex == _clusterIndex)
			{
				_allMissions.Add(_data);
			}
		}
		return _allMissions;
	}

	/// <summary>
	/// Gets the first Or Next Mini Boss defined in the mission.
	/// </summary>
	/// <returns>The first O rN ext Mini Boss mission.</returns>
	public MissionData GetFirstORNextMiniBossMission(int _tierIndex, string _missionLink = "")
	{
		// Missions form chains via LinkedMission. With no link, this returns the first mission
		// linking to nothing; with a link, it returns the first mission whose LinkedMission equals
		// it. Returns null when none matches.
		List<MissionData> _missions = GetMissionsForTier(_tierIndex);
		for(int index = 0; index < _missions.Count; index++ )
		{
			if(_missionLink == string.Empty || _missionLink == null)
			{
				if(_missions[index].LinkedMission == string.Empty || _missions[index].LinkedMission == null)
				{
					return _missions[index];
				}
			}
			else
			{
				if(_missions[index].LinkedMission == _missionLink)
				{
					return _missions[index];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Determines if the tier is complete.
	/// </summary>
	/// <returns><c>true</c> if this instance is tier complete the specified _completedMissions _tierIndex; otherwise, <c>false</c>.</returns>
	/// <param name="_completedMissions">Completed mission keys.</param>
	/// <param name="_tierIndex">Tier index.</param>
	public bool IsTierComplete(List<string> _completedMissions,int _tierIndex)
	{
		List<MissionData> _allMissions = GetMissionsForTier(_tierIndex);
		foreach(var value in _allMissions)
		{
			// Only missions in the default category are required. All others are skipped, and a
			// tier with none counts as complete.
			if(value.MissionCategory != default(eMissionCategory))
				continue;
			if(_completedMissions.Contains(value.Key)==false)
			{
				return false;
			}
		}
		return true;
	}

	#endregion
}
/// <summary>
/// Serialized settings and missions of one tier. The grind timers are stored in seconds.
/// </summary>
[System.Serializable]
public class TierbaseMissions
{
	[SerializeField]
	private int m_tierIndex = 0;

	[SerializeField]
	private int m_laTimerInSeconds = 0;
	
	[SerializeField]
	private int m_haTimerInSeconds = 0;
	
	[SerializeField]
	private int m_loopCountHA = 0;
	
	[SerializeField]
	private int m_loopCountLA = 0;

	[SerializeField]
	private int m_clusterCount = 0;

	[SerializeField]
	private List<MissionData> m_tierMissions;

	[SerializeField]
	private string m_tierName;

	public TierbaseMissions ()
	{
		m_tierMissions = new List<MissionData> ();
	}

	public int TierIndex
	{
		get{ return m_tierIndex; }
		set{ m_tierIndex = value; }
	}

	public int GrindTimerLA
	{
		get{ return m_laTimerInSeconds; }
		set{ m_laTimerInSeconds = value; }
	}

	public int GrindTimerHA
	{
		get{ return m_haTimerInSeconds; }
		set{ m_haTimerInSeconds = value; }
	}

	public int LoopCountLA
	{
		get{ return m_loopCountLA; }
		set{ m_loopCountLA = value; }
	}

	public int LoopCountHA
	{
		get{ return m_loopCountHA; }
		set{ m_loopCountHA = value; }
	}


	public int ClusterCount
	{
		get{ return m_clusterCount; }
		set{ m_clusterCount = value;}
	}

	public List<MissionData> TierMissions
	{
		get{ return m_tierMissions; }
		set{ m_tierMissions = value; }
	}
	public string TierName
	{
		get{ return m_tierName; }
		set{ m_tierName = value; }
	}
	/// <summary>
	/// Gets the mission for key.
	/// </summary>
	/// <returns>The mission for key.</returns>
	/// <param name="_key">_key.</param>
	public MissionData GetMissionForKey(string _key)
	{
		// The first mission with an equal key wins; null when none has it.
		for(int i = 0; i < m_tierMissions.Count; i++)
		{
			if(m_tierMissions[i].Key == _key)
				return m_tierMissions[i];
		}
		return null;
	}
}
