/*
 * Persistent singleton that loads the more-games entry list and config, prefetches their images
 * and opens the popup. Start reads the config, then Initilize reads the entry list, starts a
 * download for each image and thumbnail URL and raises OnInitilise. GetMoreGamePreviewImage picks
 * the entry index, either random or stored in PlayerPrefs. ShowMoreGames then opens the portrait
 * or landscape prefab at that index, and SetMoreGameShown advances the stored index.
 * MoreGameScreen calls back to advance the index and, on close, to DestroyCanvas.
 */
using System;
using UnityEngine;
using ZalreLia.Utilities;

namespace ZalreLia.MoreGames
{
    public class RGMoreGameManger : MonoBehaviour
    {


        [SerializeField] GameObject m_objMoreGamesVPrefab;
        [SerializeField] GameObject m_objMoreGamesHPrefab;
        [HideInInspector] GameObject m_ObjMoreGames;
        public Camera m_ObjUICamera;
        /// <summary>
        /// Set by Initialize; it picks the prefab here and the layout in MoreGameUIItem.
        /// </summary>
        public static MOREGAMES_ORIENTATION m_MoreGamesOrientation = MOREGAMES_ORIENTATION.POTRIATE;


        /// <summary>
        /// Filled by ReadFile; while it is null, GetMoreGamePreviewImage returns null.
        /// </summary>
        [HideInInspector] public GameInfoSo m_MoreGameInfo;
        [HideInInspector] public RGMoreGameConfig m_MoreGameConfig;
        private int m_CurMoreGameIndex;
        private int m_MoreGameLaunchCnt;
        /// <summary>
        /// Index chosen by GetMoreGamePreviewImage and read by both show methods; it stays 0 until
        /// that call.
        /// </summary>
        int CurrentSelMoreGameIndex;
        bool bInitMGIndexOnce = false;
        bool bInitMGLaucnCntOnce = false;
        /// <summary>
        /// Limits ShowMoreGamesOnLaunch to one attempt per manager instance.
        /// </summary>
        bool bOnceOnLaunch;

        [HideInInspector] public bool bIsMoreGameInitilized = false;
        [HideInInspector] public bool bIsMoreGamePopupOn = false;
        const string CURRENT_MOREGAME_INDEX = "RG_MG_INDEX";
        const string MOREGAME_LAUNCH_COUNT = "RG_MG_LAUCH_CNT";
        /// <summary>
        /// Reads PlayerPrefs once, then serves the cached value; a stored index beyond the list,
        /// e.g. 5 with three entries, returns 0 without changing the field.
        /// </summary>
        private int CurrentMoreGameIndex
        {
            get
            {
                if (!bInitMGIndexOnce)
                {
                    if (PlayerPrefs.HasKey(CURRENT_MOREGAME_INDEX))
                    {
                        m_CurMoreGameIndex = PlayerPrefs.GetInt(CURRENT_MOREGAME_INDEX);
                    }
                    else
                    {
                        m_CurMoreGameIndex = 0;
                    }
                    bInitMGIndexOnce = true;
                }

                if (m_CurMoreGameIndex >= m_MoreGameInfo.GameInfoList.Count)
                {
                    return 0;

                }
                return m_CurMoreGameIndex;
            }
        }


        /// <summary>
        /// Lazily loaded from PlayerPrefs like CurrentMoreGameIndex; the setter also saves, so
        /// LaunchCnt++ persists.
        /// </summary>
        private int LaunchCnt
        {
            get
            {
                if (!bInitMGLaucnCntOnce)
                {
                    if (PlayerPrefs.HasKey(MOREGAME_LAUNCH_COUNT))
                    {
                        m_MoreGameLaunchCnt = PlayerPrefs.GetInt(MOREGAME_LAUNCH_COUNT);
                    }
                    else
                    {
                        m_MoreGameLaunchCnt = 0;
                    }
                    bInitMGLaucnCntOnce = true;
                }

                return m_MoreGameLaunchCnt;
            }
            set
            {
                m_MoreGameLaunchCnt = value;
                PlayerPrefs.SetInt(MOREGAME_LAUNCH_COUNT, m_MoreGameLaunchCnt);
            }

        }


        public static Action OnInitilise;

        private static RGMoreGameManger _instance;

        public static Action OnMoreGameClose;


        /// <summary>
        /// Initialize MoreGame with orientation.
        /// </summary>
        /// <param name="mode">Orientation.</param>
        public static void Initialize(MOREGAMES_ORIENTATION mode)
        {
            // Reading Instance creates the manager if none exists, so it is in place before the
            // orientation is stored.
            _instance = Instance;
            m_MoreGamesOrientation = mode;
        }

