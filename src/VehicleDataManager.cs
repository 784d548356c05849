using System.Collections.Generic;
using UnityEngine;

// The drones of the catalogue.
[System.Serializable]
public class VehicleDataManager : BaseDataManager
{
	[SerializeField]
	private List<VehicleData> m_allVehicles;

	public VehicleDataManager()
	{
		m_allVehicles = new List<VehicleData>();
	}

	public List<VehicleData> AllVehicleData
	{
		get
		{
			return m_allVehicles;
		}
	}

	public VehicleData GetVehicleForKey(string _key)
	{
		foreach (VehicleData vehicle in m_allVehicles)
		{
			if (vehicle.Key == _key)
			{
				return vehicle;
			}
		}
		return null;
	}

	public List<VehicleData> GetAllVehiclesOfClassByType(eVehicleType _type)
	{
		return m_allVehicles.FindAll(vehicle => vehicle.MyType == _type);
	}

	public List<VehicleData> GetAllVehiclesEligibleForGatcha(string _gatchaKey)
	{
		return m_allVehicles.FindAll(vehicle => vehicle.IsEligibleForGatcha(_gatchaKey));
	}

	// A copy of the vehicle with its armour upgrade applied; the catalogue's own entry stays as it is.
	public VehicleData GetVehicleWithUpgrade(string _vehicleKey, string _upgradeKey)
	{
		VehicleData vehicle = ObjectCopier.Clone<VehicleData>(GetVehicleForKey(_vehicleKey));
		if (vehicle != null && !string.IsNullOrEmpty(_upgradeKey))
		{
			vehicle.ApplyUpgrade(_upgradeKey);
		}
		return vehicle;
	}

	public IEnumerable<PaidObjectData> Typecast<T>(List<T> _items) where T : PaidObjectData
	{
		foreach (T item in _items)
		{
			yield return item;
		}
	}
}
