/*
 * Drives an enemy carrier that waits until every shield activation has been matched by a
 * deactivation, then moves its parent transform forward and fails the mission if it comes within
 * 50 units of the destination point. Awake subscribes to cinematic, shield, health, tutorial and
 * vehicle-change events, and OnDestroy removes the same handlers. Death reports the mission as
 * completed and sets a flag that Update uses to tilt and lower the parent. Tutorial states can
 * pause movement or switch the shield and foam effects on and off.
 */
using UnityEngine;
using System.Collections;
using System;



public class CarrierShip : MonoBehaviour {
  public Transform m_DestinationPoint;
  /// <summary>
  /// Once set, Update returns at its first check, so both movement and sinking stop and the failure
  /// event is sent only once.
  /// </summary>
  bool m_ReachedDestination;
  public GameObject m_ProfilePicture;
  /// <summary>
  /// Awake sets this to m_ShipMaxSpeed, and Update then subtracts m_Deceleration per frame rather
  /// than per second. With the defaults, going from 35 down to 10 at 0.03 takes about 834 frames.
  /// </summary>
  float m_ShipSpeed = 10.0f;
  public float m_ShipMaxSpeed = 35, m_ShipMinSpeed = 10, m_Deceleration = 0.03f, m_shipSinkSpeed = 2;
  /// <summary>
  /// Axis for the sinking roll, picked once in Awake.
  /// </summary>
  Vector3 m_SinkDirection;
  bool m_StartSinking;
  /// <summary>
  /// Set only when a shield deactivation brings m_ShieldShipCount back to zero, and Update does
  /// nothing until then.
  /// </summary>
  bool m_StartMoving;

  public GameObject m_foamSplash;
  public GameObject m_foamSplashInitial;
  public GameObject m_ShieldEffect;
  public GameObject m_ShieldEmittingPoint;
  public GameObject m_destructionFX;
  public CinematicController m_CinematicController;

  /// <summary>
  /// Activations minus deactivations received through ShieldFunction.
  /// </summary>
  int m_ShieldShipCount=0;
  HealthScript m_Health;
  /// <summary>
  /// Renderer.material gives this renderer its own material instance, so the _ClipRange animation
  /// changes only this shield.
  /// </summary>
  Material m_ShieldMat;
  void Awake() {
    if (m_CinematicController) {
      m_CinematicController.CinematicStartEventList += CinematicStart;
      m_CinematicController.CinematicEndEventList += CinematicEnded;
    }

    if (SingletonManager<GlobalManager>.Get.m_OpponentProfilePic) {
      // Changing sharedMaterial affects every renderer that shares that material, not only this
      // picture.
      m_ProfilePicture.GetComponent<Renderer>().sharedMaterial.mainTexture = SingletonManager<GlobalManager>.Get.m_OpponentProfilePic;
    }

    if (SingletonManager<TutorialManager>.Get != null) {
      // This depends on the order of the tutorial enum, and it hides the picture in every state
      // before PVP_BUILD_DESC_1.
      if (SingletonManager<TutorialManager>.Get.CurrentState() < TutorialManager.TutorialState.PVP_BUILD_DESC_1) {
        m_ProfilePicture.SetActive(false);
      }
    }

    m_ShieldMat = m_ShieldEffect.GetComponent<Renderer>().material;

    m_ReachedDestination = false;

    m_ShipSpeed = m_ShipMaxSpeed;
    // The integer Random.Range excludes its upper bound, so it returns 0 or 1 and each direction
    // has an even chance.
    m_SinkDirection = UnityEngine.Random.Range(0, 2) == 1 ? Vector3.forward : Vector3.back;
    MessageManagerScript.ShieldActivateEvent += ShieldFunction;

    m_Health = GetComponent<HealthScript>();
    if (m_Health) {
      m_Health.DamageCausedByEventList += OnDamageCausedBy;
      m_Health.DiedEventList += OnDied;
    }

    if (SingletonManager<TutorialManager>.Get != null) {
      MessageManagerScript.TutorialProgressionEventList += OnTutorialProgression;
    }

    MessageManagerScript.PVPVehicleAlterdEventList += EnableSplashVFX;
  }
  void CinematicEnded(CinematicController.CinematicConfiguration.ClipID id) {
    m_ProfilePicture.SetActive(true);
  }
  void CinematicStart(CinematicController.CinematicConfiguration.ClipID id) {
    m_ProfilePicture.SetActive(false);
  }
  /// <summary>
  /// Raises _ClipRange from 0 at 20 units per second until it reaches 6, which takes about 0.3 s.
  /// At 60 fps each step is about 0.33, so it takes about 18 frames. The last value set can
  /// overshoot 6 slightly.
  /// </summary>
  IEnumerator ShieldGenerateEffect() {
    float dt = 0;
    while (dt < 6) {
      yield return null;
      dt += 20.0f * Time.deltaTime;
      m_ShieldMat.SetFloat("_ClipRange", dt);
    }
  }

