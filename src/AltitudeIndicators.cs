using UnityEngine;

// Marks a vehicle as flying high or low.
public class AltitudeIndicators : MonoBehaviour
{
	public GameObject m_highAltitude;
	public GameObject m_lowAltitude;

	public void Show(eVehicleType _vehicleType)
	{
		m_highAltitude.SetActive(_vehicleType == eVehicleType.HIGHALTITUDE);
		m_lowAltitude.SetActive(_vehicleType == eVehicleType.LOWALITITUDE);
	}
}
