/*
 * Keeps a carrier bridge invulnerable until the first vehicle-change message arrives. It adds one
 * to the PVP unit count in Start and subtracts one on death. When it dies it also switches to its
 * lowest level of detail and turns off its building reticle.
 */
using UnityEngine;
public class CarrierShipBridge : MonoBehaviour {

  HealthScript m_Health;
  void Awake() {
    MessageManagerScript.MissionEndEventList += OnMissionEnd;
    m_Health = GetComponent<HealthScript>();
    if (m_Health) {
      m_Health.DamageCausedByEventList += OnDamageCausedBy;
      m_Health.DiedEventList += OnDied;
      m_Health.m_GodMode = true;
    }
    MessageManagerScript.PVPVehicleAlterdEventList += OnVehicleSwitched;
  }
  public void OnVehicleSwitched(eVehicleType _vtype) {
    // Any vehicle type clears god mode. Nothing in this class turns it back on.
    m_Health.m_GodMode = false;
  }




  public void OnDamageCausedBy(GameObject damageCauser) {

  }

  void OnDied(GameObject killedBy, bool isSuicide) {
    LODGroup l_lod = GetComponentInChildren<LODGroup>();
    if (l_lod) {
      if (l_lod.lodCount > 1) {
        l_lod.ForceLOD(l_lod.lodCount - 1);
      } else {
        l_lod.enabled = false;
      }
    }

    if (GetComponent<UIUnitScript>()) {
      GetComponent<UIUnitScript>().DisableBuildingReticle();
    }
    // This balances the +1 sent in Start, so the bridge's net contribution to the unit count ends
    // at zero once it has died.
    MessageManagerScript.PVPUnitAdded(-1);
  }


  // Use this for initialization
  void Start() {
    MessageManagerScript.PVPUnitAdded(1);
  }



  void OnMissionEnd(MissionManagerScript.MissionState endState) {

  }

  void OnDestroy() {
    CancelInvoke("UpdateTargeting");
    MessageManagerScript.MissionEndEventList -= OnMissionEnd;
    if (m_Health) {
      m_Health.DamageCausedByEventList -= OnDamageCausedBy;
      m_Health.DiedEventList -= OnDied;
    }
  }
}
