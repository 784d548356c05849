/*
 * Central persistent game-state hub. It boots services, loads or creates the player profile, and
 * tracks the current mission, vehicle and weapon loadout, currencies, tier progression and
 * analytics events. Startup runs as a chain: DataWarehouseReady loads static data and calls
 * InitializeSDKs. That either goes through the game-update check or straight to
 * LoadGameDataFromPrefs, which creates or loads the profile, then calls AfterPlayerProfileLoaded
 * and LoadGame to pick the first scene. Most methods read and write the shared m_playerProfile and
 * m_dataWarehouse, so they must not run before that chain has set both. Mission-end, reward and
 * save methods are driven from gameplay and app-lifecycle callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using ZalreLia;
using ZalreLia.PricingTool;
using ZalreLia.PushNotification;
using UnityEngine;
using ZalreLia.IAP;
using ZalreLia.GameBalancing;
using Utils;
using ZalreLia.Utilities;
using RG_Async;

/// <summary>
/// Reached elsewhere through the singleton accessor GlobalManager.Get. DataWarehouseReady marks it
/// DontDestroyOnLoad, so its fields survive scene loads such as the MainUI load.
/// </summary>
public class GlobalManager : SingletonManager<GlobalManager>
{
	//for determining whether the game has already been launched earlier and not just returned from the background
	[HideInInspector]
	public bool IsGameLaunch = false;

	// in grind mission for png upgrades
	[HideInInspector]
	public int m_currentSeledtedTier;

	//PVP OpponentTexture
	public Texture m_OpponentProfilePic;

	public AssetBundle m_loadedBundle;
	
	/// <summary>
	/// When true, AfterPlayerProfileLoaded saves the tutorial as finished, completes missions
	/// ftue_1 to ftue_3 and tries to open further clusters of tier 1.
	/// </summary>
	public bool m_skipFtue = false;

    /// <summary>
    /// Vehicle used for the next match. It is set from the last used vehicle type after load and
    /// again whenever an HA or LA vehicle is equipped.
    /// </summary>
    public VehicleData m_inGamePlayerVehicle;

    /// <summary>
    /// Snapshot copy of the equipped weapons for play. It is always built with new List, so later
    /// clears of m_currentVehicleEquippedWeaponsData don't empty it.
    /// </summary>
    public List<WeaponData> m_inGamePlayerWeapons;

	/// <summary>
	/// Key read by GetIsFirstGame; SetDefaultDataForPlayer writes no under it once a new player's
	/// defaults exist.
	/// </summary>
	private const string IsFirstGame = "IsFirstGame";
	
	public WarehouseData m_dataWarehouse;

	public StarRatingData m_ratingData;

	public UnibillIAPManager m_unibillIAPManager;

	public GameDataManager m_gameData;
	
	public PlayerProfile m_playerProfile;

	public PlayerProfile m_currentOpponentProfile;

	public PlayerProfile m_DummyProfile;

	public IntelGenerator m_intelGenerator;

	public AchievementManager m_achManager;

	public NotificationManager m_notificationManager;

	[HideInInspector]
	public bool m_displayOTO = false;

	/// <summary>
	/// Ordered PVP scenes, cycled by GetNextPVPMission and searched by scene name in
	/// GetPVPMissionDataByName.
	/// </summary>
	public PVPMissionData[] m_PVPScenes;

	public PVPMissionData m_CurrentPVPMissionData;

	public AppRatingLikeUsManager m_AppRatingManager;
	public AppRatingLikeUsManager m_AppLikeUsManager;

	/// <summary>
	/// Created in DataWarehouseReady, initialised in AfterPlayerProfileLoaded and dropped by
	/// ResetGame; exposed read-only through EnergySystem.
	/// </summary>
	private DronesEnergySystemManager m_EnergySystemManager;

	[HideInInspector]
	public bool m_isPVEMissionWon = false;
	
	/// <summary>
	/// Stays Invalid until a mission ends or the tutorial is entered. AfterPlayerProfileLoaded sets
	/// InProgress while the tutorial is before FTUE_COMPLETE.
	/// </summary>
	[HideInInspector]
	public MissionManagerScript.MissionState lastmissionState = MissionManagerScript.MissionState.Invalid;
	[HideInInspector]
	public string lastplayedMissionScene = null;

	/// <summary>
	/// Upgraded vehicle data for the last used type. GetCurrentEquippedWeapons reads its weapon
	/// slots, so RefreshVehicleLoadout has to run before it.
	/// </summary>
	[HideInInspector]
	public VehicleData m_currentEquippedVehicle = null;

	/// <summary>
	/// Mission being played. OnMissionEnd, GiveRewardsToPlayer, the health lookups and the result
	/// analytics all read it, so it must be set before a mission ends.
	/// </summary>
	[HideInInspector]
	public MissionData m_CurrentSelectedMission = null;

	/// <summary>
	/// Created empty in DataWarehouseReady and cleared in OnMissionEnd; ResetGame sets it to null.
	/// </summary>
	[HideInInspector]
	public List<TypeInfoScript.ConsumableType> m_equippedConsumables = null;

	/// <summary>
	/// Shared list refilled in place by GetCurrentEquippedWeapons. Hold a copy rather than the
	/// reference if the contents must stay fixed.
	/// </summary>
	[HideInInspector]
	public List<WeaponData> m_currentVehicleEquippedWeaponsData = new List<WeaponData>();

	/// <summary>
	/// Tween kept so the delayed StartTweenAnimation call has something to play.
	/// </summary>
	public DOTweenAnimation m_varDOTweenAnimation;

	/// <summary>
	/// Objective recorded at mission end; SendRGAOnResult reads its lose key and its description
	/// key.
	/// </summary>
	private MissionObjectiveBase m_lastCompleteObjective;
	public MissionObjectiveBase LastCompleteObjective
	{
		get { return m_lastCompleteObjective; }
		set { m_lastCompleteObjective = value; }
	}

	/// <summary>
	/// Switches OnMissionEnd and SendRGAOnResult between PVP and PVE handling.
	/// </summary>
	private bool m_IsPVP = false;

	public bool IsPVP
	{
		get { return m_IsPVP; }
		set { m_IsPVP = value; }
	}

	/// <summary>
	/// Counter written into PVP analytics parameters as PVP_ followed by the count.
	/// </summary>
	public int PVPPlayedCount = 0;

	/// <summary>
	/// Static so the update-check result is still there when PopupButtonPressed handles the skip
	/// button.
	/// </summary>
	private static GameUpdateConfigData m_SavedAppStoreData;

	public DronesEnergySystemManager EnergySystem
	{
		get { return m_EnergySystemManager; }
	}
	
	/// <summary>
	/// Pricing items, first filled from PricingTool.GetItems and then replaced by the modified list
	/// in LoadPriceOnline.
	/// </summary>
	public static ZalreLia.PricingTool.ItemCollection ItemCollection;
	private ZalreLia.PricingTool.ItemCollection m_itemCollection;
	/// <summary>
	/// Created in AfterPlayerProfileLoaded. While it is non-null, AfterPlayerProfileLoaded returns
	/// at once; ResetGame clears it so the next load runs in full.
	/// </summary>
	private PVPMatchMakingAlgorithm m_PVPmatchmakingalgorithm;
	public PVPMatchMakingAlgorithm M_PVPmatchmakingalgorithm
	{
		get
		{
			return m_PVPmatchmakingalgorithm;
		}
	}
	/// <summary>
	/// Set by the GetModifiedPricingList callback and polled by LoadPriceOnline.
	/// </summary>
	private bool isPricingListModified = false;
	/// <summary>
	/// These four managers are created fresh on each InitializeSDKs call; ResetGame clears the
	/// inbox and offer managers.
	/// </summary>
	public  InboxSystemManager  m_inboxSystemMgr;
	public OneTimeOfrManager    m_oneTimeOfrMgr;
	public ExclusiveItemDataManager m_exclsvItemManager;
	public TierRewardManager    m_tierRewardMgr;
	public float DragSpeedSliderYPos;
	[HideInInspector]
	public int m_SuggestiveMissionRepeatCnt = 0;
	/// <summary>
	/// Set only when the update check ends without showing a popup and the profile load proceeds.
	/// </summary>
	public bool m_GameUpdateCheckCompleted = false;
	[HideInInspector]
	public string EntryScreenforIapRGA =string.Empty;
	/// <summary>
	/// Remote flag; only the exact string 1 routes startup through the game-update check.
	/// </summary>
	string isForceGameUpdateEnable;

	[HideInInspector]
	public string m_SuggestiveMissionName = string.Empty;

	// in mission for consumable screen
	public int TBBActiveConsumableCount = 5;
	
	/// <summary>
	/// Mirrors the last return value of GetIsFirstGame.
	/// </summary>
	public bool m_shouldShowFTUE = false;
	public GameObject tutorialManagerprefab;

	int ReturnDays = 259200;

	/// <summary>
	/// Starts at 0 and is incremented before use, so the first GetNextPVPMission call returns index
	/// 1, not 0.
	/// </summary>
	private int PVPSceneSequence = 0;

	//New PVP matchmaking related vars
	public float currentPvpmatchsessiontime = 0;

	/// <summary>
	/// Advances and wraps the index before reading it. With three scenes, successive calls return
	/// indexes 1, 2, 0, 1 and so on. It needs a non-empty m_PVPScenes: with length 0 the index
	/// resets to 0 and the read has no element.
	/// </summary>
	public PVPMissionData GetNextPVPMission()
	{
		PVPSceneSequence++;
		if (PVPSceneSequence >= m_PVPScenes.Length)
		{
			PVPSceneSequence = 0;
		}
		return m_PVPScenes[PVPSceneSequence];
	}

	/// <summary>
	/// Linear search by exact, case-sensitive scene name. It returns the first match, or null when
	/// no scene matches.
	/// </summary>
	public PVPMissionData GetPVPMissionDataByName(string sceneName)
	{
		foreach (PVPMissionData item in m_PVPScenes)
		{
			if (item.m_SceneName.Equals(sceneName))
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Rebuilt as an empty list in Awake.
	/// </summary>
	public List<ResultScreenObjectives> m_ResultScreenObjectives = new List<ResultScreenObjectives>();

	// for shop popup aborted mission
	[HideInInspector]
	public bool m_IsAbortedMission = false;
	public List<string> m_AssetBundleDownloadCheck = new List<string>();

	/// <summary>
	/// Set by InitGameVersioning on a fresh install or when the stored version differs from the
	/// version literal in this build.
	/// </summary>
	public bool ConsistencyCheckRequired = false;

	/// <summary>
	/// Compares the stored CurrentGameVersion with the version literal below. If both keys exist
	/// and match, no check is needed. If they differ, the old value moves to PreviousGameVersion
	/// and the literal is stored. With neither key present, both are written and the check is
	/// required. If only one key exists, nothing is written and the flag stays false.
	/// </summary>
	void InitGameVersioning()
	{
		if (PlayerPrefs.HasKey("PreviousGameVersion") && PlayerPrefs.HasKey("CurrentGameVersion"))
		{
			if ("0.1.70".Equals(PlayerPrefs.GetString("CurrentGameVersion")))
			{
				ConsistencyCheckRequired = false;
			}
			else
			{
				ConsistencyCheckRequired = true;
				PlayerPrefs.SetString("PreviousGameVersion", PlayerPrefs.GetString("CurrentGameVersion"));
				PlayerPrefs.SetString("CurrentGameVersion", "0.1.70");
			}
		}
		else if (!PlayerPrefs.HasKey("PreviousGameVersion") && !PlayerPrefs.HasKey("CurrentGameVersion"))
		{
			PlayerPrefs.SetString("PreviousGameVersion", string.Empty);
			PlayerPrefs.SetString("CurrentGameVersion", "0.1.70");
			ConsistencyCheckRequired = true;
		}

	}
	/// <summary>
	/// Overrides any inspector value of the consumable count, sets the versioning flags and starts
	/// the social SDK, all before base.Awake. After that the screen is kept from sleeping for the
	/// whole session.
	/// </summary>
	protected override void Awake()
	{
		TBBActiveConsumableCount = 5;
		InitGameVersioning();
		m_ResultScreenObjectives = new List<ResultScreenObjectives>();
		FacebookController.Instance.FBInit();
		FacebookController.Instance.LogAppLaunched();

		base.Awake();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	/// <summary>
	/// Drops the profile, mission, energy, offer, inbox and matchmaking references so the next load
	/// rebuilds them. Clearing m_PVPmatchmakingalgorithm matters because AfterPlayerProfileLoaded
	/// returns at once while it is set. m_gameData, m_dataWarehouse and the achievement manager are
	/// kept.
	/// </summary>
	public void ResetGame()
	{
		m_playerProfile = null;
		
		//reset mission selection data
		m_CurrentSelectedMission = null;
		
		//replay a mission option
		lastplayedMissionScene = null;
		
		//reset drones system
		m_EnergySystemManager = null;
		
		//reset playmaker vars
		m_isPVEMissionWon = false;

		//replay a mission reset
		lastplayedMissionScene = null;
		lastmissionState = MissionManagerScript.MissionState.Invalid;
		
		//reset consumable in gameplay
		m_equippedConsumables = null;
		m_lastCompleteObjective = null;

		m_inboxSystemMgr = null;
		m_oneTimeOfrMgr = null;
		m_itemCollection = null;
		m_PVPmatchmakingalgorithm = null;
	}

	void InitializeAsyncController()
	{
	}

	void StartPollingNotification()
	{
		RG_AsyncMultiplayer.Instance.StartPollingNotifications(120, null);
	}

	/// <summary>
	/// Stores the token from push registration for the async backend. It is subscribed in OnEnable
	/// and removed in OnDisable, so a disabled manager gets no callbacks.
	/// </summary>
	private void onPushNotificationRegistration(string deviceToken)
	{
		AsyncController.DeviceToken = deviceToken;
	}
	
	private void OnEnable()
	{
		RGPushNotification.onPushNotificationRegistration += onPushNotificationRegistration;

	}

	private void OnDisable()
	{
		RGPushNotification.onPushNotificationRegistration -= onPushNotificationRegistration;
	}

	/// <summary>
	/// Startup step called from DataWarehouseReady. The pricing coroutine is started but not waited
	/// for, so everything after it runs while prices load. At the end, a remote FORCE_GAME_UPDATE
	/// of 1 sends control through CallBackGameUpdateRecieved; any other value loads the profile
	/// directly. Both branches reach LoadGameDataFromPrefs unless an update popup is shown.
	/// </summary>
	private void InitializeSDKs()
	{
		ZalreLiaLogs.Log("RGPLUGIN: Intializing sdk");
		StartCoroutine(LoadPriceOnline());
		ZalreLiaLogs.Log("RGPLUGIN : isPricingToolInitialized Done");
		ZalreLiaLogs.Log("RGPLUGIN : RegisterRGPushNotification _start");
		PluginsManager.RegisterRGPushNotification();

		// Local notifications are initialised only when that system is enabled.
		if(LocalPushNotificationManager.Instance.isLPNEnable)
		{
			LocalPushNotificationManager.Instance.Init();
		}
		ZalreLiaLogs.Log("RGPLUGIN : RegisterRGPushNotification _end");

		m_inboxSystemMgr = new InboxSystemManager();
		m_inboxSystemMgr.Initialize();
		ZalreLiaLogs.Log("RGPLUGIN : m_inboxSystemMgr.Initialize()");

		m_oneTimeOfrMgr = new OneTimeOfrManager();
		m_oneTimeOfrMgr.Initialise();
		ZalreLiaLogs.Log("RGPLUGIN : m_oneTimeOfrMgr.Initialise()");

		m_exclsvItemManager = new ExclusiveItemDataManager();
		m_exclsvItemManager.GetExclusiveItems();
		ZalreLiaLogs.Log("RGPLUGIN :  m_exclsvItemManager.GetExclusiveItems()");

		m_tierRewardMgr = new TierRewardManager();
		m_tierRewardMgr.Initialise();
		ZalreLiaLogs.Log("RGPLUGIN :  m_tierRewardMgr.Initialise()");

		SDKController.Initialize();
		ZalreLiaLogs.Log("RGPLUGIN : SDKController.Initialize()");
		RefreshOnlineLocalizationData();

		ZalreLiaLogs.Log("RGPLUGIN : RefreshOnlineLocalizationData finish");
		
		// Defaults to 0, so a missing or empty remote value skips the update check.
		isForceGameUpdateEnable = "0";
		if (!string.IsNullOrEmpty(PluginsManager.GetVariableValue("FORCE_GAME_UPDATE")))
		{
			isForceGameUpdateEnable = PluginsManager.GetVariableValue("FORCE_GAME_UPDATE");
			ZalreLiaLogs.Log("RGPLUGIN : isForceGameUpdateEnable" + isForceGameUpdateEnable);
		}
		ZalreLiaLogs.Log("RGPLUGIN Is force update val : " + isForceGameUpdateEnable);

		if (isForceGameUpdateEnable == "1")
		{
			ZalreLiaLogs.Log("RGPLUGIN RGGameUpdateManager.CheckForGameUpdate()");
			// The update check returns its result synchronously here. It is kept in the static
			// field so the popup's skip handler can read it later.
			m_SavedAppStoreData = RGGameUpdateManager.CheckForGameUpdate();
			ZalreLiaLogs.Log("RGPLUGIN RGGameUpdateManager.CheckForGameUpdate() end");
			CallBackGameUpdateRecieved(m_SavedAppStoreData);
			ZalreLiaLogs.Log("RGPLUGIN CallBackGameUpdateRecieved(m_SavedAppStoreData) finished");
		}
		else
		{
			ZalreLiaLogs.Log("RGPLUGIN : SDKINit");
			LoadGameDataFromPrefs();
		}
	}

	/// <summary>
	/// Waits in two phases, each polled every half second of real time so a zero timeScale does not
	/// stall it. The first phase waits for PricingTool.Initialize to report ready, the second for
	/// the modified pricing list. Only after both does it ask the IAP manager for backend gold
	/// rewards. If either callback never fires, the coroutine keeps waiting.
	/// </summary>
	IEnumerator LoadPriceOnline()
	{
		ZalreLiaLogs.Log("RGPLUGIN : LoadPriceOnline");
		bool isPricingToolInitialized = false;
		
		ZalreLia.PricingTool.PricingTool.Initialize((pricingItems) =>
		{
			isPricingToolInitialized = true;
			ZalreLiaLogs.Log("RGPLUGIN : isPricingToolInitialized :" + isPricingToolInitialized);
		});

		while (!isPricingToolInitialized)
		{
			yield return new WaitForSecondsRealtime(0.5f);
		}


		// The unmodified items are published first, so readers see the base list until the
		// modified one replaces it.
		ItemCollection = ZalreLia.PricingTool.PricingTool.GetItems();

        StartCoroutine(PricingToolWrapper.GetModifiedPricingList(ItemCollection, (ModifiedItems) =>
		{
			ZalreLiaLogs.Log("GetModifiedPricingList()->>modified pricing list is done..!" + ModifiedItems);

            isPricingListModified = true;

            ItemCollection = ModifiedItems;
		}));

		while (!isPricingListModified)
		{
			yield return new WaitForSecondsRealtime(0.5f);
		}

		UnibillIAPManager.Instance.GetBackendIAPRewardGoldCurrencies();
	}

	/// <summary>
	/// Chooses among four outcomes. Null data, or no version change, marks the check done and loads
	/// the profile; a forced flag without a version change also takes that path. A forced update
	/// with a changed version shows the popup with its flag true and does not load. An optional
	/// update with a changed version loads directly if this app version was declined earlier;
	/// otherwise it shows the popup with its flag false.
	/// </summary>
	void CallBackGameUpdateRecieved(GameUpdateConfigData a_forceUpdateData)
	{			
		ZalreLiaLogs.Log("forceUpdate ++++++++++++++++++++ APP STORE DATA ++" + a_forceUpdateData);
		if (a_forceUpdateData != null)
		{
			if (a_forceUpdateData.IsForceUpdate && a_forceUpdateData.IsVersionChanged){
				
				//Force Update
				ZalreLiaLogs.Log("forceUpdate ++++++++++++++++++++++++++  Force Update Available +++++++++++++++++++++++");
				ForceUpdatePopup popup = (ForceUpdatePopup)PopupController.Instance.ActivatePopup("ForceUpdatePopup", null);
				popup.SetPopUpInformation("key_forceupdatetitle", "key_forceupdatemsg", true,PopupButtonPressed);
				
			} else if (!a_forceUpdateData.IsForceUpdate && a_forceUpdateData.IsVersionChanged)
			{
				ZalreLiaLogs.Log("forceUpdate ++++++++++++++++++++++++++++ a_forceUpdateData.IsForceUpdate +++++++++++++++++++++++" + a_forceUpdateData.IsForceUpdate);
				ZalreLiaLogs.Log("forceUpdate ++++++++++++++++++++++++++++ a_forceUpdateData.IsVersionChanged +++++++++++++++++++++++" + a_forceUpdateData.IsVersionChanged);
				ZalreLiaLogs.Log("forceUpdate ++++++++++++++++++++++++++++ DataSaveUtility.Instance.GetSavedGameVersion() +++++++++++++++++++++++" + DataSaveUtility.Instance.GetSavedGameVersion());
				ZalreLiaLogs.Log("forceUpdate ++++++++++++++++++++++++++++ a_forceUpdateData.NewVersion +++++++++++++++++++++++" + a_forceUpdateData.NewVersion);

				//Force Update
				if(DataSaveUtility.Instance.GetSavedGameVersion().Equals(Application.version)){
					m_GameUpdateCheckCompleted = true;
					LoadGameDataFromPrefs();
				}else{
					ZalreLiaLogs.Log("forceUpdate ++++++++++++++++++++++++++ Version Update Available ++++++++++++++++++++++");
					ForceUpdatePopup popup = (ForceUpdatePopup)PopupController.Instance.ActivatePopup("ForceUpdatePopup", null);
					popup.SetPopUpInformation("key_forceupdatetitle", "key_forceupdatemsg", false, PopupButtonPressed);
				}
				
			} else 
			{
				ZalreLiaLogs.Log("forceUpdate ++++++++++++++++++++++++++++ Update Not Available +++++++++++++++++++++++");
				m_GameUpdateCheckCompleted = true;
				LoadGameDataFromPrefs();
			}
		}else
		{
			m_GameUpdateCheckCompleted = true;
			LoadGameDataFromPrefs();
		}
	}
	
	/// <summary>
	/// Routes the update popup's buttons; unknown names do nothing. key_update and ok open the
	/// store without loading the game, and key_quit closes the popup and quits. key_skip closes the
	/// popup and always continues to LoadGameDataFromPrefs. When the version changed and
	/// isPrefranceOn is true, it also saves Application.version, which makes the next
	/// optional-update check in CallBackGameUpdateRecieved skip the popup.
	/// </summary>
	void PopupButtonPressed(string buttonName,bool isPrefranceOn=false)
	{
		switch (buttonName)
		{
		case "key_update":
			Debug.Log("Open App Store");
			RGGameUpdateManager.OpenAppStore();    
			break;
		case "key_skip":
			
			PopupController.Instance.DeactivatePopup();
			if(m_SavedAppStoreData !=null){
				if (m_SavedAppStoreData.IsVersionChanged && isPrefranceOn)
				{
					ZalreLiaLogs.Log("forceUpdate ++++++++++++++++++++++++++ m_SavedAppStoreData.IsVersionChanged ++++++++++++++++++++++" + m_SavedAppStoreData.IsVersionChanged);
					ZalreLiaLogs.Log("forceUpdate ++++++++++++++++++++++++++isPrefranceOn ++++++++++++++++++++++" + isPrefranceOn);
					
					ZalreLiaLogs.LogError("YesResponse");
					DataSaveUtility.Instance.SaveCurrentGameVersion(Application.version);
				}
				else{
					ZalreLiaLogs.Log("Version not Changed");
				}
			}
			else{
				ZalreLiaLogs.Log("App store data is null");
			}
			ZalreLiaLogs.Log("RGPLUGIN _SKIP");
			LoadGameDataFromPrefs();
			break;
		case "ok":
			RGGameUpdateManager.OpenAppStore(); 
			break;
		case "key_quit":
			PopupController.Instance.DeactivatePopup();
			Application.Quit();
			break;
		}
	}

	public void StartTierAssetDownloading(int Priority)
	{
	}

	/// <summary>
	/// Every exit of LoadGame that doesn't open the tutorial scene ends here and loads the MainUI
	/// scene directly.
	/// </summary>
	public void CheckTierAssetBundleAtLaunch()
	{
		Application.LoadLevel("MainUI");
	}

	/// <summary>
	/// Updates the I2 sources, then merges a CSV from the plugin file store, falling back to the
	/// bundled resource when that comes back null or empty. Windows line endings become plain
	/// newlines before import. Each non-null source merges the CSV and relocalizes all text. The
	/// first source that reports errors stops the loop, so later sources are not updated.
	/// </summary>
	private void RefreshOnlineLocalizationData()
	{

		ZalreLiaLogs.Log("RGPLUGIN : LocalizationManager.UpdateSources start ");
		I2.Loc.LocalizationManager.UpdateSources();
		ZalreLiaLogs.Log("RGPLUGIN : LocalizationManager.UpdateSources end ");

		ZalreLiaLogs.Log("RGPLUGIN : RefreshOnlineLocalizationData");
		string CSVstring = string.Empty;

		CSVstring = PluginsManager.GetFileData("LocalizationData/LocalizationCSV.csv");
		ZalreLiaLogs.Log("RGPLUGIN : CSVstring" + CSVstring);

		if (string.IsNullOrEmpty(CSVstring))
		{
			// Bundled copy used when no remote CSV is available.
			CSVstring = (Utils.UtilityClass.Load("SeldeTroData/game_variable_api_files/cdn_files/LocalizationData/LocalizationCSV", typeof(TextAsset)) as TextAsset).text;
			ZalreLiaLogs.Log("RGPLUGIN : CSVstring if null" + CSVstring);
		}

		CSVstring = CSVstring.Replace("\r\n", "\n");

		foreach (I2.Loc.LanguageSource I2Source in I2.Loc.LocalizationManager.Sources)
		{
			if (I2Source != null)
			{
				string errors = I2Source.Import_CSV(string.Empty, CSVstring, I2.Loc.eSpreadsheetUpdateMode.Merge, ',');

				if (!string.IsNullOrEmpty(errors))
				{
					ZalreLiaLogs.Log("RGPLUGIN : LocalizationManager.Sources" + errors);
					break;
				}

				I2.Loc.LocalizationManager.LocalizeAll(false);
				ZalreLiaLogs.Log("RGPLUGIN $$$$ RefreshOnlineLocalizationData LocalizeAll Text");
			}
		}
	}
	
	/// <summary>
	/// Entry point of the startup chain. It loads DataWarehouse_GM and refreshes weapon data. The
	/// game data, rating and achievement managers are created only if absent, so a repeat call
	/// keeps existing ones. InitializeSDKs runs before the IAP and energy managers are set up, and
	/// it may already load the profile synchronously. Last, the PVP count is read and a dummy
	/// profile is built from embedded compressed data.
	/// </summary>
	public void DataWarehouseReady()
	{
		ZalreLiaLogs.Log("RGPLUGIN : DataWarehouseReady");
		string asset = "DataWarehouse_GM";
		// Loaded from Resources; if it is missing, the weapon refresh is skipped but the later
		// steps still run.
		m_dataWarehouse = (WarehouseData) Resources.Load("GameData/" + asset, typeof(WarehouseData));
		if (null != m_dataWarehouse)
		{
			ZalreLiaLogs.Log("RGPLUGIN : WeaponDataManager");
			m_dataWarehouse.WeaponDataManager.RefreshWeaponData();
		}

		if (m_gameData == null)
		{
			ZalreLiaLogs.Log("RGPLUGIN : LoadData_before");
			m_gameData = new GameDataManager();
			m_gameData.LoadData();
			ZalreLiaLogs.Log("RGPLUGIN : LoadData_after");
		}
		
		if (m_AppRatingManager == null)
		{
			ZalreLiaLogs.Log("RGPLUGIN : m_AppRatingManager_before");
			m_AppRatingManager = new AppRatingLikeUsManager("Rate");
			m_AppRatingManager.SessionStart(true);
			ZalreLiaLogs.Log("RGPLUGIN : m_AppRatingManager_after");
		}
		if (m_AppLikeUsManager == null)
		{
			m_AppLikeUsManager = new AppRatingLikeUsManager("FacebookLike");
			m_AppLikeUsManager.SessionStart(true);
		}

		m_equippedConsumables = new List<TypeInfoScript.ConsumableType>();
		
		// Keeps this object, and the managers it holds, alive across scene loads such as MainUI.
		DontDestroyOnLoad(this);
		if (m_achManager == null)
		{
			m_achManager = new AchievementManager();
		}

		ZalreLiaLogs.Log("RGPLUGIN : InitializeSDKs_before");
		InitializeSDKs();
		ZalreLiaLogs.Log("RGPLUGIN : InitializeSDKs_After");

        // m_unibillIAPManager is an inspector reference and must be assigned.
        m_unibillIAPManager.Init();
		ZalreLiaLogs.Log("RGPLUGIN : m_unibillIAPManager");

		if (m_EnergySystemManager == null)
		{
			m_EnergySystemManager = new DronesEnergySystemManager();
		}
        PVPPlayedCount = DataSaveUtility.Instance.GetInt("pvpcount");
		
		// The dummy profile is decompressed from the embedded string into a PlayerProfile.
		m_DummyProfile = AsyncController.DecompressDataObject<PlayerProfile>("eJztV1lP20AQ/i95jlBsSqB5CykFhNNGCZeEomhrT+NV1rvu7hpqofz3zh7xEcohHgpSkfLg+eb6Zjw7Wd93skV+mw+1hizXl4R1Br0uYgWPBWMQa0hOuQaEw16w8zno9/fDrvO5pLEWspwIyrXybhNGSpBHHOSy7Ax2a2imRbyCZKOxxhALLrLyIl9KkkBnYLhoCvKUJ/C7MwgsD6eM4NZwaEJngHE6R5sYi3ARdCwz4AnlSx91Zax4wdja6GIiJSZ4LGP4MGP4IONoEwMzhs9mTEBpKcrHc76oyi91lBfVqVIKLPGqL0ST16Wd+TAvytnW2ZiVgZ2Dy8mY6DgdkxWazSKctQIOcRR2cBiOfhU0zyE5GV5CSmNm++QfHZdbSBcpXaaGyEWTJMqTVuoKPk8lED0lGnV25HzA67wp+eoRGJceOi9zJLC3rnlFT/Ji4u7f0frUoHUFJBccD9/Nfcc9uyzZchEsuJAZnue/JHSmnpcyJQ0Zq8Ubw3L7N19XBb3WfVw6T1dHsO62SceEc8HfP/Fwm7g0q02/f+IH28QzqhRl8P6ZB/31vJ76EY58kZEfzERw6+X7HYfEHxN3HN5+ebz9opj7xnysiY818f+sCTvyrR2BY49yoazs304XoYJrf1K31cHT6t7T6r1n3Pd2n9E32WFF7gr9jWSw2XcOca/HPZu9EhGlrZSMzSsT3O0RA3tgCqpg2m8d67e5HdaXwOvJMHPJscwp4SuX2Lic8p+Ea1meUfw2SJpbqIEcQ6bwus+AW/GrLmCmiXZtm8IdkcmokBJ4fXu8IuitDY1jSblXx6jfD3s99JpIyGiRWTw2fv2Dg7Bn+OCnSW0doHEVLaIZ1Zt+mRZcqOovwre52bEryh80zWkOhVIOc5n0iBVKVzfpXoWft67XPtpEiqUEpSKqtJ3EtlU7FgK2AZEQ+ckQV3hDjpxc87IaY9Wm6xw8PBJZjr2oBsIchrkdKRKv1KEolqm20B8S4peE");
	}

	/// <summary>
	/// Ensures the intel generator exists, loads menu music, starts level music when music is
	/// enabled, then loads MainUI.
	/// </summary>
	public void OnAsycSuccess()
	{
		if (m_intelGenerator == null)
		{
			m_intelGenerator = new IntelGenerator();
		}
        AudioController.Instance.LoadMenuMusic();

		if (GlobalManager.Get.m_gameData.MusicEnabled)
		{
            StartCoroutine(AudioController.Instance.PlayLevelMusic());
		}
		
		Application.LoadLevel("MainUI");
	}

    /// <summary>
    /// Guarded by the matchmaking object, which it creates near the end, so the body runs once per
    /// session or per ResetGame. It needs m_playerProfile and m_currentEquippedVehicle to be set.
    /// It fills the in-game vehicle and a weapon snapshot, links intel generation, refreshes
    /// loadouts, initialises the energy system, schedules notifications and sends the time-played
    /// event. It then applies m_skipFtue, and for players without a completed tutorial it spawns
    /// the tutorial manager.
    /// </summary>
    public void AfterPlayerProfileLoaded()
    {
        if (m_PVPmatchmakingalgorithm != null)
        {
            return;
        }
        // Uses the last used type, so right after SetDefaultDataForPlayer this is the HA vehicle.
        m_inGamePlayerVehicle = GetPlayerEquippedVehicleByType(GetLastUsedVehicleType());
        m_inGamePlayerWeapons = new List<WeaponData>(GetCurrentEquippedWeapons());

        ZalreLiaLogs.Log("RGPLUGIN :OFFLINE :Step 1 Exec Success");

        if (m_intelGenerator != null)
        {
            m_intelGenerator.IsWakingUp = true;
            m_intelGenerator.RegisterTimer(false);
            // Generated intel flows into AddUncollectedIntel, which caps it at the economy
            // upgrade's limit.
            m_intelGenerator.m_intelDelegate += AddUncollectedIntel;
        }
        ZalreLiaLogs.Log("RGPLUGIN :OFFLINE :Step 2 Exec Success");
        
        //generating player profile
        m_currentSeledtedTier = m_playerProfile.CurrentTierIndex;
        // Rebuilds vehicle then weapons, so m_currentVehicleEquippedWeaponsData matches the last
        // used vehicle.
        RefreshVehicleWeaponLoadout();
        ZalreLiaLogs.Log("RGPLUGIN :OFFLINE :Step 3 Exec Success");
        
        if (m_EnergySystemManager != null)
        {
            m_EnergySystemManager.Initialise();
        }

        m_PVPmatchmakingalgorithm = new PVPMatchMakingAlgorithm();
        ZalreLiaLogs.Log("RGPLUGIN: OFFLINE :Step 4 Exec Success");
        
        if(LocalPushNotificationManager.Instance.isLPNEnable)
        {
            LocalPushNotificationManager.Instance.SetFirstLaunchLocalPushNotification();
        }

        SendRGATimePlayedOnGameLaunch();

        ZalreLiaLogs.Log("RGPLUGIN :OFFLINE :Step 5 Exec Success");
        // With m_skipFtue, the tutorial flags are saved as completed and the three FTUE missions
        // are marked complete in their tiers. Each UnlockTiersNextClusterForPlayer(1) call
        // re-checks tier 1's now-current cluster, so up to three clusters open in turn if their
        // progression missions are all complete.
        if (m_skipFtue)
        {
            // ftue completed
            m_playerProfile.PlayerData.CurrentFtueState.state = TutorialManager.TutorialState.TUTORIAL_COMPLETED;
            GlobalManager.Get.m_playerProfile.PlayerData.TutorialCompleted = true;
            GlobalManager.Get.m_playerProfile.PlayerData.IsPvpFtueVisited = true;
            GlobalManager.Get.m_playerProfile.PlayerData.IsBaseVisited = true;
            GlobalManager.Get.m_playerProfile.SavePlayerFTUEState();
			
            // ftue mission completed
            MissionData data = GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetMissionForKey("ftue_1");
            GlobalManager.Get.AddCompletedMissionsOfPlayer(data, GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetTierIndexForMission(data.Key));

            data = GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetMissionForKey("ftue_2");
            GlobalManager.Get.AddCompletedMissionsOfPlayer(data, GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetTierIndexForMission(data.Key));

            data = GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetMissionForKey("ftue_3");
            GlobalManager.Get.AddCompletedMissionsOfPlayer(data, GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetTierIndexForMission(data.Key));

            //unlock next cluster
            GlobalManager.Get.UnlockTiersNextClusterForPlayer(1);
            GlobalManager.Get.UnlockTiersNextClusterForPlayer(1);
            GlobalManager.Get.UnlockTiersNextClusterForPlayer(1);
        }
        ZalreLiaLogs.Log("RGPLUGIN :OFFLINE :Step 6 Exec Success");
        // instantiate tutorial manager
        if (!GlobalManager.Get.m_playerProfile.PlayerData.TutorialCompleted)
        {			
			//setting the last used vehicle before going for tutorial to avoid defaulting to HA
			//set the available HA/LA
			GlobalManager.Get.SetEquippedHAORLAVehicle(GlobalManager.Get.m_playerProfile.EquippedHAVehicle.VehicleKey, eVehicleType.HIGHALTITUDE);
			
			// player profile create fix
			Instantiate(tutorialManagerprefab);
			// The HA vehicle was equipped just above, which also makes HA the last used type
			// before the tutorial starts. The spawned manager is read back through its singleton;
			// before FTUE_COMPLETE the last mission state becomes InProgress.
			if (SingletonManager<TutorialManager>.Get.CurrentState() < TutorialManager.TutorialState.FTUE_COMPLETE)
			{
				lastmissionState = MissionManagerScript.MissionState.InProgress;
			}
		}

		// Created lazily; SaveAllData skips it while it is null.
		if (m_notificationManager == null)
		{
			m_notificationManager = new NotificationManager();
		}


		
		ZalreLiaLogs.Log("RGPLUGIN :OFFLINE :*************************CureentLEVEL:" + GlobalManager.Get.m_playerProfile.PlayerData.Level);
		ZalreLiaLogs.Log("RGPLUGIN :OFFLINE :*************************CureentXP:" + GlobalManager.Get.m_playerProfile.PlayerData.XPAmount);
	}


	/// <summary>
	/// Drives the async timer manager every frame when both it and AsyncController exist.
	/// </summary>
	private void Update()
	{
		if (AsyncController.Instance != null)
		{
			if (AsyncController.Instance.m_timeManager != null)
			{
				AsyncController.Instance.m_timeManager.Update();
			}
		}

		if (Input.GetKeyUp(KeyCode.A))
		{
			m_oneTimeOfrMgr.CheckIfOneTimeOfferIsValidTEST();
		}
	}

	public void SetMissionWonOrLoss(bool _wonOrLoss)
	{
		m_isPVEMissionWon = _wonOrLoss;
	}

	/// <summary>
	/// Grants three of each of six consumables once. SetDefaultDataForPlayer stores no under
	/// DefaultConsumableGiven; this method flips it to yes before adding, so later calls do
	/// nothing. Any other stored value, including an empty one, also gives nothing.
	/// </summary>
	public void GiveDefaultConsumable()
	{
		if (DataSaveUtility.Instance.GetString("DefaultConsumableGiven").Equals("no"))
		{
			DataSaveUtility.Instance.SetString("DefaultConsumableGiven", "yes");

			m_playerProfile.AddConsumables(TypeInfoScript.ConsumableType.LA_MISSILESTRIKE, 3);
			m_playerProfile.AddConsumables(TypeInfoScript.ConsumableType.LA_MGDAMAGE, 3);
			m_playerProfile.AddConsumables(TypeInfoScript.ConsumableType.LA_ROCKETDAMAGE, 3);
			m_playerProfile.AddConsumables(TypeInfoScript.ConsumableType.HA_MISSILEDAMAGE, 3);
			m_playerProfile.AddConsumables(TypeInfoScript.ConsumableType.HA_AIRSTRIKE, 3);
			m_playerProfile.AddConsumables(TypeInfoScript.ConsumableType.HA_RAPIDCANNON, 3);
		}
	}
	void SetDefaultResolution()
	{
		m_gameData.ResolutionScale = ResolutionManager.xScaleFactorAndroid;
	}

	/// <summary>
	/// Maps shader LOD 200, 300 and 500 to quality settings 1, 2 and 3. Any other LOD leaves the
	/// stored quality unchanged.
	/// </summary>
	void SetDefaultQuality()
	{
		switch (QualityLevel.m_iShaderLODLevel)
		{
		case 200:
			m_gameData.QualitySetting = 1;
			break;
		case 300:
			m_gameData.QualitySetting = 2;
			break;
		case 500:
			m_gameData.QualitySetting = 3;
			break;
		}
	}

	public void SetDefaultResolutionAndQuality()
	{
		SetDefaultResolution();
		SetDefaultQuality();
	}

	/// <summary>
	/// Builds a new player's starting state; it expects a freshly created m_playerProfile and a
	/// loaded m_dataWarehouse. Weapons are added and equipped before vehicles are equipped, because
	/// equipping a vehicle refreshes the weapon loadout from the equipped weapons. LA is equipped
	/// before HA, so HIGHALTITUDE ends as the last used vehicle type.
	/// </summary>
	public void SetDefaultDataForPlayer()
	{
		ZalreLiaLogs.Log("RGPLUGIN :OFFLINE :SetDefaultDataForPlayer");
		// Clears the local-modification flag that OnMissionEnd checks before pushing data to the
		// server.
		PlayerPrefs.SetInt("SS2GA.HAS_LOCAL_MODIFICATIONS", 0);

		// Opens tier 1 at cluster 1.
		UnlockTriersForPlayer(new Dictionary<int, int> { { 1, 1 } });
	
		SetDefaultPlayerWeapons(new List<string>
		{
			"mg_1_normal",
			"cannon_1_normal",
			"rocket_1_normal",
			"missile_1_normal"
		});
		
		SetDefaultPlayerVehicles(new List<string>
		{
			"veh_high1",
			"veh_low1"
		});
		
		SetEquippedHAORLAVehicle("veh_low1", eVehicleType.LOWALITITUDE);
		SetEquippedHAORLAVehicle("veh_high1", eVehicleType.HIGHALTITUDE);
		
		// Each PVP base part starts at tier 1, level 0, using its _1_0 data entry.
		m_playerProfile.SetEconomyData(1, 0, m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor("EconomyUp_1_0"));
		m_playerProfile.SetShieldData(1, 0, m_dataWarehouse.PvPProgressionManager.GetShieldDataFor("ShieldUp_1_0"));
		m_playerProfile.SetCarrierData(1, 0, m_dataWarehouse.PvPProgressionManager.GetCarrierDataFor("CarrierUp_1_0"));
		m_playerProfile.SetDestroyerData(1, 0, m_dataWarehouse.PvPProgressionManager.GetDestroyerDataFor("DestroyerUp_1_0"));
		
		// After this, GetIsFirstGame returns false, and GiveDefaultConsumable will grant its
		// one-time consumables.
		DataSaveUtility.Instance.SetString(IsFirstGame, "no");
		DataSaveUtility.Instance.SetString("DefaultConsumableGiven", "no");

		m_gameData.LowQualityWarning = false;
		SetDefaultResolutionAndQuality();

		m_gameData.DragSensitivity = 2;
		m_gameData.FireBtnPlacement = 1;
		m_playerProfile.m_PlayerEnergy = 3;
		m_playerProfile.m_pvpAttemptVal = 0;
		SetDefaultCurrency();
	}

	/// <summary>
	/// The starting wallet uses remote variables when they are set. Otherwise it gets 1000 grind, 0
	/// intel and 5 premium, plus 200 uncollected intel. A set but non-numeric value makes
	/// Int32.Parse throw. The amounts pass through AddCurrency, so starting intel is capped by the
	/// vault capacity of the economy upgrade set just before.
	/// </summary>
	void SetDefaultCurrency()
	{
		CurrencyHolder TempCurrency = new CurrencyHolder();

		if (!string.IsNullOrEmpty(PluginsManager.GetVariableValue("Default_GrindCurrency")))
		{
			TempCurrency.GrindCurrency =
				Int32.Parse(PluginsManager.GetVariableValue("Default_GrindCurrency"));
		}
		else
		{
			TempCurrency.GrindCurrency = 1000;
		}

		if (!string.IsNullOrEmpty(PluginsManager.GetVariableValue("Default_IntelCurrency")))
		{
			TempCurrency.IntelCurrency = Int32.Parse(PluginsManager.GetVariableValue("Default_IntelCurrency"));
		}
		else
		{
			TempCurrency.IntelCurrency = 0;
		}

		if (!string.IsNullOrEmpty(PluginsManager.GetVariableValue("Default_PremiumCurrency")))
		{
			TempCurrency.PremiumCurrecny = Int32.Parse(PluginsManager.GetVariableValue("Default_PremiumCurrency"));
		}
		else
		{
			TempCurrency.PremiumCurrecny = 5;
		}

		if (!string.IsNullOrEmpty(PluginsManager.GetVariableValue("Default_UncollectedIntel")))
		{
			m_playerProfile.m_uncollectedIntel =
				Int32.Parse(PluginsManager.GetVariableValue("Default_UncollectedIntel"));
		}
		else
		{
			m_playerProfile.m_uncollectedIntel = 200f;
		}

		AddCurrency(TempCurrency);
	}

	/// <summary>
	/// Looks up each key in the warehouse and adds it to the inventory; nothing is equipped here.
	/// </summary>
	void SetDefaultPlayerVehicles(List<string> _vehiclekeys)
	{
		foreach (string vehicleKey in _vehiclekeys)
		{
			AddVehicleToInventory(vehicleKey);
		}
	}

	void AddWeaponToInventory(string _weaponKey)
	{
		m_playerProfile.AddWeaponToInventory(m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_weaponKey));
	}

	void AddVehicleToInventory(string _vehicleKey)
	{
		m_playerProfile.AddVehicleToInventory(m_dataWarehouse.VehicleDataManager.GetVehicleForKey(_vehicleKey));
	}

	/// <summary>
	/// Adds and equips each key in list order. Does nothing when no profile exists yet.
	/// </summary>
	public void SetDefaultPlayerWeapons(List<string> _weaponKeys)
	{
		if (m_playerProfile != null)
		{
			foreach (string weaponKey in _weaponKeys)
			{
				Debug.Log("Weapon added to player inventory : "+weaponKey);
				AddWeaponToInventory(weaponKey);
				SetEquippedWeapon(weaponKey);
			}
		}
	}

	/// <summary>
	/// Schedules SaveDataToServer after 60 seconds through Invoke by method name, so renaming that
	/// method silently stops the save.
	/// </summary>
	public void InvokeSaveDataTOServer()
	{
		Invoke("SaveDataToServer", 60.0f);
	}

	public void SaveDataToServer()
	{
		AsyncController.Instance.UpdatePlayerGameData();
	}

	/// <summary>
	/// Recomputes the level from total XP and saves it whenever it differs, so a lower computed
	/// level also returns true. Example: XP that maps to level 5 with a stored level 4 sets level
	/// 5, saves and returns true.
	/// </summary>
	public bool CheckAndTriggerLevelUp()
	{
		int newLevelEvaluated =
			m_dataWarehouse.PlayerDataManager.GetLevelForXP(m_playerProfile.PlayerData.XPAmount);

		if (m_playerProfile.PlayerData.Level != newLevelEvaluated)
		{
			m_playerProfile.PlayerData.Level = newLevelEvaluated;
			m_playerProfile.SavePlayerLevelData();
			return true;
		}

		return false;
	}

	/// <summary>
	/// True when IsFirstGame is empty, null or yes; m_shouldShowFTUE is set to the same result.
	/// LoadGameDataFromPrefs also needs zero stored XP before it treats the player as new.
	/// </summary>
	public bool GetIsFirstGame()
	{
		ZalreLiaLogs.Log("US: FirstGame="+DataSaveUtility.Instance.GetString(IsFirstGame));
		if (DataSaveUtility.Instance.GetString(IsFirstGame).Equals(string.Empty) ||
		    DataSaveUtility.Instance.GetString(IsFirstGame).Equals(null) ||
		    DataSaveUtility.Instance.GetString(IsFirstGame).Equals("yes"))
		{
			m_shouldShowFTUE = true;
			return true;
		}

		m_shouldShowFTUE = false;
		return false;
	}

	public void ToggleMusic()
	{
		GlobalManager.Get.m_gameData.MusicEnabled = !GlobalManager.Get.m_gameData.MusicEnabled;
	}

	/// <summary>
	/// Flips the setting in m_gameData and returns the new value.
	/// </summary>
	public bool ToggleSound()
	{
		GlobalManager.Get.m_gameData.SfxEnabled = !GlobalManager.Get.m_gameData.SfxEnabled;
		return (GlobalManager.Get.m_gameData.SfxEnabled);
	}

	public bool ToggleVideoShare()
	{
		GlobalManager.Get.m_gameData.VideoShare = !GlobalManager.Get.m_gameData.VideoShare;
		return (GlobalManager.Get.m_gameData.VideoShare);
	}
	
	/// <summary>
	/// Clears and refills the shared m_currentVehicleEquippedWeaponsData in slot order and returns
	/// that same list instance. For each slot of m_currentEquippedVehicle, the profile's equipped
	/// weapon of the slot's type is looked up with its upgrades. A slot whose lookup throws is left
	/// out, so the list can be shorter than the slot count.
	/// </summary>
	public List<WeaponData> GetCurrentEquippedWeapons()
	{
        m_currentVehicleEquippedWeaponsData.Clear();

		List<WeaponSlotData> vehicleWeaponSlots = m_currentEquippedVehicle.WeaponsSlots;
		
		foreach (WeaponSlotData weaponSlot in vehicleWeaponSlots)
		{
			string weaponKey = null;
			if (m_playerProfile.GetEquippedWeaponOfType(weaponSlot.MyWeaponType) != null)
			{
				weaponKey = m_playerProfile.GetEquippedWeaponOfType(weaponSlot.MyWeaponType).WeaponKey;
			}

			try
			{
				WeaponData weaponData =
					m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(weaponKey,
						m_playerProfile.GetWeaponLoadoutForKey(weaponKey).WeaponUpgrades.AllUpgrades);
				m_currentVehicleEquippedWeaponsData.Add(weaponData);
			}
			catch (Exception)
			{
			}
		}
		return m_currentVehicleEquippedWeaponsData;
	}
	
	
	/// <summary>
	/// HIGHALTITUDE uses the equipped HA vehicle and any other type the equipped LA vehicle, each
	/// with its upgrade key applied.
	/// </summary>
	public VehicleData GetPlayerEquippedVehicleByType(eVehicleType _vehicleType)
	{
		if (_vehicleType == eVehicleType.HIGHALTITUDE)
		{
			return
				m_dataWarehouse.VehicleDataManager.GetVehicleWithUpgrade(
					m_playerProfile.EquippedHAVehicle.VehicleKey,
					m_playerProfile.EquippedHAVehicle.UpgradeKey);
		}
		else
		{
			return
				m_dataWarehouse.VehicleDataManager.GetVehicleWithUpgrade(
					m_playerProfile.EquippedLAVehicle.VehicleKey,
					m_playerProfile.EquippedLAVehicle.UpgradeKey);
		}
	}

	/// <summary>
	/// Builds a new list over all equipped weapons, not limited to a vehicle's slots, and skips
	/// lookups that return null.
	/// </summary>
	public List<WeaponData> GetEquippedWeaponsList()
	{
		List<WeaponData> equippedWeapons = new List<WeaponData>();

		foreach (WeaponLoadout weaponLoadout in m_playerProfile.EquippedWeapons)
		{
			WeaponData weaponData =
				m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(weaponLoadout.WeaponKey,
					weaponLoadout.WeaponUpgrades.AllUpgrades);

			if (weaponData != null)
			{
				equippedWeapons.Add(weaponData);
			}
		}

		return equippedWeapons;
	}

	/// <summary>
	/// Vehicle first, because the weapon refresh reads the slots of m_currentEquippedVehicle.
	/// </summary>
	public void RefreshVehicleWeaponLoadout()
	{
		RefreshVehicleLoadout();
		RefreshWeaponLoadout();
	}

	/// <summary>
	/// GetCurrentEquippedWeapons returns the same list it fills, so this assignment leaves the
	/// reference unchanged.
	/// </summary>
	public void RefreshWeaponLoadout()
	{
		m_currentVehicleEquippedWeaponsData = GetCurrentEquippedWeapons();
	}

	public void RefreshVehicleLoadout()
	{
        m_currentEquippedVehicle = GetPlayerEquippedVehicleByType(m_playerProfile.LastUsedVehicleType);
	}

	void SetEquippedWeapon(string _weaponKey)
	{
		m_playerProfile.SetEquippedWeapon(_weaponKey);
	}

	/// <summary>
	/// Equips the vehicle in its slot and makes that type the last used one. It then rebuilds the
	/// loadout and copies the weapons into m_inGamePlayerWeapons. A type other than HA or LA
	/// changes nothing in the profile but still refreshes the in-game vehicle and weapons.
	/// </summary>
	public void SetEquippedHAORLAVehicle(string _vehicleKey, eVehicleType _vehicleType)
	{
		if (_vehicleType == eVehicleType.HIGHALTITUDE)
		{
			m_playerProfile.SetEquippedVehicleHA(_vehicleKey);
			SetLastUsedVehicleType(eVehicleType.HIGHALTITUDE);
		}
		else if (_vehicleType == eVehicleType.LOWALITITUDE)
		{
			m_playerProfile.SetEquippedVehicleLA(_vehicleKey);
			SetLastUsedVehicleType(eVehicleType.LOWALITITUDE);
		}
		
		m_inGamePlayerVehicle = GetPlayerEquippedVehicleByType(_vehicleType);
		RefreshVehicleWeaponLoadout();
		
		m_inGamePlayerWeapons = new List<WeaponData>(m_currentVehicleEquippedWeaponsData);
	}

	public void SetInGamePlayerVehicle(eVehicleType _type)
	{
		m_inGamePlayerVehicle = GetPlayerEquippedVehicleByType(_type);
	}

	public void SetInGamePlayerWeapons()
	{
		RefreshVehicleWeaponLoadout();
		m_inGamePlayerWeapons = new List<WeaponData>(m_currentVehicleEquippedWeaponsData);
	}

	public void SetLastUsedVehicleType(eVehicleType _lastUsedVehicle)
	{
		m_playerProfile.LastUsedVehicleType = _lastUsedVehicle;
	}

	public eVehicleType GetLastUsedVehicleType()
	{
		return m_playerProfile.LastUsedVehicleType;
	}

	public List<TypeInfoScript.WeaponGroup> GetAllEquippedWeaponType()
	{
		List<TypeInfoScript.WeaponGroup> weaponTypes = new List<TypeInfoScript.WeaponGroup>();

		foreach (WeaponData data in m_currentVehicleEquippedWeaponsData)
		{
			weaponTypes.Add(data.MyType);
		}

		return weaponTypes;
	}

	/// <summary>
	/// Adds the vehicle's rating to the upgraded rating of the equipped weapon for each slot type
	/// that has one. Bomb and AMR slots are skipped unless _ignorePremiumWeapons is false. Example:
	/// vehicle 40, machinegun slot 15 and bomb slot 30 give 55 by default, or 85 when false is
	/// passed. A null vehicle gives 0.
	/// </summary>
	public int GetThreatRatingForLoadout(VehicleData _vehicle, bool _ignorePremiumWeapons = true)
	{
		int t_threatRating = 0;
		if (_vehicle != null)
		{
			t_threatRating += _vehicle.ThreatRating;
			for (int i = 0; i < _vehicle.WeaponsSlots.Count; i++)
			{
				if ((_vehicle.WeaponsSlots[i].MyWeaponType == TypeInfoScript.WeaponGroup.Bomb ||
				     _vehicle.WeaponsSlots[i].MyWeaponType == TypeInfoScript.WeaponGroup.AMR)
				    && _ignorePremiumWeapons)
				{
					continue;
				}
				if (m_playerProfile.GetEquippedWeaponOfType(_vehicle.WeaponsSlots[i].MyWeaponType) != null)
				{
					string weaponKey =
						m_playerProfile.GetEquippedWeaponOfType(_vehicle.WeaponsSlots[i].MyWeaponType).WeaponKey;
					t_threatRating +=
						m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(weaponKey,
							m_playerProfile.GetWeaponLoadoutForKey(weaponKey).WeaponUpgrades.AllUpgrades).
							ThreatRating;
				}
			}
		}

		return t_threatRating;
	}

	/// <summary>
	/// Takes the base vehicle data for the last used type, without its upgrade, then rates it with
	/// the equipped weapons.
	/// </summary>
	public int GetCurrentThreatRatingForLoadout()
	{
		VehicleData data;
		if (m_playerProfile.LastUsedVehicleType == eVehicleType.HIGHALTITUDE)
		{
			data = m_dataWarehouse.VehicleDataManager.GetVehicleForKey(m_playerProfile.EquippedHAVehicle.VehicleKey);
		}
		else
		{
			data = m_dataWarehouse.VehicleDataManager.GetVehicleForKey(m_playerProfile.EquippedLAVehicle.VehicleKey);
		}


		return GetThreatRatingForLoadout(data);
	}

	/// <summary>
	/// Rates only the economy part of the player's base, found by its upgrade key.
	/// </summary>
	public int GetPvpBaseThreatRating()
	{
		return
			m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(m_playerProfile.m_economyUpgrade.m_upgradeKey)
				.ThreatRating;
	}

	/// <summary>
	/// Gets the user PVP base threat rating.
	/// </summary>
	/// <param name="userprofile">Userprofile.</param>
	public int GetUserPVPBaseThreatRating(PlayerProfile userprofile)
	{
		return TotalUserBaseTR(m_dataWarehouse.PvPProgressionManager.UpgradeData, userprofile);
	}

	/// <summary>
	/// Gets the player pvpbase threat rating.
	/// </summary>
	/// <returns>The player pvpbase threat rating.</returns>
	public int GetPlayerPVPBaseThreatRating()
	{
		return TotalUserBaseTR(m_dataWarehouse.PvPProgressionManager.UpgradeData, m_playerProfile);
	}

	/// <summary>
	/// Totals the user pvpbase threat rating.
	/// </summary>
	/// <returns>The user pvpbase threat rating.</returns>
	/// <param name="userprofile">Userprofile.</param>
	public int TotalUserBaseTR(List<UpgradeTierData> tierlist, PlayerProfile userprofile)
	{
		// A null profile returns -1 as a marker. The tier comes from the carrier upgrade's tier
		// index, and tierlist must have an entry for it. The carrier, shield, destroyer and
		// economy levels are each rated against that one tier's level tables and summed.
		if (userprofile == null)
		{
			return -1;
		}

		UpgradeTierData currenttierdata = null;
		int usertiervalue = userprofile.m_carrierUpgrade.m_tierIndex;
		foreach (UpgradeTierData item in tierlist)
		{
			if (item.TierIndex == usertiervalue)
			{
				currenttierdata = item;
				break;
			}
		}

		int totalTR = 0;

		totalTR = PlayerCarrierUpgradeData.GetCarrierUpgradeThreatRating(currenttierdata.CarrierUpgradeLevels,
			userprofile.m_carrierUpgrade.m_upgradeLevel);
		totalTR += PlayerShieldUpgradeData.GetShieldUpgradeThreatRating(currenttierdata.ShieldUpgradeLevels,
			userprofile.m_shieldUpgradeData.m_upgradeLevel);
		totalTR += PlayerDestroyerUpgradeData.GetDestroyerUpgradeThreatRating(currenttierdata.DestroyerUpgradeLevels,
			userprofile.m_destroyerUpgrade.m_upgradeLevel);
		totalTR += PlayerEconomyUpgradeData.GetEconomyUpgradeThreatRating(currenttierdata.EconomyUpgradeLevels,
			userprofile.m_economyUpgrade.m_upgradeLevel);
		return totalTR;
	}

	/// <summary>
	/// Adds XP and saves only while below the max level. The rank name is refreshed from the
	/// current Level, which this method doesn't raise; CheckAndTriggerLevelUp does that.
	/// </summary>
	public void AddPlayerXp(int xpval)
	{
		if (!HasPlayerReachedMaxLevel())
		{
			m_playerProfile.PlayerData.XPAmount += xpval;
			m_playerProfile.PlayerData.RankName =
				m_dataWarehouse.PlayerDataManager.GetRankForLevel(m_playerProfile.PlayerData.Level);

			m_playerProfile.SavePlayerXpData();
		}
	}

	/// <summary>
	/// Max level is reached when Level is at least the number of entries in PlayerDataArr. Example:
	/// with 30 entries, level 30 stops XP gain.
	/// </summary>
	bool HasPlayerReachedMaxLevel()
	{
		if (m_playerProfile.PlayerData.Level >= m_dataWarehouse.PlayerDataManager.PlayerDataArr.Length)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Same update as AddVehicleXP, but for an explicitly given type instead of the last used one.
	/// </summary>
	void AddVehicleXp(int _xpAmnt, eVehicleType _type)
	{
		if (_type == eVehicleType.LOWALITITUDE)
		{
			m_playerProfile.EquippedLAVehicle.VehicleXp += _xpAmnt;
			m_playerProfile.EquippedLAVehicle.VehicleLevel =
				m_dataWarehouse.VehicleProgressionManager.GetVehicleProgressionDataForKey(
					m_dataWarehouse.VehicleDataManager.GetVehicleForKey(m_playerProfile.EquippedLAVehicle.VehicleKey)
						.m_xpTableKey).GetLevel(m_playerProfile.EquippedLAVehicle.VehicleXp);

			m_playerProfile.AddVehicleXP(m_playerProfile.EquippedLAVehicle.VehicleKey, _xpAmnt);
		}
		else
		{
			m_playerProfile.EquippedHAVehicle.VehicleXp += _xpAmnt;
			m_playerProfile.EquippedHAVehicle.VehicleLevel =
				m_dataWarehouse.VehicleProgressionManager.GetVehicleProgressionDataForKey(
					m_dataWarehouse.VehicleDataManager.GetVehicleForKey(m_playerProfile.EquippedHAVehicle.VehicleKey)
						.m_xpTableKey).GetLevel(m_playerProfile.EquippedHAVehicle.VehicleXp);

			m_playerProfile.AddVehicleXP(m_playerProfile.EquippedHAVehicle.VehicleKey,  _xpAmnt);
		}
	}

	/// <summary>
	/// Adds XP to the last used vehicle. The profile's equipped copy gets the new XP and a level
	/// from that vehicle's XP table, and the profile records the same amount by vehicle key. Any
	/// type other than LOWALITITUDE goes to the HA vehicle.
	/// </summary>
	public void AddVehicleXP(int _xpAmount)
	{
		if (m_playerProfile.LastUsedVehicleType == eVehicleType.LOWALITITUDE)
		{
			m_playerProfile.EquippedLAVehicle.VehicleXp += _xpAmount;
			m_playerProfile.EquippedLAVehicle.VehicleLevel =
				m_dataWarehouse.VehicleProgressionManager.GetVehicleProgressionDataForKey(
					m_dataWarehouse.VehicleDataManager.GetVehicleForKey(m_playerProfile.EquippedLAVehicle.VehicleKey)
						.m_xpTableKey).GetLevel(m_playerProfile.EquippedLAVehicle.VehicleXp);
			m_playerProfile.AddVehicleXP(m_playerProfile.EquippedLAVehicle.VehicleKey, _xpAmount);
		}
		else
		{
			m_playerProfile.EquippedHAVehicle.VehicleXp += _xpAmount;
			m_playerProfile.EquippedHAVehicle.VehicleLevel =
				m_dataWarehouse.VehicleProgressionManager.GetVehicleProgressionDataForKey(
					m_dataWarehouse.VehicleDataManager.GetVehicleForKey(m_playerProfile.EquippedHAVehicle.VehicleKey)
						.m_xpTableKey).GetLevel(m_playerProfile.EquippedHAVehicle.VehicleXp);
			m_playerProfile.AddVehicleXP(m_playerProfile.EquippedHAVehicle.VehicleKey, _xpAmount);
		}
	}

	/// <summary>
	/// Does nothing without a selected mission. Otherwise currency goes through the intel cap in
	/// AddCurrency, and XP goes to the player and to the last used vehicle.
	/// </summary>
	public void GiveRewardsToPlayer()
	{
		if (m_CurrentSelectedMission == null)
		{
			return;
		}

		AddCurrency(m_CurrentSelectedMission.MissionReward.CurrencyReward);
		AddPlayerXp(m_CurrentSelectedMission.MissionReward.PlayerXPReward);
		AddVehicleXP(m_CurrentSelectedMission.MissionReward.VehicleXPReward);
	}

	/// <summary>
	/// Caps uncollected intel at the economy upgrade's IntelLimit for the player's key, level and
	/// tier. Example: limit 200, held 180, incoming 50 adds only 20. If the held amount is already
	/// above the limit, say 250, the added difference is negative and brings it down to 200.
	/// </summary>
	public void AddUncollectedIntel(float _uncollectedIntel)
	{
		float t_intelMaxionLimit = GlobalManager.Get.m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(
				GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey,
				GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_upgradeLevel,
				GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_tierIndex).IntelLimit;
		
		if (m_playerProfile.m_uncollectedIntel + _uncollectedIntel >= t_intelMaxionLimit)
			m_playerProfile.m_uncollectedIntel += (t_intelMaxionLimit - m_playerProfile.m_uncollectedIntel);
		else
			m_playerProfile.m_uncollectedIntel += _uncollectedIntel;
	}

	/// <summary>
	/// Puts the item's value into the matching field of a new holder and passes it to AddCurrency.
	/// An unknown type logs an error and adds an unfilled holder.
	/// </summary>
	public void AddCurrencyItem(CurrencyItem _item)
	{
		CurrencyHolder newCurrency = new CurrencyHolder();
		switch (_item.type)
		{
			case eCurrencyType.GRIND :
				newCurrency.GrindCurrency += _item.value;
				break;

			case eCurrencyType.INTEL :
				newCurrency.IntelCurrency += _item.value;
				break;

			case eCurrencyType.PREMIUM :
				newCurrency.PremiumCurrecny += _item.value;
				break;
			default :
				Debug.LogError("undefined type of currency");
				break;
		}
	
		AddCurrency(newCurrency);
	}
	
	/// <summary>
	/// Ignores items that aren't INTEL. Unlike AddCurrency, this adds straight to the wallet, so
	/// the vault capacity cap does not apply.
	/// </summary>
	public void AddIntelCurrecny(CurrencyItem _intel)
	{
		if(_intel.type != eCurrencyType.INTEL) return;
		CurrencyHolder newCurrency = new CurrencyHolder();
		newCurrency.IntelCurrency = _intel.value;
		m_playerProfile.Wallet.AddCurrency(newCurrency);
		MessageManagerScript.RefreshPlayerProfileEvent();
	}

	/// <summary>
	/// Works on a clone, so the caller's holder, such as mission reward data, stays unchanged. Only
	/// intel is capped by the economy upgrade's VaultCapacity: at or over capacity it becomes 0,
	/// otherwise it is cut to the free room. Example: capacity 1000, wallet 900, incoming 300 adds
	/// 100, and with wallet 1000 it adds 0. Grind and premium pass through unchanged, then the
	/// profile refresh event fires.
	/// </summary>
	public void AddCurrency(CurrencyHolder _currecny)
	{
		CurrencyHolder newCurrency = new CurrencyHolder();
		newCurrency = ObjectCopier.Clone(_currecny);
		
		if (m_playerProfile.Wallet.IntelCurrency >=
		    m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(
			    GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).VaultCapacity)
		{
			// player can not grid more intel currency
            newCurrency.IntelCurrency  = 0;
		}
		else if (m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(
			GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).VaultCapacity -
		         m_playerProfile.Wallet.IntelCurrency < _currecny.IntelCurrency)
		{
			//player can not grid intel currency more then 
			newCurrency.IntelCurrency =
				m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(
						GlobalManager.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).VaultCapacity -
				m_playerProfile.Wallet.IntelCurrency;
		}

		m_playerProfile.Wallet.AddCurrency(newCurrency);
		MessageManagerScript.RefreshPlayerProfileEvent();
	}

	// when player cleared current mission
	public void AddCompletedMissionsOfPlayer(MissionData _mission, int _tierIndex)
	{
		// Adds the mission key to the completed list of every progress entry with the given tier
		// index, at most once per entry. A tier with no entry records nothing.
		for (int index = 0; index < m_playerProfile.MissionProgressList.Count; index++)
		{
			if (m_playerProfile.MissionProgressList[index].TierIndex == _tierIndex)
			{
				if (!m_playerProfile.MissionProgressList[index].CompletedMissions.Contains(_mission.Key) &&
				    !m_playerProfile.MissionProgressList[index].CompletedMissions.Contains(_mission.Key))
				{
					m_playerProfile.MissionProgressList[index].CompletedMissions.Add(_mission.Key);
				}
			}
		}
	}

	/// <summary>
	/// Removes the key from the tier's completed list and sets that tier's cluster index back to
	/// the removed mission's cluster, returning the player to that cluster.
	/// </summary>
	public void RemoveFromCompletedMissions(string _missionKey, int _tierIndex = 1)
	{
		for (int index = 0; index < m_playerProfile.MissionProgressList.Count; index++)
		{
			if (m_playerProfile.MissionProgressList[index].TierIndex == _tierIndex &&
			    m_playerProfile.MissionProgressList[index].CompletedMissions.Contains(_missionKey))
			{
				m_playerProfile.MissionProgressList[index].CompletedMissions.Remove(_missionKey);
				m_playerProfile.MissionProgressList[index].ClusterIndex =
					m_dataWarehouse.MissionDataManager.GetMissionForKey(_missionKey, _tierIndex).ClusterIndex;
			}
		}
	}

	// when player reaches a mission
	public bool IsMissionEligibleToDisplay(MissionData _mission, int _tierIndex, int _clusterIndex = 0)
	{
		// Progression missions show only if incomplete and in the given cluster. Mini_Boss, Boss
		// and Grind missions need their LinkedMission complete when one is set, and must be
		// incomplete themselves. Try_Before_Buy only needs to be incomplete, and any other
		// category always shows. Example: an incomplete progression mission in cluster 2 is hidden
		// when _clusterIndex is 1.
		if (_mission.MissionCategory == eMissionCategory.Progression)
		{
			if (m_playerProfile.IsMissionComplete(_mission.Key, _tierIndex) ||
			    _mission.ClusterIndex != _clusterIndex)
			{
				return false;
			}
		}
		else if (_mission.MissionCategory == eMissionCategory.Mini_Boss ||
		         _mission.MissionCategory == eMissionCategory.Boss)
		{
			if (_mission.LinkedMission != string.Empty &&
			    !m_playerProfile.IsMissionComplete(_mission.LinkedMission, _tierIndex))
			{
				return false;
			}
			
			if (m_playerProfile.IsMissionComplete(_mission.Key, _tierIndex))
			{
				return false;
			}
		}
		else if (_mission.MissionCategory == eMissionCategory.Try_Before_Buy)
		{
			if (m_playerProfile.IsMissionComplete(_mission.Key, _tierIndex))
			{
				return false;
			}
		}
		else if (_mission.MissionCategory == eMissionCategory.Grind)
		{
			if (_mission.LinkedMission != string.Empty &&
			    !m_playerProfile.IsMissionComplete(_mission.LinkedMission, _tierIndex))
			{
				return false;
			}
			
			if (m_playerProfile.IsMissionComplete(_mission.Key, _tierIndex))
			{
				return false;
			}
		}


		return true;
	}

	/// <summary>
	/// Linear search over the warehouse tiers; returns null when none has that index.
	/// </summary>
	public TierbaseMissions GetTierFromDatawarehouseByTierIndex(int _tierIndex)
	{
		List<TierbaseMissions> tiers = m_dataWarehouse.MissionDataManager.TierMissions;

		for (int index = 0; index < tiers.Count; index++)
		{
			if (tiers[index].TierIndex == _tierIndex)
			{
				return tiers[index];
			}
		}

		return null;
	}

	/// <summary>
	/// Opens the tier's cluster after the current one once every progression mission of the current
	/// cluster is complete. Example: current cluster 2 with all its progression done requests
	/// cluster 3, subject to the cluster count check in UnlockClusterForPlayer.
	/// </summary>
	public void UnlockTiersNextClusterForPlayer(int _tierIndex)
	{
		Debug.LogError("UnlockTiersNextClusterForPlayer " + _tierIndex);
		if (CheckCompletedMissionsOfPlayer(eMissionCategory.Progression, _tierIndex,
			m_playerProfile.GetCurrentClusterForTier(_tierIndex)))
		{
			Debug.LogError("all progression completed");
			UnlockClusterForPlayer(new Dictionary<int, int> { { _tierIndex, m_playerProfile.GetCurrentClusterForTier(_tierIndex) + 1 } });
		}
	}

	/// <summary>
	/// Unlocks the next tier at cluster 1 once every boss mission of the current tier is complete;
	/// the boss list is fetched with cluster index 0.
	/// </summary>
	public void UnlockNextTierForPlayer()
	{
		Debug.LogError("UnlockNextTierForPlayer");
		if (CheckCompletedMissionsOfPlayer(eMissionCategory.Boss, m_playerProfile.CurrentTierIndex))
		{
			Debug.LogError("CheckCompletedMissionsOfPlayer");
			UnlockTriersForPlayer(new Dictionary<int, int> {{m_playerProfile.CurrentTierIndex + 1, 1}});
		}
	}

	/// <summary>
	/// True when every non-null mission of the category in that tier and cluster is complete. An
	/// empty list also returns true.
	/// </summary>
	public bool CheckCompletedMissionsOfPlayer(eMissionCategory _missionCategory, int _tierIndex, int _clusterIndex= 
		0)
	{
		List<MissionData> missions =
			m_dataWarehouse.MissionDataManager.GetMissionsForCategory(_missionCategory, _tierIndex, _clusterIndex);

		for (int i = 0; i < missions.Count; i++)
		{
			if (missions[i] != null)
			{
				if (!m_playerProfile.IsMissionComplete(missions[i].Key, _tierIndex))
				{
					
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// For each tier key, a key one past the last tier sets FinalTierBossCompleted. A tier that
	/// exists raises NewTierUnlocked and gets a new progress entry at the given cluster, with its
	/// HA and LA grind loop counts and no last played grind. Example: with 5 tiers, unlocking 6
	/// only sets the final flag.
	/// </summary>
	void UnlockTriersForPlayer(Dictionary<int, int> _tierClusterIndexToUnlock)
	{
		Debug.LogError("UnlockTriersForPlayer " );

		
		foreach (KeyValuePair<int, int> keyValuePair in _tierClusterIndexToUnlock)
		{
			Debug.LogError("UnlockTriersForPlayer " + keyValuePair.Key);

			if (keyValuePair.Key == m_dataWarehouse.MissionDataManager.TierMissions.Count + 1)
			{
				m_gameData.FinalTierBossCompleted = true;
			}
			
			if (m_dataWarehouse.MissionDataManager.DoesTierExist(keyValuePair.Key))
			{
				m_gameData.NewTierUnlocked = true;
            MissionProgressData data = new MissionProgressData();
			data.TierIndex = keyValuePair.Key;
			data.ClusterIndex = keyValuePair.Value;
			data.GrindLoopHA = m_dataWarehouse.MissionDataManager.GetTierForIndex(keyValuePair.Key).LoopCountHA;
			data.GrindLoopLA = m_dataWarehouse.MissionDataManager.GetTierForIndex(keyValuePair.Key).LoopCountLA;
			data.LastPlayedGrindHA = null;
			data.LastPlayedGrindLA = null;
			m_playerProfile.AddTierProgressionData(data);
			m_currentSeledtedTier = m_playerProfile.CurrentTierIndex; //for updgrading png
			}
		}
	}

	/// <summary>
	/// Updates the stored tier entry to the new cluster while the player's current cluster does not
	/// exceed the tier's ClusterCount. Example: ClusterCount 4 and current cluster 4 still passes,
	/// so cluster 5 is set.
	/// </summary>
	void UnlockClusterForPlayer(Dictionary<int, int> _tierClusterIndexToUnlock)
	{
		foreach (KeyValuePair<int, int> keyValuePair in _tierClusterIndexToUnlock)
		{
			Debug.LogError("key "+keyValuePair.Key+" value "+keyValuePair.Value);
			if (GetTierFromDatawarehouseByTierIndex(keyValuePair.Key).ClusterCount >=
				m_playerProfile.GetCurrentClusterForTier(keyValuePair.Key))
			{
				MissionProgressData data = m_playerProfile.GetTierDataOfPlayer(keyValuePair.Key);
				data.ClusterIndex = keyValuePair.Value;
				m_playerProfile.AddTierProgressionData(data);
				Debug.LogError("player profile cluster index for tier " + keyValuePair.Key + " cluster index " + m_playerProfile.GetCurrentClusterForTier(keyValuePair.Key) );
				m_gameData.NewClusterUnlocked = true;
			}
		}
	}
	
	// for mission health 
	private MissionHealthData m_missionHealthData;

	/// <summary>
	/// Write-only. A value set here takes the place of the lazy load in the two lookup methods
	/// until SetMissionHealthDataToNull clears it.
	/// </summary>
	public MissionHealthData MissionHealthData
	{
		set { m_missionHealthData = value; }
	}

	/// <summary>
	/// Clearing makes the next lookup reload the data for whichever mission is selected then.
	/// </summary>
	public void SetMissionHealthDataToNull()
	{
		m_missionHealthData = null;
	}

	/// <summary>
	/// Overrides _health from per-mission data, loaded lazily from Resources/MissionHealth by the
	/// mission's HealthDataKey. If no asset exists, _health keeps the caller's value and the load
	/// is retried on the next call. Layer 16 reads the enemy list and any other layer the ally
	/// list. Only entries with health above 0 apply, and with repeated unit names the last match
	/// wins.
	/// </summary>
	public void SetHealthValueForUnitType(string _unitName, int _layer, ref float _health)
	{
		if (null == m_missionHealthData)
		{
			string missionHealthPath = m_CurrentSelectedMission.HealthDataKey;
			m_missionHealthData =
				(MissionHealthData) Resources.Load("MissionHealth/" + missionHealthPath,
					typeof(MissionHealthData));
			
			if (null == m_missionHealthData)
			{
				return;
			}
		}
		
		List<UnitHealthContainer> unitHealth =
			_layer == 16 ? m_missionHealthData.EnemyHealthData : m_missionHealthData.AllyHealthData;

		for (int i = 0; i < unitHealth.Count; i++)
		{
			if (unitHealth[i].UnitName == _unitName && unitHealth[i].HealthValue > 0)
			{
				_health = unitHealth[i].HealthValue;
			}
		}
	}

	/// <summary>
	/// Same lookup as SetHealthValueForUnitType but for damage. Here a damage of 0 is applied too,
	/// so an entry can switch a unit's damage off.
	/// </summary>
	public void SetDamageValueForUnitType(string _unitName, int _layer, ref float _damage)
	{
		if (null == m_missionHealthData)
		{
			string missionHealthPath = m_CurrentSelectedMission.HealthDataKey;
			m_missionHealthData =
				(MissionHealthData) Resources.Load("MissionHealth/" + missionHealthPath,
					typeof(MissionHealthData));

			if (null == m_missionHealthData)
			{
				return;
			}
		}

		List<UnitHealthContainer> unitHealth =
			_layer == 16 ? m_missionHealthData.EnemyHealthData : m_missionHealthData.AllyHealthData;

		for (int i = 0; i < unitHealth.Count; i++)
		{
			if (unitHealth[i].UnitName == _unitName && unitHealth[i].DamageValue >= 0)
			{
				_damage = unitHealth[i].DamageValue;
			}
		}
	}

	/// <summary>
	/// Records the mission, clears consumables and sets the one-time offer flag. For PVE, a win
	/// marks the mission complete, or for Grind only updates grind tracking; cluster and, for Boss
	/// missions, tier unlocks are then checked, win or lose. Progress is saved before the server
	/// push and the analytics. LastPlayedBoss and LastPlayedWinMission change only after
	/// SendRGAOnResult, so the analytics report their values from before this mission.
	/// </summary>
	public void OnMissionEnd(bool _isMissionCompleted = true)
	{
		// storing last played mission para
		m_playerProfile.LastPlayedMission = m_CurrentSelectedMission.Key;
		Debug.LogError("OnMissionEnd ");
		m_displayOTO = true;
		m_equippedConsumables.Clear();
		
		if (!IsPVP)
		{
			if (_isMissionCompleted)
			{
				for (int index = 0; index < m_playerProfile.MissionProgressList.Count; index++)
				{
					// Turns on the low-quality warning once tier 1's completed count equals the
					// FTUE mission total on a low-quality device.
					if (m_playerProfile.MissionProgressList[index].TierIndex == 1 &&
					    m_playerProfile.MissionProgressList[index].CompletedMissions.Count ==
					    TutorialManager.m_totalPVEFTUEMissions && !m_gameData.LowQualityWarning
					    && QualityCheck.CurrentQuality == QualityCheck.QualitySpecs.LOW)
					{
						m_gameData.LowQualityWarning = true;
					}
				}

				if (m_CurrentSelectedMission.MissionCategory == eMissionCategory.Grind)
				{
					DoPostGrindMissionStuff();
				}
				else
				{
					// PlayLastMissionAnim is set when there is no tutorial manager, or when it is
					// at or past TUTORIAL_COMPLETED.
					if (SingletonManager<TutorialManager>.Get == null ||
					    (SingletonManager<TutorialManager>.Get != null &&
					     SingletonManager<TutorialManager>.Get.CurrentState() >= TutorialManager
						 .TutorialState.TUTORIAL_COMPLETED))
					{
						GlobalManager.Get.m_gameData.PlayLastMissionAnim = true;
					}
					AddCompletedMissionsOfPlayer(m_CurrentSelectedMission,
						m_dataWarehouse.MissionDataManager.GetTierIndexForMission(m_CurrentSelectedMission.Key));
				}

				// added missions bug in scene so updating msgs accordingly
				MessageManagerScript.MissionOverEvent(m_CurrentSelectedMission);

			}
			else
			{
				GlobalManager.Get.m_gameData.PlayLastMissionAnim = false;
			}

			UnlockTiersNextClusterForPlayer(
                m_dataWarehouse.MissionDataManager.GetTierIndexForMission(m_CurrentSelectedMission.Key));

			if (m_CurrentSelectedMission.MissionCategory ==
			    eMissionCategory.Boss)
			{
				UnlockNextTierForPlayer();
			}
		}

		m_playerProfile.SaveMissionProgress();
		// SetDefaultDataForPlayer clears this flag to 0 for new players; a value of 1 pushes game
		// data to the server right away.
		if(PlayerPrefs.GetInt("SS2GA.HAS_LOCAL_MODIFICATIONS").Equals(1))
		{
			AsyncController.Instance.UpdatePlayerGameData();
		}
		SendRGAOnResult(_isMissionCompleted);

		if(_isMissionCompleted)
		{
			m_playerProfile.LastMissionResult = "WIN";
			m_playerProfile.LastPlayedWinMission = m_CurrentSelectedMission.Key;

			if(m_CurrentSelectedMission.MissionCategory == eMissionCategory.Boss ||
				m_CurrentSelectedMission.MissionCategory == eMissionCategory.Mini_Boss)
			{
				m_playerProfile.LastPlayedBoss = m_CurrentSelectedMission.Key;
			}
		}
		else
		{
			m_playerProfile.LastMissionResult = "LOSE";
		}
	}

	/// <summary>
	/// This wrapper and the ones after it need AfterPlayerProfileLoaded to have created the
	/// matchmaking object.
	/// </summary>
	public  int PlayerWinIntelReward(PlayerProfile oppuserprofile)
	{
		return m_PVPmatchmakingalgorithm.PlayerIntelReward(oppuserprofile);
	}

	public  int OpponentLostIntelDeduction(PlayerProfile oppuserprofile)
	{
		return m_PVPmatchmakingalgorithm.OpponentLostIntelDeduction(oppuserprofile);
	}


	public  int GetCurrentSkillLevel()
	{
		return m_PVPmatchmakingalgorithm.GetSKillLevel();
	}


	public  int GetMatchMakingFetchUsersCount()
	{
		return m_PVPmatchmakingalgorithm.GetNumberOfUsersFetch();
	}


	/// <summary>
	/// Adds the matchmaking win points to the player's running total.
	/// </summary>
	public void SetPlayerVictoryPoints()
	{
		m_playerProfile.m_pvpVictoryPoints += PlayerWinVictoryPoints();
	}

	public int PlayerWinVictoryPoints()
	{
		return m_PVPmatchmakingalgorithm.AddingVictoryPoints();
	}

	public int OpponentLostVictoryPointsDeduction()
	{
		return m_PVPmatchmakingalgorithm.SubtractingVictoryPoints();
	}
	
	/// <summary>
	/// Saves the time manager, profile, game data (updating total time first), achievements and
	/// notifications, skipping any part that is null. Called when the app pauses.
	/// </summary>
	public void SaveAllData()
	{
		if (AsyncController.Instance!=null){
			if (AsyncController.Instance.m_timeManager!=null){
				AsyncController.Instance.m_timeManager.SaveData(AsyncController.Instance.m_timeManager);
			}
		}
		
		if (m_playerProfile != null)
		{
			m_playerProfile.SavePlayerData();
		}
			
		if (m_gameData != null)
		{
			m_gameData.UpdateTotalTime();
			m_gameData.SaveData();
		}

		if (m_achManager != null)
		{
			m_achManager.SaveAllAchData();
		}

		if (m_notificationManager != null)
		{
			m_notificationManager.SaveAllData();
			m_notificationManager.SaveData();
		}
	}

	/// <summary>
	/// On pause, saves everything and replaces the return-day notification by cancelling then
	/// scheduling, so only one stays pending. On resume, refreshes the timer to the current time
	/// and cancels that notification while the player is back.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			SaveAllData();

			if(LocalPushNotificationManager.Instance.isLPNEnable)
			{
				LocalPushNotificationManager.Instance.CancelReturnDayLocalPushNotification();
				LocalPushNotificationManager.Instance.SetReturnDaysLocalPushNotification();
			}
		}
		else
		{
			if (AsyncController.Instance.m_timeManager != null)
			{
				AsyncController.Instance.m_timeManager.RefreshCurrentTime(DateTime.Now);
				AsyncController.Instance.m_timeManager.AdjustTimer();
			}

			if(LocalPushNotificationManager.Instance.isLPNEnable)
			{
				LocalPushNotificationManager.Instance.CancelReturnDayLocalPushNotification();
			}
		}
	}

	/// <summary>
	/// Each focus change reapplies landscape-only autorotation, re-syncs timers to now and resumes
	/// music.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;

		if (AsyncController.Instance.m_timeManager != null)
		{
			AsyncController.Instance.m_timeManager.RefreshCurrentTime(DateTime.Now);
			AsyncController.Instance.m_timeManager.AdjustTimer();
		}

		if (null != AudioController.Instance)
		{
			AudioController.Instance.ResumeAllMusic();
		}
	}

	/// <summary>
	/// Saves the timer, profile and game data, then cancels and reschedules the return-day
	/// notification.
	/// </summary>
	void OnApplicationQuit()
	{
		AsyncController.Instance.m_timeManager.SaveData(AsyncController.Instance.m_timeManager);
		m_playerProfile.SavePlayerData();
		m_gameData.UpdateTotalTime();
		m_gameData.SaveData();
		
		LocalPushNotificationManager.Instance.CancelReturnDayLocalPushNotification();
		LocalPushNotificationManager.Instance.SetReturnDaysLocalPushNotification();
	}

	/// <summary>
	/// Grind missions are not marked complete. Instead the tier's last played grind for the
	/// mission's required vehicle type is recorded, and that type's loop count drops by one.
	/// HIGHALTITUDE counts against HA and any other type against LA.
	/// </summary>
	void DoPostGrindMissionStuff()
	{
		// set fixed tier to last used tier
		MissionData mission = m_CurrentSelectedMission;

		if (mission != null)
		{
			// for grind do not complete the mission
			int tierIndex =
				m_dataWarehouse.MissionDataManager.GetTierIndexForMission(mission.Key);

			MissionProgressData missionProgressData =
				m_playerProfile.GetTierDataOfPlayer(tierIndex);
			
			if (missionProgressData!= null)
			{
				if(mission.RequiredVehicle == eVehicleType.HIGHALTITUDE)
				{
					missionProgressData.LastPlayedGrindHA = mission.Key;
					m_playerProfile.GetTierDataOfPlayer(tierIndex).GrindLoopHA--;
				}else
				{
					missionProgressData.LastPlayedGrindLA = mission.Key;
					m_playerProfile.GetTierDataOfPlayer(tierIndex).GrindLoopLA--;
				}
			}
		}
	}

	private void ClearInGamePlayerWeaponsList()
	{
		m_inGamePlayerWeapons.Clear();
	}

	/// <summary>
	/// Replaces the in-game list's contents in place, so anything holding the same list sees the
	/// change.
	/// </summary>
	public void ClearAndAddInGamePlayerWeaponsList(List<WeaponData> _weaponListForIngame)
	{
		ClearInGamePlayerWeaponsList();

		foreach (WeaponData data in _weaponListForIngame)
		{
			m_inGamePlayerWeapons.Add(data);
		}
	}

	/// <summary>
	/// Only LA_MISSILESTRIKE and HA_AIRSTRIKE are active consumables.
	/// </summary>
	public bool IsActiveConsumable(TypeInfoScript.ConsumableType type)
	{
		switch (type)
		{
		case TypeInfoScript.ConsumableType.LA_MISSILESTRIKE : return true;
		case TypeInfoScript.ConsumableType.HA_AIRSTRIKE : return true;
		default : return false;
		}
	}

	/// <summary>
	/// Any type other than the two active ones maps to EAirStrike.
	/// </summary>
	public string GetDrones1Name(TypeInfoScript.ConsumableType type)
	{
		string t_dronesName = string.Empty;
		
		switch (type)
		{
		case TypeInfoScript.ConsumableType.LA_MISSILESTRIKE : t_dronesName = "SOLCannon";break;
		case TypeInfoScript.ConsumableType.HA_AIRSTRIKE : t_dronesName = "AirStrike";break;
		default : t_dronesName = "EAirStrike";break;
		}
		
		return t_dronesName;
	}

	void StartTweenAnimation()
	{
		if(m_varDOTweenAnimation != null)
			m_varDOTweenAnimation.DOPlay();
	}
	
	/// <summary>
	/// Starting stores the tween and plays it now, or after 0.1 s via Invoke by method name. The
	/// delayed call plays whichever tween is stored when it fires. Stopping rewinds and then
	/// pauses, leaving the tween at its start.
	/// </summary>
	public void StartStopTweenAnimation(DOTweenAnimation _tweenComponent , bool _startStopAnimation = true, bool immidiate= true)
	{
		if (_startStopAnimation)
		{
			m_varDOTweenAnimation = _tweenComponent;
			
			if (immidiate)
			{
				m_varDOTweenAnimation.DOPlay();
			}
			else
			{
				Invoke("StartTweenAnimation", 0.1f);
			}
		
		}
		else
		{
			
			_tweenComponent.DORewind();
			_tweenComponent.DOPause();
		}
	}
	
	/// <summary>
	/// Localized class name for six weapon groups; any other group returns null.
	/// </summary>
	public string GetWeaponClassNameByWeaponGroup(TypeInfoScript.WeaponGroup _weaponGroup)
	{
		switch (_weaponGroup)
		{
			case TypeInfoScript.WeaponGroup.Machinegun:
			{
				return I2.Loc.ScriptLocalization.Get("KEY_machinegun", false);
			}

			case TypeInfoScript.WeaponGroup.Bomb:
			{
				return I2.Loc.ScriptLocalization.Get("KEY_bomb", false);
			}
			case TypeInfoScript.WeaponGroup.Cannon:
			{
				return I2.Loc.ScriptLocalization.Get("KEY_cannon", false);
			}
			case TypeInfoScript.WeaponGroup.Missile:
			{
				return I2.Loc.ScriptLocalization.Get("KEY_missile", false);
			}
			case TypeInfoScript.WeaponGroup.Rocket:
			{
				return I2.Loc.ScriptLocalization.Get("KEY_rocket", false);
			}
			case TypeInfoScript.WeaponGroup.AMR:
			{
				return I2.Loc.ScriptLocalization.Get("KEY_amr", false);
			}

			default :
				return null;
		}
	}

	private void SendRGAOnFirstLaunch()
	{
		RGAEvent eventtosend = new RGAEvent();
		eventtosend.EventName = eventtosend.Param_0 = "firstLaunch";
		eventtosend.SendEvent();
	}

	/// <summary>
	/// Reports total time played, truncated to an integer.
	/// </summary>
	private void SendRGATimePlayedOnGameLaunch()
	{
		RGAEvent TimePlayeEvent = new RGAEvent();
		TimePlayeEvent.EventName = "timePlayed";
		TimePlayeEvent.Param_0 = "timePlayed";
		TimePlayeEvent.Param_1 = "" + (int)(m_gameData.TotalTimePlayed);
		TimePlayeEvent.SendEvent();
	}
	private void SetReturnLPN()
	{
		DataSaveUtility.Instance.SetBool("ReturDayLPN",true);	
	}

	// for pve - w/l
	// for pvp - w/l
	public void SendRGAOnResult(bool iswon , bool isAborted = false)
	{
		// A non-aborted result whose last objective ended with key_ResultScreen_PlayerQuit sends
		// nothing. Otherwise the gameplay event goes first. Then one result event is reused for
		// grind, intel and premium with currencyID 1, 2 and 3, and for PVP the per-vehicle stats
		// follow. Fields set on the shared event carry over between sends unless overwritten.
		if (!isAborted && LastCompleteObjective)
		{
			if(LastCompleteObjective.LoseDescKey == "key_ResultScreen_PlayerQuit")
			{
				return;
			}
		}

		if (GlobalManager.Get.IsPVP)
		{
			SendRGAFor_PVP_Mission_GamePlay();
		}
		else
		{
			SendRGAFor_PVE_Mission_GamePlay();
		}

		RGAEvent TempEvent = new RGAEvent();
		string currencyamount = "0";

        int IntelPvpRewardAmount = 0;

        if (GlobalManager.Get.IsPVP)
		{
			TempEvent.EventName = "PVP_Mission_Result";
			TempEvent.Param_0 = "PVP_" + GlobalManager.Get.PVPPlayedCount;

			if(AsyncController.Instance.Currentleaguedata!=null)
			{	
				TempEvent.Param_0 = TempEvent.Param_0 + "." + AsyncController.Instance.Currentleaguedata.currentSelectedleague.name + "_" + AsyncController.Instance.Currentleaguedata.customConfigdata.GetEventTypeName();

				if(AsyncController.Instance.Currentleaguedata.customConfigdata.EventType == EVENT_TYPE.LEAGUE_EVENT){
					TempEvent.Param_0 = TempEvent.Param_0 + "_" + AsyncController.Instance.Currentleaguedata.customConfigdata.GetLeagueTypeName();
				}
			}

			// Param_1 is the HA plus LA loadout rating passed through ToUnit(2f); Param_2 is the
			// opponent's base rating.
			TempEvent.Param_1 = "" + (GlobalManager.Get.GetThreatRatingForLoadout(m_dataWarehouse.VehicleDataManager.GetVehicleForKey(m_playerProfile.EquippedHAVehicle.VehicleKey)) +
				GlobalManager.Get.GetThreatRatingForLoadout(m_dataWarehouse.VehicleDataManager.GetVehicleForKey(m_playerProfile.EquippedLAVehicle.VehicleKey)))
				    .ToUnit(2f);
			TempEvent.Param_2 = "" +
				GlobalManager.Get.GetUserPVPBaseThreatRating(GlobalManager.Get.m_currentOpponentProfile);
			TempEvent.Param_3 = "" + m_playerProfile.m_pvpVictoryPoints;
			TempEvent.Param_4 = "" + GlobalManager.Get.m_currentOpponentProfile.m_pvpVictoryPoints;
			TempEvent.Param_6 = m_playerProfile.PlayerData.Level.ToString();
			IntelPvpRewardAmount = PlayerWinIntelReward(GlobalManager.Get.m_currentOpponentProfile);
		}
		else
		{
			TempEvent.EventName = "PVE_Mission_Result";
			TempEvent.Param_0 = m_CurrentSelectedMission.MissionCategory + "." + m_CurrentSelectedMission.Key;
			TempEvent.Param_1 = m_currentEquippedVehicle.Key + "." + m_currentEquippedVehicle.ThreatRating;
			// The PVE branch reads weapons 0 and 1 directly, so the loadout must hold at least
			// two; a third is optional.
			TempEvent.Param_2 =
				m_currentVehicleEquippedWeaponsData[0].Key + "." +
				m_currentVehicleEquippedWeaponsData[0].ThreatRating;
			TempEvent.Param_3 =
				m_currentVehicleEquippedWeaponsData[1].Key + "." +
				m_currentVehicleEquippedWeaponsData[1].ThreatRating;
			
			if(m_currentVehicleEquippedWeaponsData.Count > 2){
				TempEvent.Param_4 =
				m_currentVehicleEquippedWeaponsData[2].Key + "." +
				m_currentVehicleEquippedWeaponsData[2].ThreatRating;
			}else{
				TempEvent.Param_4 = string.Empty;
			}
			

			TempEvent.Param_5 = "" + m_CurrentSelectedMission.RequiredThreatRating;
			TempEvent.Param_6 = m_playerProfile.PlayerData.Level.ToString();
		}

		TempEvent.Param_7 = m_playerProfile.LastPlayedBoss;
		TempEvent.Param_8 = m_playerProfile.LastPlayedWinMission;

		if(isAborted)
		{
			TempEvent.Param_9 = "Abort";
		}
		else
		{
			// A win reports the selected tier and its completion percent, for example Win : Tier
			// 2.50. A loss appends the last objective's description key.
			TempEvent.Param_9 = iswon ? "Win : Tier " + m_currentSeledtedTier + "." + GetCompletePercentageForTier(m_currentSeledtedTier) :
			"Loss." + (m_lastCompleteObjective != null ? m_lastCompleteObjective.DescKey : string.Empty);
		}
		TempEvent.currencyID = "1";

		if (iswon && !GlobalManager.Get.IsPVP)
		{
			TempEvent.currencyAmount =
				"" + m_CurrentSelectedMission.MissionReward.CurrencyReward.GrindCurrency;
		}
		else
		{
			TempEvent.currencyAmount = currencyamount;
		}
	
		TempEvent.accountBalance = "" + m_playerProfile.Wallet.GrindCurrency;

		// Param_10 is Source whenever the amount differs from the string 0.
		if(TempEvent.currencyAmount != currencyamount )
		{
			TempEvent.Param_10 = "Source";
		}else
		{
			TempEvent.Param_10 = string.Empty;
		}
		
		TempEvent.SendEvent();
		
		// Intel
		TempEvent.currencyID = "2";

		if (GlobalManager.Get.IsPVP)
		{
			if (iswon)
			{
				// PVP intel comes from the matchmaking reward for this opponent, computed before
				// the sends.
				TempEvent.currencyAmount = "" + IntelPvpRewardAmount;
			}
			else
			{
				TempEvent.currencyAmount = currencyamount;
			}
		}
		else
		{
			TempEvent.currencyAmount = iswon
				? "" + m_CurrentSelectedMission.MissionReward.CurrencyReward.IntelCurrency
				: currencyamount;
		}

		TempEvent.accountBalance = "" + m_playerProfile.Wallet.IntelCurrency;

		if(TempEvent.currencyAmount != currencyamount )
		{
			TempEvent.Param_10 = "Source";
		}else
		{
			TempEvent.Param_10 = string.Empty;
		}

		TempEvent.SendEvent();
		
		// Premium
		TempEvent.currencyID = "3";

		if (iswon && !GlobalManager.Get.IsPVP)
		{
			TempEvent.currencyAmount =
				"" + m_CurrentSelectedMission.MissionReward.CurrencyReward.PremiumCurrecny;
		}
		else
		{
			TempEvent.currencyAmount = currencyamount;
		}
		
		TempEvent.accountBalance = "" + m_playerProfile.Wallet.PremiumCurrecny;

		if(TempEvent.currencyAmount != currencyamount )
		{
			TempEvent.Param_10 = "Source";
		}
		else
		{
			TempEvent.Param_10 = string.Empty;
		}
		
		TempEvent.SendEvent();

		if (GlobalManager.Get.IsPVP)
		{
			SendRGAforPVPVehicles(iswon);
		}
	}

	//for percentage of the mission completed in that tier
	private float GetCompletePercentageForTier(int _tierIndex)
	{
		// Percent of the tier's PVE missions done; returns 0 while the tutorial is before
		// S1_LOAD_OUT_BTN. Progression, mini boss and boss missions are fetched with cluster index
		// 0. When m_currentSeledtedTier is 1 or less, the FTUE mission total is taken off both
		// counts. Example: 10+2+1 missions, 3 FTUE and 8 completed give (8−3)/10, that is 50. A
		// total of 0 or less gives 0.
		int completedMiss = 0;

		if (null != SingletonManager<TutorialManager>.Get)
		{
			if (SingletonManager<TutorialManager>.Get.CurrentState() <TutorialManager.TutorialState.S1_LOAD_OUT_BTN)
			{
				return 0;
			}
		}

		List<MissionData> ProgressionMission = GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetMissionsForCategory(eMissionCategory.Progression, _tierIndex, 0);
		List<MissionData> miniboss = GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetMissionsForCategory(eMissionCategory.Mini_Boss, _tierIndex, 0);
		List<MissionData> boss = GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetMissionsForCategory(eMissionCategory.Boss, _tierIndex, 0);

		int totalPVEMissions = ProgressionMission.Count + miniboss.Count + boss.Count - (m_currentSeledtedTier > 1 ? 0 : TutorialManager.m_totalPVEFTUEMissions);

		for(int i=0;i<ProgressionMission.Count;i++){
			if (GlobalManager.Get.m_playerProfile.IsMissionComplete(ProgressionMission[i].Key, _tierIndex))
			{
				completedMiss ++;	
			}
		}
		for(int j=0;j<miniboss.Count;j++){
			if (GlobalManager.Get.m_playerProfile.IsMissionComplete(miniboss[j].Key, _tierIndex))
			{
				completedMiss ++;	
			}
		}
		for(int k=0;k<boss.Count;k++){
			if (GlobalManager.Get.m_playerProfile.IsMissionComplete(boss[k].Key, _tierIndex))
			{
				completedMiss ++;	
			}
		}
		completedMiss -= m_currentSeledtedTier > 1 ? 0 : TutorialManager.m_totalPVEFTUEMissions;

	   if (totalPVEMissions > 0)
	   	return (completedMiss * 1f)/totalPVEMissions * 100f;

		return 0;
	}

	// for vehicles PVP
	private void SendRGAforPVPVehicles(bool iswon)
	{
		// Sends one stats event for HA and then one for LA, reusing the same event object. Weapons
		// are matched by type between each vehicle's slots and the profile's equipped weapons, in
		// slot order; each vehicle needs at least two matches.
		RGAEvent TempEvent = new RGAEvent();

		List<WeaponLoadout> PlayerEquippedWeaonWithLoadout = GlobalManager.Get.m_playerProfile.EquippedWeapons;

		string VehicleKey = GlobalManager.Get.m_playerProfile.EquippedHAVehicle.VehicleKey;
		VehicleData vehicle = GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(VehicleKey);

		List<WeaponData> havehicleweapons = new List<WeaponData>();

		for (int j = 0; j < vehicle.WeaponsSlots.Count; j++)
		{
			for (int i = 0; i < GlobalManager.Get.m_playerProfile.EquippedWeapons.Count; i++)
			{
				if (vehicle.WeaponsSlots[j].MyWeaponType == GlobalManager.Get.m_playerProfile.EquippedWeapons[i].MyWeaponType)
				{
					havehicleweapons.Add(GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(GlobalManager.Get.m_playerProfile.EquippedWeapons[i].WeaponKey, GlobalManager.Get.m_playerProfile.EquippedWeapons[i].WeaponUpgrades.AllUpgrades));
				}
			}
		}
		TempEvent.EventName = "PVP_Mission_Result_Stats_HA";
		TempEvent.Param_0 = "PVP_" + GlobalManager.Get.PVPPlayedCount;

		if(AsyncController.Instance.Currentleaguedata!=null)
		{	
			TempEvent.Param_0 = TempEvent.Param_0 + "." + AsyncController.Instance.Currentleaguedata.currentSelectedleague.name + "_" + AsyncController.Instance.Currentleaguedata.customConfigdata.GetEventTypeName();

			if(AsyncController.Instance.Currentleaguedata.customConfigdata.EventType == EVENT_TYPE.LEAGUE_EVENT){
				TempEvent.Param_0 = TempEvent.Param_0 + "_" + AsyncController.Instance.Currentleaguedata.customConfigdata.GetLeagueTypeName();
			}
		}

		TempEvent.Param_1 = VehicleKey + "." + vehicle.ThreatRating;
		TempEvent.Param_2 = havehicleweapons[0].Key + "." + havehicleweapons[0].ThreatRating;
		TempEvent.Param_3 = havehicleweapons[1].Key + "." + havehicleweapons[1].ThreatRating;
		if(havehicleweapons.Count > 2 ){
			TempEvent.Param_4 = havehicleweapons[2].Key + "." + havehicleweapons[2].ThreatRating;		
		}else{
			TempEvent.Param_4 = string.Empty;
		}

		TempEvent.Param_5 = "" + GlobalManager.Get.GetUserPVPBaseThreatRating(GlobalManager.Get.m_currentOpponentProfile);
		TempEvent.Param_6 = m_playerProfile.PlayerData.Level.ToString();
		TempEvent.Param_7 = m_playerProfile.LastPlayedBoss;
		TempEvent.Param_8 = m_playerProfile.LastPlayedWinMission;
		TempEvent.Param_9 = iswon ? "Win" : "Loss";
		TempEvent.SendEvent();



		VehicleKey = GlobalManager.Get.m_playerProfile.EquippedLAVehicle.VehicleKey;
		vehicle = GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(VehicleKey);
		havehicleweapons.Clear();
		for (int j = 0; j < vehicle.WeaponsSlots.Count; j++)
		{
			for (int i = 0; i < GlobalManager.Get.m_playerProfile.EquippedWeapons.Count; i++)
			{
				if (vehicle.WeaponsSlots[j].MyWeaponType == GlobalManager.Get.m_playerProfile.EquippedWeapons[i].MyWeaponType)
				{
					havehicleweapons.Add(GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(GlobalManager.Get.m_playerProfile.EquippedWeapons[i].WeaponKey, GlobalManager.Get.m_playerProfile.EquippedWeapons[i].WeaponUpgrades.AllUpgrades));
				}
			}
		}
		TempEvent.EventName = "PVP_Mission_Result_Stats_LA";
		TempEvent.Param_0 = "PVP_" + GlobalManager.Get.PVPPlayedCount;

		if(AsyncController.Instance.Currentleaguedata!=null)
		{
			TempEvent.Param_0 = TempEvent.Param_0 + "." + AsyncController.Instance.Currentleaguedata.currentSelectedleague.name + "_" + AsyncController.Instance.Currentleaguedata.customConfigdata.GetEventTypeName();

			if(AsyncController.Instance.Currentleaguedata.customConfigdata.EventType == EVENT_TYPE.LEAGUE_EVENT){
				TempEvent.Param_0 = TempEvent.Param_0 + "_" + AsyncController.Instance.Currentleaguedata.customConfigdata.GetLeagueTypeName();
			}
		}

		TempEvent.Param_1 = VehicleKey + "." + vehicle.ThreatRating;
		TempEvent.Param_2 = havehicleweapons[0].Key + "." + havehicleweapons[0].ThreatRating;
		TempEvent.Param_3 = havehicleweapons[1].Key + "." + havehicleweapons[1].ThreatRating;
		if(havehicleweapons.Count > 2 ){
			TempEvent.Param_4 = havehicleweapons[2].Key + "." + havehicleweapons[2].ThreatRating;		
		}else{
			TempEvent.Param_4 = string.Empty;
		}
		
		TempEvent.Param_5 = "" + GlobalManager.Get.GetUserPVPBaseThreatRating(GlobalManager.Get.m_currentOpponentProfile);
		TempEvent.Param_6 = m_playerProfile.PlayerData.Level.ToString();
		TempEvent.Param_7 = m_playerProfile.LastPlayedBoss;
		TempEvent.Param_8 = m_playerProfile.LastPlayedWinMission;
		TempEvent.Param_9 = iswon ? "Win" : "Loss";
		TempEvent.SendEvent();
	}

	//For IAP Entry Evnets
	public void SendRGAIAPEntry(string FromEntryName)
	{
		// Entry names containing Insufficient are tagged as the insufficient-funds popup, and all
		// others as the store button. The last-mission fields add context.
		RGAEvent TempEvent = new RGAEvent();
		TempEvent.EventName = "IAP_Store_Entry";

		if(FromEntryName.Contains("Insufficient"))
		{
			TempEvent.Param_0 = "IAP_Insufficient_Popup";
		}else
		{
			TempEvent.Param_0 = "IAP_Store_Button";
		}

		TempEvent.Param_1 = FromEntryName;
		TempEvent.Param_5 = m_playerProfile.LastPlayedMission;
		TempEvent.Param_6 = m_playerProfile.LastMissionResult;
		TempEvent.Param_7 = m_playerProfile.LastPlayedBoss;
		TempEvent.Param_8 = m_playerProfile.LastPlayedWinMission;
		TempEvent.SendEvent();
	}

	//For Game Play events
	private float GetUsedCnts(TypeInfoScript.WeaponGroup Type = TypeInfoScript.WeaponGroup.None)
	{		
		// Maps a weapon group to its fired-count stat; None and unlisted groups give 0.
		switch(Type)
		{
			case TypeInfoScript.WeaponGroup.Countermeasure :return StatManagerScript.GetStat(StatsKey.FiredCountermeasure);		
			case TypeInfoScript.WeaponGroup.Rocket : return StatManagerScript.GetStat(StatsKey.FiredRocket);		
			case TypeInfoScript.WeaponGroup.Machinegun : return StatManagerScript.GetStat(StatsKey.FiredMachinegun);		
			case TypeInfoScript.WeaponGroup.AMR : return StatManagerScript.GetStat(StatsKey.FiredAMR);
			case TypeInfoScript.WeaponGroup.Cannon : return StatManagerScript.GetStat(StatsKey.FiredCannon);
			case TypeInfoScript.WeaponGroup.Missile : return StatManagerScript.GetStat(StatsKey.FiredMissile);
			case TypeInfoScript.WeaponGroup.Bomb : return StatManagerScript.GetStat(StatsKey.FiredBomb);					

			default : return 0;
		}
	}
	/// <summary>
	/// Param_1 is countermeasures fired. Params 2 to 4 pair each current weapon's key with its
	/// fired count, which needs at least two weapons.
	/// </summary>
	private void SendRGAFor_PVE_Mission_GamePlay()
	{		
		RGAEvent TempEvent = new RGAEvent();
		TempEvent.EventName = "PVE_Mission_GamePlay";
		TempEvent.Param_0 = m_CurrentSelectedMission.MissionCategory + "." + m_CurrentSelectedMission.Key;
		TempEvent.Param_1 = "" + StatManagerScript.GetStat(StatsKey.FiredCountermeasure);	
		
		TempEvent.Param_2 = m_currentVehicleEquippedWeaponsData[0].Key + "." + GetUsedCnts(m_currentVehicleEquippedWeaponsData[0].MyType);	
		TempEvent.Param_3 = m_currentVehicleEquippedWeaponsData[1].Key + "." + GetUsedCnts(m_currentVehicleEquippedWeaponsData[1].MyType);	

		if(m_currentVehicleEquippedWeaponsData.Count > 2){
			TempEvent.Param_4 = m_currentVehicleEquippedWeaponsData[2].Key + "." + GetUsedCnts(m_currentVehicleEquippedWeaponsData[2].MyType);	
		}else{
			TempEvent.Param_4 = string.Empty;
		}
		
		TempEvent.SendEvent();
	}


	/// <summary>
	/// LA weapons fill Params 2 to 4 and HA weapons Params 5 to 7. They are matched by type as in
	/// SendRGAforPVPVehicles, and each vehicle needs at least two matches.
	/// </summary>
	private void SendRGAFor_PVP_Mission_GamePlay()
	{
		RGAEvent TempEvent = new RGAEvent();

		TempEvent.EventName = "PVP_Mission_GamePlay";
		TempEvent.Param_0 = "PVP_" + GlobalManager.Get.PVPPlayedCount;

		TempEvent.Param_1 = "" + StatManagerScript.GetStat(StatsKey.FiredCountermeasure);
		
		string VehicleKey = GlobalManager.Get.m_playerProfile.EquippedLAVehicle.VehicleKey;
		VehicleData vehicle = GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(VehicleKey);

		List<WeaponData> vehicleweapons = new List<WeaponData>();
		
		for (int j = 0; j < vehicle.WeaponsSlots.Count; j++)
		{
			for (int i = 0; i < GlobalManager.Get.m_playerProfile.EquippedWeapons.Count; i++)
			{
				if (vehicle.WeaponsSlots[j].MyWeaponType == GlobalManager.Get.m_playerProfile.EquippedWeapons[i].MyWeaponType)
				{
					vehicleweapons.Add(GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(GlobalManager.Get.m_playerProfile.EquippedWeapons[i].WeaponKey, GlobalManager.Get.m_playerProfile.EquippedWeapons[i].WeaponUpgrades.AllUpgrades));
				}
			}
		}
		TempEvent.Param_2 = "LA." + vehicleweapons[0].Key + "." + GetUsedCnts(vehicleweapons[0].MyType);	
		TempEvent.Param_3 = "LA." + vehicleweapons[1].Key + "." + GetUsedCnts(vehicleweapons[1].MyType);	

		if(vehicleweapons.Count > 2)
		{
			TempEvent.Param_4 = "LA." + vehicleweapons[2].Key + "." + GetUsedCnts(vehicleweapons[2].MyType);	
		}else
		{
			TempEvent.Param_4 = string.Empty;
		}


		string HAVKey = GlobalManager.Get.m_playerProfile.EquippedHAVehicle.VehicleKey;
		VehicleData HAvehicle = GlobalManager.Get.m_dataWarehouse.VehicleDataManager.GetVehicleForKey(HAVKey);

		List<WeaponData> HAvehicleweapons = new List<WeaponData>();

		for (int j = 0; j < HAvehicle.WeaponsSlots.Count; j++)
		{
			for (int i = 0; i < GlobalManager.Get.m_playerProfile.EquippedWeapons.Count; i++)
			{
				if (HAvehicle.WeaponsSlots[j].MyWeaponType == GlobalManager.Get.m_playerProfile.EquippedWeapons[i].MyWeaponType)
				{
					HAvehicleweapons.Add(GlobalManager.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade(GlobalManager.Get.m_playerProfile.EquippedWeapons[i].WeaponKey, GlobalManager.Get.m_playerProfile.EquippedWeapons[i].WeaponUpgrades.AllUpgrades));
				}
			}
		}
		TempEvent.Param_5 = "HA." + HAvehicleweapons[0].Key + "." + GetUsedCnts(HAvehicleweapons[0].MyType);	
		TempEvent.Param_6 = "HA." + HAvehicleweapons[1].Key + "." + GetUsedCnts(HAvehicleweapons[1].MyType);	

		if(HAvehicleweapons.Count > 2){
			TempEvent.Param_7 = "HA." + HAvehicleweapons[2].Key + "." + GetUsedCnts(HAvehicleweapons[2].MyType);	
		}else{
			TempEvent.Param_7 =  string.Empty;
		}
		
		TempEvent.SendEvent();
	}

	/// <summary>
	/// Reports asset bundle progress. Param_2 shows priority minus one, so priority 3 reads Tier 2.
	/// An unlisted checkpoint leaves Param_3 empty, and Param_5 is set only when an error message
	/// is given.
	/// </summary>
	public void SendRGAForAssetBundle(string frontOrback , string process, int priority , ASSETBUNDLE_CHECKPOINTS Location , string status , string error_msg = null)
	{
		int val = priority - 1;
		string startcheck = string.Empty;
		switch(Location)
		{
			case ASSETBUNDLE_CHECKPOINTS.GAME_LAUNCH : startcheck = "GameLaunch";break;
			case ASSETBUNDLE_CHECKPOINTS.TIER_BTNS_CLICKED : startcheck = "Tier_Button_Click";break;
			case ASSETBUNDLE_CHECKPOINTS.TIER_INTRO : startcheck = "TierIntro";break;
		}

		RGAEvent TempEvent = new RGAEvent();
		TempEvent.EventName = "Assetbundle";
		TempEvent.Param_0 = frontOrback;
		TempEvent.Param_1 = process;
		TempEvent.Param_2 = "Tier " + val;
		TempEvent.Param_3 = startcheck;
		TempEvent.Param_4 = status;

		if(error_msg !=null)
		{
			TempEvent.Param_5 = error_msg;
		}

		TempEvent.Param_6 = m_playerProfile.PlayerData.Level.ToString();
		TempEvent.Param_7 = m_playerProfile.LastPlayedBoss;
		TempEvent.Param_8 = m_playerProfile.LastPlayedWinMission;
		
		TempEvent.SendEvent();
	}

	void OnDestroy()
	{
		Debug.LogWarning("Destroy Global Manager");
	}
	
	/// <summary>
	/// Final profile step of startup; it first ensures a timer manager exists. The player counts as
	/// new only when GetIsFirstGame is true and stored XP is 0. A new player gets a fresh profile
	/// with default data, saved at once. Others load into the existing or a new profile and refresh
	/// the loadout. Once the intel generator exists, AfterPlayerProfileLoaded and LoadGame run, in
	/// that order.
	/// </summary>
	private void LoadGameDataFromPrefs()
	{
		ZalreLiaLogs.Log("RGPLUGIN :OFFLINE : LoadGameDataFromPrefs");	
		ZalreLiaLogs.Log("US: Eula prefs="+PlayerPrefs.GetInt("LegalInfoPopUpAccepted"));	
		ZalreLiaLogs.Log("US: XP =" + DataSaveUtility.Instance.GetInt("Player1XP"));
		if (AsyncController.Instance.m_timeManager == null)
		{
			AsyncController.Instance.m_timeManager = new TimerManager(DateTime.Now);
			AsyncController.Instance.m_timeManager.Init();
		}
		// A missing XP key counts as 0.
		int playersXP = DataSaveUtility.Instance.HasKey("Player1XP") ? DataSaveUtility.Instance.GetInt("Player1XP") : 0;
		
		if (GetIsFirstGame() && playersXP == 0)
		{
			ZalreLiaLogs.Log("RGPLUGIN :OFFLINE : LoadGameDataFromPrefs true");
			// do default data generation in another "new player" related file
			SingletonManager<GlobalManager>.Get.m_playerProfile = new PlayerProfile();
			SingletonManager<GlobalManager>.Get.SetDefaultDataForPlayer();
			// Saved at once so the defaults persist even if the session ends before the next save.
			SingletonManager<GlobalManager>.Get.m_playerProfile.SavePlayerData();
		}
		else
		{
			ZalreLiaLogs.Log("RGPLUGIN :OFFLINE :LoadGameDataFromPrefs false");
			if (SingletonManager<GlobalManager>.Get.m_playerProfile == null)
			{
				SingletonManager<GlobalManager>.Get.m_playerProfile = new PlayerProfile();
			}

			SingletonManager<GlobalManager>.Get.m_playerProfile.LoadPlayerData();
			SingletonManager<GlobalManager>.Get.RefreshVehicleWeaponLoadout();
		}

		if (m_intelGenerator == null)
		{
			m_intelGenerator = new IntelGenerator();
		}
		ZalreLiaLogs.Log("RGPLUGIN_LoadGameDataFromPrefs_before");
		AfterPlayerProfileLoaded();
		ZalreLiaLogs.Log("RGPLUGIN_LoadGameDataFromPrefs_After");

		LoadGame();

	}

	void DeactivatePopup()
	{
		PopupController.Instance.DeactivatePopup();
	}
	
	/// <summary>
	/// Moves the tutorial's saved start index back for six specific index and state pairs; for
	/// example, index 29 at REWARD_2_VEHICLE_2_DESC_2 becomes 25. The pair 13 at
	/// REWARDS_CURRENCY_INFO also changes the state, to PVP_LEVEL_1 at index 0. The TutorialManager
	/// then reloads the adjusted state, so it must exist.
	/// </summary>
	void HandleTutorialConsistency()
	{
		ZalreLiaLogs.Log("RGPLUGIN_HandleTutorialConsistency for "+SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex  + " and " + SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.state  );
		if (GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex == 13 &&
		    GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state.Equals(TutorialManager
			    .TutorialState.REWARDS_CURRENCY_INFO))
		{
			GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex = 0;
			GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state = TutorialManager.TutorialState.PVP_LEVEL_1;
		}

		if (GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex == 29 &&
		    GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state.Equals(TutorialManager
			    .TutorialState.REWARD_2_VEHICLE_2_DESC_2))
		{
			GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex = 25;
		}

		if (GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex == 32 &&
		    GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state.Equals(TutorialManager
			    .TutorialState.S3_HOMESCREEN_MSG_2))
		{
			GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex = 28;
		}

		if (GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex == 38 &&
		    GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state.Equals(TutorialManager
			    .TutorialState.S3_REWARD_3_CONSUMABLE))
		{
			GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex = 34;
		}

		if (GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex == 45 &&
		    GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state.Equals(TutorialManager
			    .TutorialState.S4_REWARD_4))
		{
			GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex = 41;
		}

		if (GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex == 53 &&
		    GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state.Equals(TutorialManager
			    .TutorialState.S5_REWARDS_5))
		{
			GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex = 49;
		}

		if (GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex == 63 &&
		    GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state.Equals(TutorialManager.TutorialState.S6_REWARD_6))
		{
			GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex = 60;
		}
		SingletonManager<TutorialManager>.Get.LoadCurrentState();
	}

	/// <summary>
	/// Picks the first scene. Without a tutorial manager, MainUI loads. With one, a start index of
	/// 0 or less loads the tutorial scene. Otherwise, states from S5_WANT_GRIND to the one right
	/// after it move to S5_REWARDS_5. MainUI then loads when IncrementAndcheckTutorialSceneToLoad
	/// returns false, or when it returns true and the state is POST_FTUE_WAIT or later.
	/// </summary>
	private void LoadGame()
	{
		ZalreLiaLogs.Log("RGPLUGIN_LoadGame");
		DeactivatePopup();
		if (null != SingletonManager<TutorialManager>.Get)
		{
			ZalreLiaLogs.Log("RGPLUGIN_HandleTutorialConsistency_Before");
			HandleTutorialConsistency();
			ZalreLiaLogs.Log("RGPLUGIN_HandleTutorialConsistency_After");

			ZalreLiaLogs.Log("RGPLUGIN_HandleTutorialConsistency CurrentFtueState.stateStartindex ");
			if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex <= 0)
			{
				ZalreLiaLogs.Log("RGPLUGIN_AsycController LoadGame LoadFromTutorialScene");
				SingletonManager<TutorialManager>.Get.LoadFromTutorialScene();
			}
			else
			{
				ZalreLiaLogs.Log("RGPLUGIN_AsycController LoadGame IncrementAndcheckTutorialSceneToLoad");
                if (null != SingletonManager<TutorialManager>.Get && SingletonManager<TutorialManager>.Get.CurrentState() >=
					TutorialManager.TutorialState.S5_WANT_GRIND && SingletonManager<TutorialManager>.Get.CurrentState() <=
					TutorialManager.TutorialState.S5_WANT_GRIND + 1)
				{
					SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S5_REWARDS_5 , false , false);
				}
				if (!SingletonManager<TutorialManager>.Get.IncrementAndcheckTutorialSceneToLoad())
				{
					ZalreLiaLogs.Log("RGPLUGIN_Scene loaded from FTUE Completed 1111");
					SingletonManager<GlobalManager>.Get.CheckTierAssetBundleAtLaunch();
				}
				else
				{
					if (SingletonManager<TutorialManager>.Get.CurrentState() >= TutorialManager.TutorialState.POST_FTUE_WAIT)
					{
						ZalreLiaLogs.Log("RGPLUGIN_Scene loaded from FTUE Completed 3333");
						SingletonManager<GlobalManager>.Get.CheckTierAssetBundleAtLaunch();
					}
				}
			}
		}
		else
		{
			ZalreLiaLogs.Log("RGPLUGIN_Scene loaded from FTUE Completed 2222");
			SingletonManager<GlobalManager>.Get.CheckTierAssetBundleAtLaunch();
		}
	}

	/// <summary>
	/// Converts the decimal amount to double before the currency lookup.
	/// </summary>
	public static double GetIAPPriceInUSD(decimal amount, string currencyCode)
	{
		double USDamount = 0;

		USDamount = RGCurrencyUtil.GetPriceInUSD(decimal.ToDouble(amount), currencyCode);

		return USDamount;
	}

	/// <summary>
	/// Data for one result-screen objective row: completion flag, icon name, progress and its
	/// maximum, and description.
	/// </summary>
	public class ResultScreenObjectives
	{
		public bool status;
		public string iconName;
		public float ProgressVal;
		public float MaxProgressVal;
		public string Desc;
	}
}
