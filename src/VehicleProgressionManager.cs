using System.Collections.Generic;
using UnityEngine;

// The drones' xp tables.
[System.Serializable]
public class VehicleProgressionManager
{
	[SerializeField]
	private List<VehicleProgressionData> m_allProgressionData;

	public VehicleProgressionManager()
	{
		m_allProgressionData = new List<VehicleProgressionData>();
	}

	public VehicleProgressionData GetVehicleProgressionDataForKey(string _key)
	{
		return m_allProgressionData.Find(data => data.Key == _key);
	}
}
