using UnityEngine;

// A unit's marker in the mission HUD; a building's target reticle goes off once the building is destroyed.
public class UIUnitScript : MonoBehaviour
{
	public GameObject m_buildingReticle;

	public void DisableBuildingReticle()
	{
		m_buildingReticle.SetActive(false);
	}
}
