/*
 * Makes a deck vehicle invulnerable until the first vehicle-change message arrives. Start adds it
 * to the PVP unit count, and its death subtracts it again.
 */
using UnityEngine;

public class DeckPlayerVehicles : MonoBehaviour {
  HealthScript m_Health;
  void Awake() {
    m_Health = GetComponent<HealthScript>();
    if (m_Health) {
      m_Health.DiedEventList += OnDied;
      m_Health.m_GodMode = true;
    }
    MessageManagerScript.PVPVehicleAlterdEventList += OnVehicleSwitched;
  }
  public void OnVehicleSwitched(eVehicleType _vtype) {
    m_Health.m_GodMode = false;
  }

  void Start() {
    MessageManagerScript.PVPUnitAdded(1);
  }

  void OnDied(GameObject killedBy, bool isSuicide) {
    MessageManagerScript.PVPUnitAdded(-1);
  }

  void OnDestroy() {
    if (m_Health) {
      m_Health.DiedEventList -= OnDied;
    }
  }
}