  /// <summary>
  /// Lowers _ClipRange from 6 at 4 units per second, which takes about 1.5 s, and then hides the
  /// shield object.
  /// </summary>
  IEnumerator ShieldDiminishEffect() {
    float dt = 6;
    while (dt > 0) {
      yield return null;
      dt -= 4.0f * Time.deltaTime;
      m_ShieldMat.SetFloat("_ClipRange", dt);
    }
    if (dt <= 0) {
      m_ShieldEffect.SetActive(false) ;
    }
  }
  void ShieldFunction(bool activate) {
    Debug.LogError("Carrier Ship Shield function called " + activate);
    if (activate) {
      m_ShieldShipCount++;
      m_ShieldEffect.SetActive(activate);
      StartCoroutine(ShieldGenerateEffect());
      Debug.LogError("Activated " + activate + " Shield ship " + m_ShieldShipCount);
    } else {
      m_ShieldShipCount--;
      // Only the deactivation that brings the count to exactly zero fades the shield, hides the
      // emitter, lowers vehicle altitude and lets Update start moving the ship.
      if (m_ShieldShipCount == 0) {
        StartCoroutine(ShieldDiminishEffect());
        m_ShieldEmittingPoint.SetActive(activate);
        MessageManagerScript.LowerVehicleAltitude();
        m_StartMoving = true;
      }
    }
  }

  public void OnDamageCausedBy(GameObject damageCauser) {
  }


  void OnTutorialProgression() {
    switch (SingletonManager<TutorialManager>.Get.CurrentState()) {
      case TutorialManager.TutorialState.SHIELD_DESTROYED:
      case TutorialManager.TutorialState.PVP_LEVEL_1:
        m_ShieldEffect.SetActive(false);
        m_ShieldEmittingPoint.SetActive(false);
        break;
      case TutorialManager.TutorialState.CINE_ENABLE_SHIELD:
        m_ShieldEffect.SetActive(true);
        break;
        
      case TutorialManager.TutorialState.CINE_COMMANDCENTER_DESC_1:
        // EnableSplashVFX ignores its argument, so the vehicle type passed here does not change
        // what it does.
        EnableSplashVFX(eVehicleType.LOWALITITUDE);
        break;
    }
  }
  /// <summary>
  /// Swaps the initial foam effect for the running one, whatever vehicle type the event reports.
  /// </summary>
  void EnableSplashVFX(eVehicleType _vtype) {
    Debug.LogWarning("foam on");
    m_foamSplash.SetActive(true);
    if(m_foamSplashInitial != null)
      m_foamSplashInitial.SetActive(false);
  }
  void OnDied(GameObject killedBy, bool isSuicide) {
    m_StartSinking = true;
    LODGroup l_lod = GetComponentInChildren<LODGroup>();
    if (l_lod) {
      // When there is more than one level, the last index is forced, which is the lowest-detail
      // level. With a single level the LODGroup is disabled instead.
      if (l_lod.lodCount > 1) {
        l_lod.ForceLOD(l_lod.lodCount - 1);
      } else {
        l_lod.enabled = false;
      }
    }

    StartCoroutine(AudioController.Instance.NotifyVOEventCoroutine(MissionVOManager.VOEvent.CarrierShip_destroyed));
    
    MessageManagerScript.MissionEndEvent(MissionManagerScript.MissionState.Completed);
    // Sends OnSuicide to this object and all its children. DontRequireReceiver means no error is
    // logged when none of them handles it.
    BroadcastMessage("OnSuicide", SendMessageOptions.DontRequireReceiver);
  }

