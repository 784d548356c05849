/*
 * Loads and plays in-game cinematic clips described by inspector-configured entries, one entry per
 * clip ID. On Start, LoadAllClips builds a resource path for each entry from the player's vehicle
 * model names, spawns that entry's effect objects inactive, and starts one LoadClip coroutine per
 * entry; when all of them have finished, the initial clip starts. StartCinematic instantiates the
 * clip prefab at a randomly chosen camera configuration, disables the main camera, schedules the
 * effects and allows click-to-skip after half a second. EndCinematic and DestroyPrevLoadedClip
 * undo this per clip ID, sharing the m_IsPlaying flags and m_LastPlayedClip with starting and
 * skipping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CinematicController : MonoBehaviour
{
    /// <summary>
    /// Shared transform data: for camera configurations m_Rotation holds Euler angles in degrees
    /// that StartCinematic converts with Quaternion.Euler, and m_Position is a world position for
    /// both camera and effect objects.
    /// </summary>
    [Serializable]
    public class DefaultCinematicSettings
    {
        [SerializeField]
        public Vector3 m_Position;
        [SerializeField]
        public Vector3 m_Rotation;
    }



    [Serializable]
    public class CinematicCameraConfiguration : DefaultCinematicSettings
    {
        [SerializeField]
        public Color m_TextureTint = Color.white;

        /// <summary>
        /// Effects fired in list order by PlayVFX when this camera configuration is the one picked
        /// at random.
        /// </summary>
        [SerializeField]
        public List<CinematicFXConfig> m_FXConfig;
    }

    [Serializable]
    public class CinematicFXConfig : DefaultCinematicSettings
    {
        [SerializeField]
        public GameObject m_VFXPrefab;

        /// <summary>
        /// Inactive instance spawned from m_VFXPrefab by LoadAllClips and switched on by PlayVFX;
        /// stays null when no prefab is set.
        /// </summary>
        [HideInInspector]
        public GameObject m_VFXRef;

        [SerializeField]
        public GameObject m_SFXPrefab;

        [HideInInspector]
        public GameObject m_SFXRef;

        /// <summary>
        /// Seconds to wait after the previous effect in the list, not after the clip start: delays
        /// 1 and 2 activate the first effect at 1 s and the second at 3 s.
        /// </summary>
        [SerializeField]
        public float m_Delay;
    }

    [Serializable]
    public class CinematicConfiguration 
    {
        /// <summary>
        /// NONE marks that nothing has been played yet; lookups by any ID return the first entry
        /// whose m_ClipID matches.
        /// </summary>
        public enum ClipID
        {
            PVE_INTRO,
            WIN,
            LOSE,
            LA_DEATH,
            HA_DEATH,
            HA_TO_LA,
            PVP_INTRO,
            TAKEOFF,
            NONE = 999,
        }

        /// <summary>
        /// True from StartCinematic until DestroyPrevLoadedClip runs for this entry; StartCinematic
        /// and SkipCinematic read it to decide whether the last clip still has to be torn down.
        /// </summary>
        [HideInInspector]
        public bool m_IsPlaying;

        [SerializeField]
        public ClipID m_ClipID;

        /// <summary>
        /// Set by LoadClip once the resource is found; StartCinematic instantiates a fresh copy
        /// from it each time.
        /// </summary>
        [HideInInspector]
        public GameObject m_ClipPrefab;

        /// <summary>
        /// Live instance of m_ClipPrefab, deactivated at once and destroyed two seconds later by
        /// DestroyPrevLoadedClip.
        /// </summary>
        [HideInInspector]
        public GameObject m_ClipRef;

        [SerializeField]
        public List<CinematicCameraConfiguration> m_CameraConfig;
    }

    [HideInInspector]
    public bool m_IsPlaying;

    /// <summary>
    /// ID passed to the most recent successful StartCinematic, or NONE after CheckOnEnable.
    /// </summary>
    [HideInInspector]
    public CinematicConfiguration.ClipID m_LastPlayedClip;
    public Camera m_MainCamera;

    [SerializeField]
    public CinematicConfiguration.ClipID m_InitialClip;

    /// <summary>
    /// Count of finished LoadClip coroutines; loading is complete when it reaches
    /// m_CinematicConfig.Length.
    /// </summary>
    private uint m_LoadedClips;
    public bool ClipsLoaded = false;

    [SerializeField]
    public CinematicConfiguration[] m_CinematicConfig;

    /// <summary>
    /// Armed by EnableSkip half a second after a clip starts and disarmed by the first click in
    /// Update, so one click skips at most once.
    /// </summary>
    private bool m_CanSkip = false;

    /// <summary>
    /// Raised after the clip is spawned and the main camera disabled.
    /// </summary>
    public event Action<CinematicConfiguration.ClipID> CinematicStartEventList;
    public event Action<CinematicConfiguration.ClipID> CinematicEndEventList;

    private void Start()
    {
        CheckOnEnable();
    }
    private void CheckOnEnable()
    {
        ClipsLoaded = false;

        m_LastPlayedClip = CinematicConfiguration.ClipID.NONE;

        LoadAllClips();
    }

    private void LoadAllClips()
    {
        m_LoadedClips = 0;

        for (int i = 0; i < m_CinematicConfig.Length; i++)
        {
            string path = string.Empty;

            string[] playerVehicle;

            switch (m_CinematicConfig[i].m_ClipID)
            {
                case CinematicConfiguration.ClipID.LA_DEATH:
                    // ModelName must contain a '/', since the second segment is read; a model name
                    // "A/B" yields "B_LA_DEATH".
                    playerVehicle = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedLAVehicle.VehicleKey).ModelName.Split('/');
                    path = playerVehicle[1] + "_" + m_CinematicConfig[i].m_ClipID.ToString();
                    break;

                case CinematicConfiguration.ClipID.HA_DEATH:
                    playerVehicle = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedHAVehicle.VehicleKey).ModelName.Split('/');
                    path = playerVehicle[1] + "_" + m_CinematicConfig[i].m_ClipID.ToString();
                    break;

                case CinematicConfiguration.ClipID.PVP_INTRO:
                    playerVehicle = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedHAVehicle.VehicleKey).ModelName.Split('/');
                    string[] playerVehicle1 = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedLAVehicle.VehicleKey).ModelName.Split('/');
                    // Combines both equipped vehicles, EquippedHAVehicle first: models "X/H" and
                    // "Y/L" give "H_AND_L_PVP_INTRO".
                    path = playerVehicle[1] + "_AND_" + playerVehicle1[1] + "_" + m_CinematicConfig[i].m_ClipID.ToString();
                    break;
                case CinematicConfiguration.ClipID.PVE_INTRO:
                case CinematicConfiguration.ClipID.WIN:
                case CinematicConfiguration.ClipID.LOSE:
                    playerVehicle = SingletonManager<GlobalManager>.Get.m_inGamePlayerVehicle.ModelName.Split('/');
                    // Uses the in-game vehicle with both segments in reverse order: "A/B" gives
                    // "B_A_WIN".
                    path = playerVehicle[1] + "_" + playerVehicle[0] + "_" + m_CinematicConfig[i].m_ClipID.ToString();
                    Debug.LogError("Animation clip to load " + path);
                    break;

                case CinematicConfiguration.ClipID.TAKEOFF:
                    playerVehicle = SingletonManager<GlobalManager>.Get.m_inGamePlayerVehicle.ModelName.Split('/');
                    // Appends the mission's time period, so each period value needs its own
                    // resource.
                    path = playerVehicle[1] + "_" + playerVehicle[0] + "_" + m_CinematicConfig[i].m_ClipID.ToString() + "_" + SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionPeroidOfTime.ToString();
                    break;

                case CinematicConfiguration.ClipID.HA_TO_LA:
                    playerVehicle = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedHAVehicle.VehicleKey).ModelName.Split('/');
                    playerVehicle1 = SingletonManager<GlobalManager>.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(SingletonManager<GlobalManager>.Get.m_playerProfile.EquippedLAVehicle.VehicleKey).ModelName.Split('/');
                    path = playerVehicle[1] + "_AND_" + playerVehicle1[1] + "_" + m_CinematicConfig[i].m_ClipID.ToString();
                    break;
            }


            // Effects are instantiated here, once per load, and later only activated by PlayVFX
            // rather than spawned at play time.
            for (int j = 0; j < m_CinematicConfig[i].m_CameraConfig.Count; j++)
            {
                for (int k = 0; k < m_CinematicConfig[i].m_CameraConfig[j].m_FXConfig.Count; k++)
                {
                    if (m_CinematicConfig[i].m_CameraConfig[j].m_FXConfig[k].m_VFXPrefab != null)
                    {
                        var clip = Instantiate(m_CinematicConfig[i].m_CameraConfig[j].m_FXConfig[k].m_VFXPrefab);
                        clip.transform.position = m_CinematicConfig[i].m_CameraConfig[j].m_FXConfig[k].m_Position;
                        clip.SetActive(false);
                        m_CinematicConfig[i].m_CameraConfig[j].m_FXConfig[k].m_VFXRef = clip;
                    }

                    if (m_CinematicConfig[i].m_CameraConfig[j].m_FXConfig[k].m_SFXPrefab != null)
                    {
                        var clip = Instantiate(m_CinematicConfig[i].m_CameraConfig[j].m_FXConfig[k].m_SFXPrefab);
                        clip.transform.position = m_CinematicConfig[i].m_CameraConfig[j].m_FXConfig[k].m_Position;
                        clip.SetActive(false);
                        m_CinematicConfig[i].m_CameraConfig[j].m_FXConfig[k].m_SFXRef = clip;
                    }
                }
            }
            Debug.LogError("Loading clip " + path);
            // An entry whose ID matches no case keeps the empty path, so "InGameCinematics/" alone
            // is requested. Each entry has its own coroutine, and they may finish in any order.
            StartCoroutine(LoadClip("InGameCinematics/" + path, i));
        }
    }

    public void SkipCinematic()
    {
        if (m_CinematicConfig.Length <= 0)
        {
            return;
        }

        // Only acts while the last started clip's entry is still flagged as playing, so a second
        // skip after teardown does nothing.
        if (!m_LastPlayedClip.Equals(CinematicConfiguration.ClipID.NONE))
        {
            var ConfigOffset = GetOffsetFromID(m_LastPlayedClip);

            if (ConfigOffset.m_IsPlaying)
            {
                EndCinematic((int)m_LastPlayedClip);
            }
        }
    }

    private void Update()
    {
        if (m_CanSkip && !LoadingScreen.IsLoading)
        {
            // Left mouse button only, and ignored while the loading screen is up.
            if (Input.GetMouseButtonDown(0))
            {
                m_CanSkip = false;
                SkipCinematic();
            }
        }
    }

    /// <summary>
    /// Retries the load once per frame until the loader returns an object, so a resource that never
    /// appears keeps this coroutine running and loading never completes.
    /// </summary>
    IEnumerator LoadClip(string path, int index)
    {
        GameObject clip = Utils.UtilityClass.Load<GameObject>(path);
        Debug.LogError(clip + " LoadClip " + path);
        while (clip == null)
        {
            yield return clip;
            clip = Utils.UtilityClass.Load<GameObject>(path);
        }

        m_CinematicConfig[index].m_ClipPrefab = clip;

        m_LoadedClips++;
        // The last coroutine to finish starts m_InitialClip; PlayInitialClip waits on the same
        // count and also calls StartCinematic.
        if (m_LoadedClips >= m_CinematicConfig.Length)
        {
            ClipsLoaded = true;
            StartCinematic(m_InitialClip);
        }

    }

    private bool HasClip(CinematicConfiguration.ClipID id)
    {
        foreach (CinematicConfiguration config in m_CinematicConfig)
        {
            if (config.m_ClipID.Equals(id))
            {
                return true;
            }
        }

        return false;
    }

    public void PlayInitialClip()
    {
        StartCoroutine(CheckIfClipsAreLoaded());
    }

    IEnumerator CheckIfClipsAreLoaded()
    {
        // Resumes on the first frame where every LoadClip coroutine has counted itself in.
        yield return new WaitUntil(() => m_LoadedClips >= m_CinematicConfig.Length);
        StartCinematic(m_InitialClip);
    }

    public void StartCinematic(CinematicConfiguration.ClipID id)
    {
        if (m_CinematicConfig.Length <= 0 || !HasClip(id))
        {
            return;
        }

        // Tears down the previous clip only if it is still flagged as playing, so two clips are
        // never shown at once.
        if (!m_LastPlayedClip.Equals(CinematicConfiguration.ClipID.NONE))
        {
            var ConfigOffset = GetOffsetFromID(m_LastPlayedClip);

            if (ConfigOffset.m_IsPlaying)
            {
                DestroyPrevLoadedClip((int)m_LastPlayedClip);
            }
        }


        Debug.LogError("StartCinematic id " + id);
        var offset = GetOffsetFromID(id);


        if (offset == null)
        {
            return;
        }

        // One camera configuration is chosen per start, so repeated plays of the same ID can use
        // different positions and effects.
        var randomTransformOffset = GetRandomTransformFromOffset(offset);


        var instantiatedClip = Instantiate(offset.m_ClipPrefab);
        Debug.LogError("StartCinematic name " + offset.m_ClipPrefab.name);

        // Parenting to this controller keeps the instance grouped with it; position and rotation
        // are then set in world space.
        instantiatedClip.transform.SetParent(gameObject.transform);

        StartCoroutine(PlayVFX(randomTransformOffset));

        instantiatedClip.transform.rotation = Quaternion.Euler(randomTransformOffset.m_Rotation);
        instantiatedClip.transform.position = randomTransformOffset.m_Position;

        offset.m_ClipRef = instantiatedClip;
        offset.m_IsPlaying = true;
        m_IsPlaying = true;

        if (m_MainCamera != null)
        {
            m_MainCamera.enabled = false;
        }

        m_LastPlayedClip = id;

        if (CinematicStartEventList != null)
        {
            CinematicStartEventList(id);
        }

        // The clip prefab must contain a CinematicCameraHandler in its hierarchy, otherwise
        // GetComponentInChildren returns null and this line throws.
        instantiatedClip.GetComponentInChildren<CinematicCameraHandler>().m_CinemactiController = this;

        // Delays skipping so the click that triggered a start cannot immediately skip it.
        Invoke("EnableSkip", 0.5f);
    }

    private void EnableSkip()
    {
        m_CanSkip = true;
    }
    private IEnumerator PlayVFX(CinematicCameraConfiguration cameraConfig)
    {
        for (int i = 0; i < cameraConfig.m_FXConfig.Count; i++)
        {
            yield return new WaitForSeconds(cameraConfig.m_FXConfig[i].m_Delay);
            if (cameraConfig.m_FXConfig[i].m_VFXRef != null)
            {
                cameraConfig.m_FXConfig[i].m_VFXRef.SetActive(true);
            }

            if (cameraConfig.m_FXConfig[i].m_SFXRef != null)
            {
                cameraConfig.m_FXConfig[i].m_SFXRef.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Returns the first entry index whose ID matches the int cast to ClipID, or -1 when none does.
    /// </summary>
    private int GetIndexByClipID(int clipID)
    {
        for (int i = 0; i < m_CinematicConfig.Length; i++)
        {
            if (m_CinematicConfig[i].m_ClipID.Equals((CinematicConfiguration.ClipID)clipID))
            {
                return i;
            }
        }

        return -1;
    }

    public void EndCinematic(int clipID)
    {
        m_IsPlaying = false;
        // Only the listed IDs have end handling; any other ID just clears m_IsPlaying and logs,
        // leaving its instance and the disabled main camera in place.
        switch ((CinematicConfiguration.ClipID)clipID)
        {
            case CinematicConfiguration.ClipID.PVE_INTRO:
            case CinematicConfiguration.ClipID.PVP_INTRO:
                if (m_MainCamera != null)
                {
                    m_MainCamera.enabled = true;
                }

                DestroyPrevLoadedClip(clipID);

                if (CinematicEndEventList != null)
                {
                    CinematicEndEventList((CinematicConfiguration.ClipID)clipID);
                }

                break;


            // Unlike the intro cases, subscribers run while the clip is still active and the main
            // camera is still disabled.
            case CinematicConfiguration.ClipID.HA_TO_LA:
                if (CinematicEndEventList != null)
                {
                    CinematicEndEventList((CinematicConfiguration.ClipID)clipID);
                }

                if (m_MainCamera != null)
                {
                    m_MainCamera.enabled = true;
                }

                DestroyPrevLoadedClip(clipID);

                break;
            // Raises the end event only, leaving the clip instance and the main camera as they
            // are.
            case CinematicConfiguration.ClipID.TAKEOFF:
                if (CinematicEndEventList != null)
                {
                    CinematicEndEventList((CinematicConfiguration.ClipID)clipID);
                }
                break;
        }

        Debug.LogError("EndCinematic " + (CinematicConfiguration.ClipID)clipID);
    }

    /// <summary>
    /// The ID must exist in m_CinematicConfig and its m_ClipRef must be set; an index of -1 throws.
    /// </summary>
    public void DestroyPrevLoadedClip(int clipID)
    {
        int index = GetIndexByClipID(clipID);
        Debug.LogError("DestroyPrevLoadedClip " + index + " clipid " + (CinematicConfiguration.ClipID)clipID);
        m_CinematicConfig[index].m_IsPlaying = false;
        m_CinematicConfig[index].m_ClipRef.SetActive(false);
        // The object is hidden immediately but destroyed two seconds later by the DestroyCamera
        // coroutine.
        StartCoroutine(DestroyCamera(m_CinematicConfig[index].m_ClipRef));
    }

    IEnumerator DestroyCamera(GameObject reference)
    {
        yield return new WaitForSeconds(2f);
        Destroy(reference);
    }

    /// <summary>
    /// Returns the first matching entry or null; callers other than StartCinematic rely on the ID
    /// having been started before.
    /// </summary>
    private CinematicConfiguration GetOffsetFromID(CinematicConfiguration.ClipID id)
    {
        for (int i = 0; i < m_CinematicConfig.Length; i++)
        {
            if (m_CinematicConfig[i].m_ClipID.Equals(id))
            {
                return m_CinematicConfig[i];
            }
        }

        return null;
    }

    private CinematicCameraConfiguration GetRandomTransformFromOffset(CinematicConfiguration offet)
    {
        // The int overload excludes the upper bound, so with three camera configs the index is 0,
        // 1 or 2; the entry needs at least one config for the indexing below to succeed.
        var index = UnityEngine.Random.Range(0, offet.m_CameraConfig.Count);
        if (index > offet.m_CameraConfig.Count)
        {
            return null;
        }

        return offet.m_CameraConfig[index];
    }

}