        public static RGMoreGameManger Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Loads the RGMoreGameManger component from the Resources asset
                    // RGMoreGamesManger and clones it; the clone's Awake runs during Instantiate.
                    _instance = Instantiate(Resources.Load("RGMoreGamesManger", typeof(RGMoreGameManger))) as RGMoreGameManger;
                    _instance.name = "RGMoreGamesManger";
                }
                return _instance;
            }
        }

        void Awake()
        {
            // Kept across scene loads; assigning _instance here covers both a scene copy and the
            // lazily made clone.
            DontDestroyOnLoad(this);
            _instance = this;
        }

        void Start()
        {
            ReadConfigFile();
            Initilize();
        }

        
        public void SetGUICamera(Camera cam)
        {
            m_ObjUICamera = cam;
        }

        public void SetMoreGameShown(int index)
        {
            // RANDOM_ONCE picks a random entry each time, so no position is stored.
            if (m_MoreGameConfig.m_ThumbnailLogic == MOREGAMES_THUMBNAIL_LOGIC.RANDOM_ONCE)
            {
                return;
            }
            // The stored index jumps to the shown one and then advances; e.g. with three entries,
            // stored 1 and index 2 gives 3, which wraps to 0 and is saved.
            if (index > m_CurMoreGameIndex)
            {
                m_CurMoreGameIndex = index;
            }            
            m_CurMoreGameIndex++;

            if (m_MoreGameInfo != null && m_MoreGameInfo.GameInfoList.Count > 0)
            {
                if (m_CurMoreGameIndex >= m_MoreGameInfo.GameInfoList.Count)
                {
                    m_CurMoreGameIndex = 0;
                }
                PlayerPrefs.SetInt(CURRENT_MOREGAME_INDEX, m_CurMoreGameIndex);
            }
        }
        //***************Read file
        private void ReadConfigFile()
        {

            // When no text comes back, m_MoreGameConfig keeps its current value.
            string _text = PluginsManager.GetFileData("MoreGames/MoreGameConfig.txt");
            if (_text != null)
            {
                m_MoreGameConfig = new RGMoreGameConfig();
                JsonUtility.FromJsonOverwrite(_text, m_MoreGameConfig);
            }


        }

        public void ShowMoreGames()
        {
            if (m_ObjUICamera != null)
            {
                m_ObjUICamera.gameObject.SetActive(false);
            }

            // The popup is built once and kept; Reinitialise re-downloads images cleared by
            // DestroyCanvas.
            if (m_MoreGamesOrientation == MOREGAMES_ORIENTATION.POTRIATE)
            {
                if (m_ObjMoreGames == null)
                {
                    m_ObjMoreGames = Instantiate(m_objMoreGamesVPrefab);
                    m_ObjMoreGames.name = m_objMoreGamesVPrefab.name;
                    Reinitialise();
                }
            }
            else
            {
                if (m_ObjMoreGames == null)
                {
                    m_ObjMoreGames = Instantiate(m_objMoreGamesHPrefab);
                    m_ObjMoreGames.name = m_objMoreGamesHPrefab.name;
                    Reinitialise();
                }
            }
            bIsMoreGamePopupOn = true;
            m_ObjMoreGames.SetActive(true);
            // The screen scrolls to the chosen entry, then the stored index advances so the next
            // popup starts on the following one.
            m_ObjMoreGames.GetComponentInChildren<MoreGameScreen>().ShowMoreGames(CurrentSelMoreGameIndex);
            SetMoreGameShown(CurrentSelMoreGameIndex);

        }

        public void ShowMoreGamesOnLaunch()
        {
            if (bOnceOnLaunch)
                return;
            bOnceOnLaunch = true;

            LaunchCnt++;
            ZalreLiaLogs.Log(name + ": LaunchCnt :" + LaunchCnt);
            ZalreLiaLogs.Log(name + ": m_MoreGameConfig.m_MoreGameOnLaunchSessionCnt : " + m_MoreGameConfig.m_MoreGameOnLaunchSessionCnt);
            // A session count of 0 turns the launch popup off; e.g. with 3, the first two counted
            // launches return, and the third shows the popup and resets the count to 0.
            if (m_MoreGameConfig.m_MoreGameOnLaunchSessionCnt == 0 || LaunchCnt < m_MoreGameConfig.m_MoreGameOnLaunchSessionCnt)
            {
                return;
            }

            LaunchCnt = 0;

            if (m_ObjUICamera != null)
            {
                m_ObjUICamera.gameObject.SetActive(false);
            }

            // Matches ShowMoreGames, except that a newly built popup is not passed to
            // Reinitialise.
            if (m_MoreGamesOrientation == MOREGAMES_ORIENTATION.POTRIATE)
            {
                if (m_ObjMoreGames == null)
                {
                    m_ObjMoreGames = Instantiate(m_objMoreGamesVPrefab);
                    m_ObjMoreGames.name = m_objMoreGamesVPrefab.name;
                }
            }
            else
            {
                if (m_ObjMoreGames == null)
                {
                    m_ObjMoreGames = Instantiate(m_objMoreGamesHPrefab);
                    m_ObjMoreGames.name = m_objMoreGamesHPrefab.name;
                }
            }
            bIsMoreGamePopupOn = true;
            m_ObjMoreGames.SetActive(true);
            m_ObjMoreGames.GetComponentInChildren<MoreGameScreen>().ShowMoreGames(CurrentSelMoreGameIndex);
            SetMoreGameShown(CurrentSelMoreGameIndex);
        }


        public Texture2D GetMoreGamePreviewImage()
        {
            if (m_MoreGameInfo != null && m_MoreGameInfo.GameInfoList.Count > 0)
            {
                
                // Sets CurrentSelMoreGameIndex, which the show methods read, so this should run
                // before them; Random.Range with int bounds excludes the upper bound, giving 0 to
                // Count - 1.
                if(m_MoreGameConfig.m_ThumbnailLogic == MOREGAMES_THUMBNAIL_LOGIC.RANDOM_ONCE)
                {
                    CurrentSelMoreGameIndex = UnityEngine.Random.Range(0, m_MoreGameInfo.GameInfoList.Count);
                }
                else
                {
                    CurrentSelMoreGameIndex = CurrentMoreGameIndex;
                }
                Debug.Log(name + ": CurrentSelMoreGameIndex = " + CurrentSelMoreGameIndex);
                return RGImageUtil.GetImageFromUrl(m_MoreGameInfo.GameInfoList[CurrentSelMoreGameIndex].ThumbnailURL, false, true);
            }
            return null;
        }


        public void DestroyCanvas()
        {
            for (int i = 0; i < m_MoreGameInfo.GameInfoList.Count; i++)
            {
                // Clearing each entry's m_Image makes Reinitialise fetch it again on the next
                // show; UnloadUnusedAssets then frees assets nothing references.
                m_MoreGameInfo.GameInfoList[i].m_Image = null;
            }
            Destroy(m_ObjMoreGames);
            Resources.UnloadUnusedAssets();
        }
        public void Initilize()
        {
            ReadFile();
            if (m_MoreGameInfo != null)
            { 
                if (m_MoreGameInfo.GameInfoList != null && m_MoreGameInfo.GameInfoList.Count > 0)
                {
                    for (int i = 0; i < m_MoreGameInfo.GameInfoList.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(m_MoreGameInfo.GameInfoList[i].ImageURL))
                        {
                            DownloadImageFromSerever(m_MoreGameInfo.GameInfoList[i].ImageURL);
                        }
                        else if (Debug.isDebugBuild)
                        {
                            Debug.Log("More games image url in null or empty");
                        }
                        if (!string.IsNullOrEmpty(m_MoreGameInfo.GameInfoList[i].ThumbnailURL))
                        {
                            DownloadImageFromSerever(m_MoreGameInfo.GameInfoList[i].ThumbnailURL);
                        }
                        else if (Debug.isDebugBuild)
                        {
                            Debug.Log("More games thumbnail url in null or empty");
                        }
                    }
                }
                else if (Debug.isDebugBuild)
                {
                    Debug.Log("More games m_MoreGameInfo is empty");
                }
            }

            // The flag is set and OnInitilise is raised even when no entry list was read.
            bIsMoreGameInitilized = true;
            if(OnInitilise != null)
            {
                OnInitilise();
            }
        }

        private void ReadFile()
        {
            string _text = PluginsManager.GetFileData("MoreGames/MoreGameInfo.txt");
            Debug.Log("text :" + _text);
            if (_text != null)
            {
                m_MoreGameInfo = new GameInfoSo();
                // FromJsonOverwrite fills only the fields present in the text, so any missing ones
                // keep their defaults.
                JsonUtility.FromJsonOverwrite(_text, m_MoreGameInfo);
            }
        }



        //**********************Image
        void DownloadImageFromSerever(string _url)
        {
            // The callback only logs the URL.
            RGImageUtil.DownloadImagesFromUrl(_url, (int callBack) =>
            {
                Debug.LogError("Image downloaded :  " + _url);
            });
        }


        public void Reinitialise()
        {
            for (int i = 0; i < m_MoreGameInfo.GameInfoList.Count; i++)
            {
                // Only entries whose image or icon is still null are fetched again.
                if(m_MoreGameInfo.GameInfoList[i].m_Image == null)
                {
                    DownloadImageFromSerever(m_MoreGameInfo.GameInfoList[i].ImageURL);
                }

                if (m_MoreGameInfo.GameInfoList[i].m_Icon == null)
                {
                    DownloadImageFromSerever(m_MoreGameInfo.GameInfoList[i].ThumbnailURL);
                }
            }
        }
    }


}