  /// <summary>
  /// Starts the same sinking and LOD change as OnDied and adds the explosion effect, but sends no
  /// mission-end or voice event.
  /// </summary>
  public void SinkCarrierShip() {
    //Added Explosion effect to ship destruction
    if (null != m_destructionFX) {
      m_destructionFX.SetActive(true);
    }

    m_StartSinking = true;
    LODGroup l_lod = GetComponentInChildren<LODGroup>();
    if (l_lod) {
      if (l_lod.lodCount > 1) {
        l_lod.ForceLOD(l_lod.lodCount - 1);
      } else {
        l_lod.enabled = false;
      }
    }
  }
  void Update() {
    if (!gameObject.activeSelf || m_ReachedDestination) {
      return;
    }
    if (m_StartMoving == false) {
      return;
    }

    if (SingletonManager<TutorialManager>.Get != null) {
      TutorialManager.TutorialState currentState = SingletonManager<TutorialManager>.Get.CurrentState();
      // Movement is frozen in every tutorial state from PVP_BUILD_DESC_1 to PVP_LEVEL_1, counting
      // both ends.
      if (currentState >= TutorialManager.TutorialState.PVP_BUILD_DESC_1 &&
          currentState <= TutorialManager.TutorialState.PVP_LEVEL_1) {
        return;
      }
      if (currentState >= TutorialManager.TutorialState.PVP_DESTROY_HELO && currentState <= TutorialManager.TutorialState.PVP_GET_GOLD_1) {
        // In these states the ship stops at 300 units, so it cannot reach the 50-unit failure
        // distance.
        if (Vector3.Distance(m_DestinationPoint.position, transform.parent.position) < 300) {
          return;
        }
      }
    }

    // The ship still moves in the frame that sets the flag, and from the next frame on Update
    // returns early.
    if (Vector3.Distance(m_DestinationPoint.position, transform.parent.position) < 50) {
      m_ReachedDestination = true;
      MessageManagerScript.MissionEndEvent(MissionManagerScript.MissionState.Failed_EnemyAtPoint);
    }

    if (m_ShipSpeed > m_ShipMinSpeed) {
      m_ShipSpeed -= m_Deceleration;
    }

    if (m_ShipSpeed > 0) {
      // A dead ship loses an extra 0.02 per frame. Starting from 10, translation stops after 500
      // frames.
      if (m_Health != null && m_Health.m_Health <= 0) {
        m_ShipSpeed -= 0.02f;
      }
      // Moves along this object's forward axis in world space, but the parent transform is the one
      // that moves.
      transform.parent.Translate(transform.forward * Time.deltaTime * m_ShipSpeed, Space.World);
    }

    // Sinking only runs after the earlier checks pass, so a ship that dies before it starts moving
    // does not sink until movement begins.
    if (m_StartSinking) {
      // Rotate takes degrees, so the roll is 2 degrees per second by default. Translate without a
      // Space argument moves down in the parent's local space.
      transform.parent.Rotate(m_SinkDirection * Time.deltaTime * m_shipSinkSpeed);
      transform.parent.Translate(Vector3.down * Time.deltaTime * m_shipSinkSpeed);
    }
  }

  void OnDestroy() {
    if (m_CinematicController) {
      m_CinematicController.CinematicStartEventList -= CinematicStart;
      m_CinematicController.CinematicEndEventList -= CinematicEnded;
    }
    MessageManagerScript.ShieldActivateEvent -= ShieldFunction;
    if (m_Health != null) {
      m_Health.DamageCausedByEventList -= OnDamageCausedBy;
      m_Health.DiedEventList -= OnDied;
    }
    // The tutorial handler is removed only if a tutorial manager still exists when this object is
    // destroyed.
    if (SingletonManager<TutorialManager>.Get != null) {
      MessageManagerScript.TutorialProgressionEventList -= OnTutorialProgression;
    }

    MessageManagerScript.PVPVehicleAlterdEventList -= EnableSplashVFX;
  }
}
