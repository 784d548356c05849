/*
 * Handles a destroyer's death. It broadcasts OnSuicide through its parent, adds a Rigidbody to the
 * parent, turns off its building reticle and plays a voice event. After that, Update slowly
 * rotates this object about a randomly chosen axis.
 */
using UnityEngine;

public class DestroyerShip : MonoBehaviour {

  HealthScript m_Health;

  float m_ShipSpeed = 10.0f;
  public float m_shipSinkSpeed = 2;
  public float m_ShipMaxSpeed = 35, m_ShipMinSpeed = 10, m_Deceleration = 0.03f;
  Vector3 m_SinkDirection;

  void Awake() {
    m_ShipSpeed = m_ShipMaxSpeed;
    m_SinkDirection = UnityEngine.Random.Range(0, 2) == 1 ? Vector3.forward : Vector3.back;
    MessageManagerScript.MissionEndEventList += OnMissionEnd;

    m_Health = GetComponent<HealthScript>();
    if (m_Health) {
      m_Health.DamageCausedByEventList += OnDamageCausedBy;
      m_Health.DiedEventList += OnDied;
    }

    // This replaces the max speed set above. Update only checks whether the speed is zero or less,
    // which first happens in OnDied.
    m_ShipSpeed = 2;
  }

  public void OnDamageCausedBy(GameObject damageCauser) {
  }

  void OnDied(GameObject killedBy, bool isSuicide) {
    transform.parent.BroadcastMessage("OnSuicide", SendMessageOptions.DontRequireReceiver);
    m_ShipSpeed = 0;
    // A new Rigidbody uses gravity by default, so physics takes over the parent's movement from
    // this point.
    transform.parent.gameObject.AddComponent<Rigidbody>();

    if (GetComponent<UIUnitScript>()) {
      GetComponent<UIUnitScript>().DisableBuildingReticle();
    }

    StartCoroutine(AudioController.Instance.NotifyVOEventCoroutine(MissionVOManager.VOEvent.Destroyership_destroyed));
  }

  void OnMissionEnd(MissionManagerScript.MissionState endState) {

  }

  void OnOutOfBounds() {
    gameObject.SetActive(false);
  }

  void OnDestroy() {
    MessageManagerScript.MissionEndEventList -= OnMissionEnd;
    if (m_Health) {
      m_Health.DamageCausedByEventList -= OnDamageCausedBy;
      m_Health.DiedEventList -= OnDied;
    }
  }
  // Update is called once per frame
  void Update() {
    if (!gameObject.activeSelf) {
      return;
    }
    // Rotates about the forward or back axis at 2 degrees per second by default, from the moment
    // OnDied sets the speed to 0.
    if (m_ShipSpeed <= 0) {
      transform.Rotate(m_SinkDirection * Time.deltaTime * m_shipSinkSpeed);
    }
  }
}
