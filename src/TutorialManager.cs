/*
 * Runs a first-time tutorial as an ordered list of steps. tutorialSteps holds the steps and
 * currentIndex points at the live one, while currentStatehandler.state mirrors that step's state
 * for CurrentState(). Steps advance one at a time through SetNextState/EventTrigged or jump
 * through GoToState. Each change raises the tutorial progression message, which
 * OnTutorialProgression handles with analytics events, kill targets, popups and voice-over. Each
 * step shows the shared FTUETutorialPopUp and spawns the step's CTA markers. Progress is read from
 * the player profile on Awake and written back at checkpoints listed in
 * TutorialSectionstateHandler, which can also switch scenes through the "loading" scene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class TutorialManager : SingletonManager<TutorialManager>
{
	#region public variables

	/// <summary>
	/// Default marker prefab that RefreshCTAs instantiates when a CTA entry leaves m_SpecificCTA
	/// empty.
	/// </summary>
	public GameObject m_CTAPrefab;

	public const string m_bozoMsg1="BozoMessageTrigger1";

	public const string m_bozoMsg2="BozoMessageTrigger2";

	public static int m_totalPVEFTUEMissions = 3;

	/// <summary>
	/// Each flag lets the matching "Tap_Mission" event go out at most once per manager lifetime,
	/// even if the state that sends it is entered again.
	/// </summary>
	bool m_ftue2RGATapMissionSent = false;
	bool m_ftue3RGATapMissionSent = false;
	bool m_ftue4RGATapMissionSent = false;

	/// <summary>
	/// Each value's hundreds digit groups steps by section, so range tests such as &lt;=
	/// CINE_SHOW_INDICATORS or &gt; SHIP_RETAKEN select runs of consecutive steps. The aliases at
	/// the end share values with earlier members, so they compare, switch and search exactly like
	/// the member they equal.
	/// </summary>
	public enum TutorialState
	{
		//PVP match 1
		PVP_LEVEL_1 = 100,
		CINE_START = 101,
		CINE_CARRIER = 102,
		CINE_ATTACK_ALERT = 103,
		CINE_ATTACK_DESC = 104,
		CINE_ASSIST_MSG = 105,
		CINE_SYSTEM_CHECK=106,
		CINE_SHOW_INDICATORS=107,
		CINE_ENABLE_SHIELD = 108,
		LOCATE_EMITTER = 109,
		SHIELD_DESC = 110,
		SHIELD_DESTROYED = 111,
		VICTORY_1 = 112,
		REWARDS_CURRENCY_INFO = 113,

		// 2 match
		PVP_LEVEL_2 = 200,
		FIGHT_2 = 201,
		SWITCH_VEHICLE = 202,
		ATTACK_MSG = 203,
		INCOMING_RPG = 204,
		TAP_ON_MISSILE = 205,
		MISSILE_EVADED = 206,
		TAKEDOWN_AIRCRAFTS = 207,
		SHIP_RETAKEN = 208,
		CINE_COMMANDCENTER_DESC_1 = 209,
		CINE_COMMANDCENTER_DESC_2 = 210,
		VICTORY_2 = 211,
		REWARD_2 = 212,
		REWARD_2_VEHICLE_1_DESC_1 = 213,
		REWARD_2_VEHICLE_2_DESC_1 = 214,
		REWARD_2_VEHICLE_2_DESC_2 = 215,

		// Mapscreen
		S3_GO_TO_HOMESCREEN = 300,
		S3_HOMESCREEN_MSG_1 = 301,
		S3_HOMESCREEN_MSG_2 = 302,
		S3_GO_TO_MAPSCREEN = 303,
		S3_MAPSCREEN_MSG_1 = 304,
		S3_MAPSCREEN_MSG_2 = 305,
		S3_GO_TO_MISSION = 306,
		S3_REWARD_3 = 307,
		S3_REWARD_3_CONSUMABLE = 308,

		S4_GO_TO_MAPSCREEN = 401,
		S4_MAPSCREEN_MSG_1 = 402,
		S4_MAPSCREEN_MSG_1_HIDE = 403,
		S4_CONSUMABLE = 404,
		S4_CONSUMABLE_SELECTED = 405,
		S4_GO_TO_MISSION = 406,
		S4_REWARD_4 = 407,

		S5_GO_TO_MAPSCREEN = 501,
		S5_MAPSCREEN_MSG_1 = 502,
		S5_LOADOUT_ARROW = 503,
		S5_PURCHASE_POPUP = 504,
		S5_PURCHASE_MSG = 505,
		S5_MET_THREAT_RATING = 506,
		S5_GO_TO_MISSION = 507,
		S5_REWARDS_5=508,

		PVE_ENDS=600,
		S6_LOADOUT_MSG = 601,
		S6_FIND_MATCH = 602,
		S6_OPPONENT_INFO = 603,
		S6_GO_TO_MISSION = 604,
		S6_DESTROY_SHIELD_SHIP = 605,
		S6_SHIP_DESTROYED = 606,
		S6_DESTROY_CARRIER_SHIP = 607,
		S6_DESTROY_BRIDGES = 608,
		S6_VICTORY = 609,
		S6_REWARD_6 = 610,
		S6_TAP_ON_BASE=611,

		S7_GO_TO_BASE = 700,
		S7_SHOW_CARRIER_MSG = 701,
		S7_HIDE_CARRIER_MSG = 702,
		S7_SHOW_SHIELD_MSG = 703,
		S7_HIDE_SHIELD_MSG = 704,
		S7_SHOW_DESTROYER_MSG = 705,
		S7_HIDE_DESTROYER_MSG = 706,
		S7_SHOW_ECONOMY_MSG = 707,
		S7_HIDE_ECONOMY_MSG = 708,
		/// <summary>
		/// Being above every step value, this is what makes CheckISPVPTutorialCompleted's &gt;=
		/// test true only here and at NONE.
		/// </summary>
		TUTORIAL_COMPLETED = 1000,
		NONE = 10000,
		// the same steps under the names other screens use
		PVE_MAIN_STARTS = REWARD_2_VEHICLE_2_DESC_2, S1_WHEELMENU_10 = S3_GO_TO_HOMESCREEN, S1_LOAD_OUT_BTN = S3_GO_TO_HOMESCREEN, S3_INTRO_3 = S3_GO_TO_HOMESCREEN,
		HOME_SCREEN_MSG4 = S3_GO_TO_MAPSCREEN, S3_REWARDS_3 = S3_REWARD_3, PVE_PERK_UNLOCKED_L5 = S4_CONSUMABLE, PVE_EXP_UNLOCKED_L5 = S4_CONSUMABLE_SELECTED, CONSUMABLE_3 = S4_CONSUMABLE_SELECTED,
		S6_LIST_ITEM_2_NEUTRAL_1 = S5_PURCHASE_POPUP, S6_PURCHASE_MSG_NEUTRAL_2 = S5_PURCHASE_MSG, COMPONENT_ADDED_UPGRADE = S5_PURCHASE_MSG, EVENT_SELECTMISSION_THREATRATING = S5_MET_THREAT_RATING,
		MISSION_5 = S5_GO_TO_MISSION, S5_STRIKER_1 = S5_GO_TO_MISSION, S5_STRIKER_6 = S5_GO_TO_MISSION, S5_WANT_GRIND = S5_GO_TO_MISSION, S5_LAST = S5_REWARDS_5,
		PVP_TUTORIAL_PRE = PVE_ENDS, POST_FTUE_WAIT = PVE_ENDS, MISSION_RESULT_SELECT_NEXT = PVE_ENDS, S6_GO_HANGER = S6_LOADOUT_MSG, PVP_S1_INCOMING_COMM_SIGNAL = S6_FIND_MATCH,
		PVP_BUILD_DESC_1 = S6_OPPONENT_INFO, S7_START_PVP_MISSION = S6_GO_TO_MISSION, PVP_DESTROY_HELO = S6_DESTROY_SHIELD_SHIP, SP4_MISSION = S6_VICTORY, PVP_GET_GOLD_1 = S6_REWARD_6,
		SP14_ZOOMOUT = S6_TAP_ON_BASE, PVP_ENDS = S6_TAP_ON_BASE, S8_MENU_SUCCESS = S7_GO_TO_BASE, FTUE_COMPLETE = TUTORIAL_COMPLETED, FTUE_DONE = TUTORIAL_COMPLETED,

	};



	/// <summary>
	/// Links a checkpoint state to the step index where it begins and to an optional scene. The
	/// inspector array TutorialSectionstateHandler holds the checkpoints, and currentStatehandler
	/// carries the live state.
	/// </summary>
	[System.Serializable]
	public class FTUEStateHandler
	{
		public TutorialState state;
		public string SceneToLoad;
		public int stateStartindex;

		public FTUEStateHandler()
		{
			state = TutorialState.PVP_LEVEL_1;
			stateStartindex = 0;
		}

		/// <summary>
		/// Loads anything only when the state matches and a scene name is set. In that case it
		/// stores the target under the PlayerPrefs key "NextLevelToLoad" and switches to the
		/// "loading" scene. Returning true tells LoadFromTutorialScene to stop searching.
		/// </summary>
		public bool CheckAndLoadScene(TutorialState currentstate)
		{
			if (currentstate == state && !string.IsNullOrEmpty (SceneToLoad)) 
			{
				PlayerPrefs.SetString ("NextLevelToLoad", SceneToLoad);
				Application.LoadLevel ("loading");
				return true;
			}
				return false;
		}

		public bool IsStateMatched(TutorialState currentstate)
		{
			return currentstate == state;
		}

		/// <summary>
		/// Same scene switch as CheckAndLoadScene but with no state check; an empty SceneToLoad
		/// does nothing.
		/// </summary>
		public void LoadScene()
		{
			if (!string.IsNullOrEmpty (SceneToLoad)) 
			{
				PlayerPrefs.SetString ("NextLevelToLoad", SceneToLoad);
				Application.LoadLevel ("loading");
			}
		}
	}


	/// <summary>
	/// Checkpoint table that SaveNextCheckPoint, LoadFromTutorialScene and
	/// IncrementAndcheckTutorialSceneToLoad search by stateStartindex and state.
	/// </summary>
	public FTUEStateHandler[] TutorialSectionstateHandler;

	/// <summary>
	/// CurrentState() reads this object's state, and EventTrigged and GoToState write it. After
	/// LoadFromTutorialScene assigns an entry of TutorialSectionstateHandler here, both names refer
	/// to the same object, so later writes change that entry too.
	/// </summary>
	public FTUEStateHandler currentStatehandler;
	public FTUETutorialPopUp FTUEPOpUp;
	/// <summary>
	/// Counters reset in OnTutorialProgression when SHIELD_DESC (target 1) or TAKEDOWN_AIRCRAFTS
	/// (target 2) begins, and counted up in GameObjectsKilled.
	/// </summary>
	int m_UnitsKilled;
	int m_UnitsToKill;
	/// <summary>
	/// Makes OnLevelWasLoaded act only on the first scene load this object sees; it is never
	/// cleared.
	/// </summary>
	bool m_isLevelLoaded;
	/// <summary>
	/// True from the start of TypeText until one frame after its last character.
	/// </summary>
	public bool m_IsTyping;
	/// <summary>
	/// Markers owned by this manager; ClearCTAs destroys all of them, and GetCurrentCTA returns the
	/// first one.
	/// </summary>
	List<GameObject> m_SpawnedCTAs = new List<GameObject> ();

	/// <summary>
	/// Describes one call-to-action marker: its prefab, anchor corner, offset, rotation, show delay
	/// and optional parent.
	/// </summary>
	[System.Serializable]
	public class CTA
	{
		public enum XPivot
		{
			LEFT,
			CENTER,
			RIGHT
		}
		/// <summary>
		/// Each value is multiplied by 0.5 to give an anchor coordinate, so BOTTOM, MIDDLE and TOP
		/// map to y 0, 0.5 and 1. XPivot's implicit 0, 1 and 2 map LEFT, CENTER and RIGHT the same
		/// way.
		/// </summary>
		public enum YPivot
		{
			TOP = 2,
			MIDDLE = 1,
			BOTTOM = 0
		}

		/// <summary>
		/// The spawned instance is named this plus "_CTA".
		/// </summary>
		public string m_CTAName;
		public YPivot m_PivotY=YPivot.MIDDLE;
		public XPivot m_PivotX=XPivot.CENTER;
		public Vector2 m_Position;
		public GameObject m_SpecificCTA;
		public float m_Rotation;

		/// <summary>
		/// Above 0 shows the marker after that many seconds, exactly -1 keeps it inactive with
		/// nothing scheduled to enable it, and 0 shows it at once. Any other negative value shows
		/// it at once, and FindAndSetParent then polls for the parent.
		/// </summary>
		public float m_Delay;
		/// <summary>
		/// Name passed to GameObject.Find; null or empty parents the marker to the tagged canvas
		/// instead.
		/// </summary>
		public string m_Parent;
	}
	#endregion

	#region TutorialMessages

	/// <summary>
	/// Seconds per character in TypeText; at 0.2 a 10-character text takes about 2 seconds.
	/// </summary>
	public float typewritingdelay = 0.2f;
	#endregion
	/// <summary>
	/// Analytics read CurrentState() before the skip message is raised, so the skip is reported
	/// against the state as it stood. Hiding the prompt afterwards means the next tap in Update
	/// shows the prompt again rather than skipping.
	/// </summary>
	public void SkipIntro(TutorialState toState)
	{
		if(AudioController.Instance)
			AudioController.Instance.SkipFtueVo(toState);

		Debug.LogWarning("skip intro called TutorialManager.Get.CurrentState()  "+TutorialManager.Get.CurrentState()+" toState "+toState);
		CheckForTutorialSkipRGA ();
		MessageManagerScript.SkipIntroEvent(toState);

		FTUEPOpUp.m_TapToSkipIntro.SetActive (false);
	}
	#region NEW_CTA_FUNCTIONS
	/// <summary>
	/// Destroy takes effect at the end of the frame, but the list is emptied right away, so
	/// GetCurrentCTA returns null straight after.
	/// </summary>
	public void ClearCTAs()
	{
		foreach(GameObject cta in m_SpawnedCTAs)
		{
			Destroy (cta);
		}

		m_SpawnedCTAs.Clear ();
	}
	/// <summary>
	/// Refreshs the ctAs. List of CTAs in tutorialsection to be refreshed and respawned
	/// </summary>
	/// <param name="tutorialsection">Tutorialsection.</param>
	public void RefreshCTAs( TutorialSection tutorialsection)
	{
		
		// Old markers are cleared first so they never stack. In the loading and bootstrap scenes
		// the method returns with no markers at all.
		ClearCTAs ();

		if (Application.loadedLevelName == "loading" || Application.loadedLevelName == "bootstrap")
			return;

		// Found by tag here, while TutorialPOpup and CustomTutorialPopup look the canvas up by
		// name.
		GameObject canvas = GameObject.FindGameObjectWithTag ("Canvas");
		Debug.LogError (" Refresing CTA " + tutorialsection.m_CTAList.Length +" at "+TutorialManager.Get.CurrentState());
		if (tutorialsection.m_CTAList.Length > 0) {
			for (int i = 0; i < tutorialsection.m_CTAList.Length; i++) {
				GameObject cta = null;
				if (tutorialsection.m_CTAList [i].m_SpecificCTA != null) {
					cta = GameObject.Instantiate (tutorialsection.m_CTAList [i].m_SpecificCTA) as GameObject;
				} else {
					cta = GameObject.Instantiate (SingletonManager<TutorialManager>.Get.m_CTAPrefab) as GameObject;
				}
                
				cta.name=tutorialsection.m_CTAList [i].m_CTAName+"_CTA";
				m_SpawnedCTAs.Add (cta);
				Debug.LogError ("Spawning CTA after refreshing "+tutorialsection.m_CTAList [i].m_CTAName);

				// Delayed markers start inactive, and EnableAfterDuration turns them on later.
				if (tutorialsection.m_CTAList [i].m_Delay > 0)
				{
					cta.SetActive (false);
					StartCoroutine (EnableAfterDuration (cta, tutorialsection.m_CTAList [i].m_Delay));
				}

				if (tutorialsection.m_CTAList [i].m_Delay == -1) {
					cta.SetActive (false);
				}

				RectTransform ctaRect = cta.GetComponent<RectTransform> ();
				// Anchors and pivot are set to the same corner, so m_Position is an offset from
				// it. For example RIGHT with TOP gives (1, 1), measured from the top-right corner.
				ctaRect.anchorMin = ctaRect.anchorMax = ctaRect.pivot = new Vector2 ((((int)tutorialsection.m_CTAList [i].m_PivotX) * 0.5f), (((int)tutorialsection.m_CTAList [i].m_PivotY) * 0.5f));
				ctaRect.anchoredPosition = tutorialsection.m_CTAList [i].m_Position;

				// With a parent name, parenting waits for FindAndSetParent and the marker stays
				// unparented until that object is found. SetParent with false keeps the anchored
				// values set above.
				if (tutorialsection.m_CTAList [i].m_Parent != null && tutorialsection.m_CTAList[i].m_Parent != "" )
				{
					StartCoroutine (FindAndSetParent (cta, tutorialsection.m_CTAList [i].m_Parent,tutorialsection.m_CTAList [i].m_Delay));
				}
				else {
					ctaRect.SetParent (canvas.transform, false);
				}

				// Rotates about the screen's z axis by m_Rotation degrees.
				ctaRect.Rotate (Vector3.forward, tutorialsection.m_CTAList [i].m_Rotation);

				// If the newest popup in the history is an OKPopup, the marker takes the sibling
				// index just before that popup's, so the popup draws over it.
				GameObject popup = PopupController.Instance.popUpHistory.Count > 0 ? PopupController.Instance.popUpHistory.Peek () : null;

				if (popup != null && popup.GetComponent<OKPopup>() != null)
				{
					ctaRect.SetSiblingIndex (popup.GetComponent<RectTransform> ().GetSiblingIndex () - 1);
				}
					
			}
		}
	}

	/// <summary>
	/// With a positive delay it looks for the parent once after waiting and leaves the object
	/// unparented if nothing is found. With zero or a negative delay, including -1, it searches
	/// every frame until the named object appears.
	/// </summary>
	IEnumerator FindAndSetParent(GameObject obj,string parentName, float duration)
	{
		if (duration > 0)
		{
			yield return new WaitForSeconds (duration);
			GameObject parentObj = GameObject.Find (parentName);

			if (parentObj != null) {
				obj.transform.SetParent (parentObj.transform, false);
			}
		} else
		{
			GameObject parentObj = GameObject.Find (parentName);

			while (parentObj==null)
			{
				parentObj = GameObject.Find (parentName);
				yield return null;
			}
			obj.transform.SetParent (parentObj.transform, false);
		}
	}

	/// <summary>
	/// The null check covers a marker destroyed by ClearCTAs during the wait. Moving it to the last
	/// sibling makes it draw above everything else under its parent.
	/// </summary>
	IEnumerator EnableAfterDuration(GameObject obj,float duration)
	{
		yield return new WaitForSeconds (duration);
		if (obj != null) 
		{
			obj.transform.SetAsLastSibling ();
			obj.SetActive (true);
		}
	}
	/// <summary>
	/// Gets the current CTA.
	/// </summary>
	/// <returns>The first spawned CTA, or null.</returns>

	public GameObject GetCurrentCTA()
	{
		if (m_SpawnedCTAs.Count > 0)
			return m_SpawnedCTAs [0];
		return null;
	}
	#endregion

	public void ShowSkipMessage()
	{
		if (FTUEPOpUp != null) {	
			FTUEPOpUp.m_TapToSkipIntro.SetActive (true);
		}
	}

	/// <summary>
	/// activeInHierarchy is false while OnGamePause hides the popup, so no skip can happen during a
	/// pause.
	/// </summary>
	public bool CanSkipIntro()
	{
		if (FTUEPOpUp == null) {
			return false;
		}
		return FTUEPOpUp.m_TapToSkipIntro.activeInHierarchy;
	}

	#region TutorialState
	/// <summary>
	/// One tutorial step: its state, its text variants, the info box layout and its CTA markers. It
	/// also sets how the step advances, and its own XPivot/YPivot place the info box in the popup.
	/// </summary>
	[System.Serializable]
	public class TutorialSection
	{
		public enum NextTriggerType
		{
			AutoChange,
			EventTrigger
		}
		public enum XPivot
		{
			LEFT,
			CENTER,
			RIGHT
		}
		public enum YPivot
		{
			TOP = 2,
			MIDDLE = 1,
			BOTTOM = 0
		}

		public string stateName;
		public TutorialState state;
		public Sprite characterImage;
		public Sprite helpImage;

		public CTA[] m_CTAList;

		public string tutorialText;
		public string tutorialTextTvOS;
		public string tutorialTextGamepad;
		/// <summary>
		/// AutoChange makes TutorialPOpup pass AutoChangeNextState as the popup's completion
		/// callback. EventTrigger waits for some other caller of SetNextState or GoToState.
		/// </summary>
		public NextTriggerType nextTutorialTriggerType;
		public float autoChangeDelay;
		public bool isTapToContinue;
		public Vector2 size=new Vector2(474,100);
		public Vector2 position=new Vector2(-236,-346);
		public XPivot m_InfoBoxPivotX =XPivot.CENTER;
		public YPivot m_InfoBoxPivotY = YPivot.MIDDLE;

		public float textPlayDuration = 1;
		public bool showCharacterOnRight;

		/// <summary>
		/// Private, so Unity does not serialize it, and it starts at 0 each run. EventTrigged
		/// counts a step as it is left, and GoToState counts it as it is entered.
		/// </summary>
		int visitCount = 0;
		public bool autoHide = false;
		[BitMask(typeof(AvailablePlatforms))]
		public AvailablePlatforms selectedPlatform=AvailablePlatforms.TVOS|AvailablePlatforms.STEAM|AvailablePlatforms.IOS|AvailablePlatforms.ANDROID;

		public void Visited()
		{
			visitCount++;
		}

		public int Visits()
		{
			return visitCount;
		}
	}

	/// <summary>
	/// Popup prefabs added to PopupController.m_Popups before "FTUETutorialPopUp" is activated by
	/// name.
	/// </summary>
	public GameObject[] tutorialPopUp;

	/// <summary>
	/// EventTrigged and SetTutorialPopUp check this against tutorialSteps.Length; GetCurrentStep,
	/// CurrentStateVisits, AutoChangeNextState and RefreshCTAs() index with it directly.
	/// </summary>
	int currentIndex = 0;

	public TutorialSection[] tutorialSteps;

	/// <summary>
	/// Checkpoint state read from the profile and reassigned by
	/// IncrementAndcheckTutorialSceneToLoad; CheckISPVPTutorialCompleted and LoadFromTutorialScene
	/// test it.
	/// </summary>
	TutorialState checkPoint;

	public TutorialSection GetCurrentStep()
	{
		return tutorialSteps [currentIndex];
	}

	/// <summary>
	/// DontDestroyOnLoad keeps the manager alive across the "loading" scene. LoadCurrentState runs
	/// after base.Awake and needs GlobalManager's player profile to be ready by then.
	/// </summary>
	protected override void Awake()
	{
		DontDestroyOnLoad (gameObject);
		base.Awake ();
		LoadCurrentState ();
	}

	/// <summary>
	/// Subscriptions are undone in OnDestroy. Voice-over is loaded only while the state is below
	/// S6_FIND_MATCH (602).
	/// </summary>
	void Start()
	{
		MessageManagerScript.GameObjectDiedEventList +=GameObjectsKilled;
		MessageManagerScript.TutorialProgressionEventList += OnTutorialProgression;
		MessageManagerScript.PauseGameEventList += OnGamePause;
		MessageManagerScript.UnPauseGameEventList += OnGameUnPause;

		if (null != AudioController.Instance && CurrentState() < TutorialState.S6_FIND_MATCH) {
			AudioController.Instance.LoadFtueVO ();
		}
	}
	void OnGamePause()
	{
		if(FTUEPOpUp!=null)
		FTUEPOpUp.gameObject.SetActive(false);
	}
	void OnGameUnPause()
	{
		if(FTUEPOpUp!=null)
		FTUEPOpUp.gameObject.SetActive(true);
	}
	/// <summary>
	/// A tap is handled in two ranges: states up to CINE_SHOW_INDICATORS (100–107) skip to
	/// CINE_SHOW_INDICATORS, and CINE_COMMANDCENTER_DESC_1/2 (209–210) skip to VICTORY_2. For
	/// example at CINE_CARRIER the first tap only shows the prompt and the second calls SkipIntro.
	/// </summary>
	void Update()
	{
		
		// this is for pc/ios/android tutorial skip
		if (Input.GetMouseButtonDown (0) && SingletonManager<TutorialManager>.Get!=null) 
		{
			// cinematics
			if (SingletonManager<TutorialManager>.Get.CurrentState () <= TutorialState.CINE_SHOW_INDICATORS ) 
			{
				if(SingletonManager<TutorialManager>.Get.CanSkipIntro())
				SingletonManager<TutorialManager>.Get.SkipIntro(TutorialState.CINE_SHOW_INDICATORS);
				else
					SingletonManager<TutorialManager>.Get.ShowSkipMessage();
			} else if (SingletonManager<TutorialManager>.Get.CurrentState () > TutorialState.SHIP_RETAKEN && SingletonManager<TutorialManager>.Get.CurrentState () <= TutorialState.CINE_COMMANDCENTER_DESC_2 ) {
				if(SingletonManager<TutorialManager>.Get.CanSkipIntro())
				SingletonManager<TutorialManager>.Get.SkipIntro(TutorialState.VICTORY_2);
				else
					SingletonManager<TutorialManager>.Get.ShowSkipMessage();
			}



		}
	}
	/// <summary>
	/// Each killed object must carry a TypeInfoScript in the two counting states. With
	/// TAKEDOWN_AIRCRAFTS and a target of 2, the second aircraft death marks the mission won and
	/// advances one step. Later kills fall under the new state. In TUTORIAL_COMPLETED any death
	/// destroys this manager.
	/// </summary>
	void GameObjectsKilled(GameObject gob,GameObject projectile)
	{
		switch (SingletonManager<TutorialManager>.Get.CurrentState())
		{
		case TutorialManager.TutorialState.SHIELD_DESC:
			if (gob.GetComponent<TypeInfoScript> ().m_UnitType == TypeInfoScript.UnitType.ShieldShip) 
			{
				m_UnitsKilled++;
				if (m_UnitsKilled >= m_UnitsToKill) 
				{
					GlobalManager.Get.m_isPVEMissionWon = true;
					TutorialManager.Get.SendRGA ("FTUE_1", "Shieldship_Destroy", null, null, null, null);
					SingletonManager<TutorialManager>.Get.SetNextState ();
				}
			}
			break;
			case TutorialManager.TutorialState.LOCATE_EMITTER:
			break;
			case TutorialManager.TutorialState.TAKEDOWN_AIRCRAFTS:
			if (gob.GetComponent<TypeInfoScript> ().m_UnitType == TypeInfoScript.UnitType.AnyAircraft) 
			{
				m_UnitsKilled++;
				if (m_UnitsKilled >= m_UnitsToKill) 
				{
					GlobalManager.Get.m_isPVEMissionWon = true;
					SingletonManager<TutorialManager>.Get.SetNextState ();
				}
			}
			break;
			case TutorialState.TUTORIAL_COMPLETED:
			
			Destroy (gameObject);
			break;
		}
	}
	/// <summary>
	/// Maps the state being skipped from to a video-skip event. States not listed, such as
	/// CINE_ATTACK_ALERT or CINE_COMMANDCENTER_DESC_2, send nothing.
	/// </summary>
	void CheckForTutorialSkipRGA()
	{
		switch(SingletonManager<TutorialManager>.Get.CurrentState())
		{
		case TutorialManager.TutorialState.PVP_LEVEL_1:
		case TutorialManager.TutorialState.CINE_START:
			
			SendRGA ("FTUE_1", "Video_1_Skip", null, null, null, null) ;
			Debug.LogError("video 1 skip");
			break;
			case TutorialManager.TutorialState.CINE_CARRIER:
			
			SendRGA ("FTUE_1", "Video_2_Skip", null, null, null, null) ;
			Debug.LogError("video 2 skip");
			break;
			case TutorialManager.TutorialState.CINE_ATTACK_DESC:
			
			SendRGA ("FTUE_1", "Video_3_Skip", null, null, null, null) ;
			Debug.LogError("video 3 skip");
			break;
			case TutorialManager.TutorialState.CINE_SYSTEM_CHECK:
			SendRGA ("FTUE_1", "Video_4_Skip", null, null, null, null) ;
			Debug.LogError("video 4 skip");
			break;
			case TutorialManager.TutorialState.CINE_SHOW_INDICATORS:
			SendRGA ("FTUE_1", "Video_5_Skip", null, null, null, null) ;
			Debug.LogError("video 5 skip");
			break;
			case TutorialManager.TutorialState.CINE_COMMANDCENTER_DESC_1:
			SendRGA ("FTUE_2", "Video_8_Skip", null, null, null, null);
			Debug.LogError("video 8 skip");
			break;
		}
	}

	/// <summary>
	/// After 0.2 seconds it moves the tutorial popup to the last sibling so it draws over anything
	/// opened in the meantime.
	/// </summary>
	IEnumerator ChangeTutorialPopupIndex()
	{
		yield return new WaitForSeconds (0.2f);
		if (SingletonManager<TutorialManager>.Get.FTUEPOpUp != null) {
			SingletonManager<TutorialManager>.Get.FTUEPOpUp.GetComponent<RectTransform> ().SetAsLastSibling ();
		}
	}

	/// <summary>
	/// Runs for every state change raised by EventTrigged or GoToState, and reads the new state.
	/// Most cases only send an analytics event; the rest reset kill targets, end missions, grant
	/// currency or toggle info panels.
	/// </summary>
	void OnTutorialProgression()
	{
		switch(SingletonManager<TutorialManager>.Get.CurrentState())
		{
		case TutorialManager.TutorialState.PVP_LEVEL_1:
		case TutorialManager.TutorialState.CINE_START:
			SendRGA ("FTUE_1", "Video_1_Start", null, null, null, null) ;
			break;
		case TutorialManager.TutorialState.CINE_CARRIER:
			SendRGA ("FTUE_1", "Video_2_Start", null, null, null, null) ;
			break;
		case TutorialManager.TutorialState.CINE_ATTACK_ALERT:
			SendRGA ("FTUE_1", "Video_3_Start", null, null, null, null) ;
			break;
		case TutorialManager.TutorialState.REWARDS_CURRENCY_INFO:
			break;
		case TutorialManager.TutorialState.SHIELD_DESC:
			// Counters are reset here, before any kill in this step is counted.
			m_UnitsKilled = 0;
			m_UnitsToKill = 1;
			break;
			
		// Both victory states end the mission as completed and close the top popup.
		case TutorialManager.TutorialState.VICTORY_1:
			MessageManagerScript.MissionEndEvent (MissionManagerScript.MissionState.Completed);
			PopupController.Instance.DeactivatePopup ();
			break;
			
		case TutorialManager.TutorialState.CINE_SYSTEM_CHECK:
			SendRGA ("FTUE_1", "Video_4_Start", null, null, null, null) ;
			break;
			
		case TutorialManager.TutorialState.TAKEDOWN_AIRCRAFTS:
			m_UnitsKilled = 0;
			m_UnitsToKill = 2;
			break;
			
		case TutorialManager.TutorialState.ATTACK_MSG:
			break;
			
		case TutorialManager.TutorialState.TAP_ON_MISSILE:
			break;
			
		case TutorialManager.TutorialState.VICTORY_2:
			MessageManagerScript.MissionEndEvent (MissionManagerScript.MissionState.Completed);
			PopupController.Instance.DeactivatePopup ();
			break;
			
		case TutorialManager.TutorialState.S5_MET_THREAT_RATING:
			break;
			
		// Adds 2 premium currency each time this state is entered, then raises the tutorial popup
		// after 0.2 seconds.
		case TutorialManager.TutorialState.S5_PURCHASE_POPUP:
			CurrencyHolder currency=new CurrencyHolder();
			currency.GrindCurrency = 0;
			currency.IntelCurrency = 0;
			currency.PremiumCurrecny = 2;
			GlobalManager.Get.AddCurrency(currency);
			StartCoroutine (ChangeTutorialPopupIndex ());
			break;
			
		case TutorialManager.TutorialState.S6_LOADOUT_MSG:
			FTUEPOpUp.m_InformationContainer1.SetActive (true);
			FTUEPOpUp.m_InformationContainer2.SetActive (true);
			break;
			
		case TutorialManager.TutorialState.S6_FIND_MATCH:
			FTUEPOpUp.m_InformationContainer1.SetActive (false);
			FTUEPOpUp.m_InformationContainer2.SetActive (false);
			break;
		case TutorialManager.TutorialState.TUTORIAL_COMPLETED:
			PopupController.Instance.DeactivatePopup ();
			break;
		case TutorialManager.TutorialState.CINE_SHOW_INDICATORS:
			SendRGA ("FTUE_1", "Video_5_Start", null, null, null, null) ;
			break;
		case TutorialManager.TutorialState.CINE_ENABLE_SHIELD:
			SendRGA ("FTUE_1", "Video_6_Start", null, null, null, null) ;
			break;
		case TutorialManager.TutorialState.SWITCH_VEHICLE:
			SendRGA ("FTUE_2", "Vehicle_Switch", null, null, null, null) ;
			break;
		case TutorialManager.TutorialState.MISSILE_EVADED:
			SendRGA ("FTUE_2", "Destroy_Flares", null, null, null, null) ;
			break;
		case TutorialManager.TutorialState.SHIP_RETAKEN:
			SendRGA ("FTUE_2", "Target_Destroy", null, null, null, null) ;
			break;
		case TutorialManager.TutorialState.CINE_COMMANDCENTER_DESC_1:
			SendRGA ("FTUE_2", "Video_8_Start", null, null, null, null);
			break;
		case TutorialManager.TutorialState.REWARD_2_VEHICLE_1_DESC_1:
			SendRGA ("FTUE_2", "Vehicle_Rewards_1", null, null, null, null);
			break;
		case TutorialManager.TutorialState.REWARD_2_VEHICLE_2_DESC_2:
			SendRGA ("FTUE_2", "Vehicle_Rewards_2", null, null, null, null);
			break;
		case TutorialManager.TutorialState.S3_GO_TO_HOMESCREEN:
			SendRGA ("FTUE_2", "Continue_Button", null, null, null, null);
			break;
		case TutorialManager.TutorialState.S3_GO_TO_MAPSCREEN:
			SendRGA ("FTUE_2", "Campaign", null, null, null, null);
			break;
		case TutorialManager.TutorialState.S3_MAPSCREEN_MSG_2:
			SendRGA ("FTUE_2", "Tap_to_Continue", null, null, null, null);
			break;
		case TutorialManager.TutorialState.S3_GO_TO_MISSION:
				if (!m_ftue2RGATapMissionSent) {
					m_ftue2RGATapMissionSent = true;
					SendRGA ("FTUE_2", "Tap_Mission", null, null, null, null);
				}
			break;
		case TutorialManager.TutorialState.S4_MAPSCREEN_MSG_1_HIDE:
				if (!m_ftue3RGATapMissionSent) {
					m_ftue3RGATapMissionSent = true;
					SendRGA ("FTUE_3", "Tap_Mission", null, null, null, null);
				}
			break;
		case TutorialManager.TutorialState.S5_LOADOUT_ARROW:
				if (!m_ftue4RGATapMissionSent) {
					m_ftue4RGATapMissionSent = true;
					SendRGA ("FTUE_4", "Tap_Mission", null, null, null, null);
				}
			break;
		case TutorialManager.TutorialState.S4_CONSUMABLE_SELECTED:
				SendRGA ("FTUE_4", "Select_Airstrike", null, null, null, null);
			break;
		case TutorialManager.TutorialState.S5_GO_TO_MAPSCREEN:
			SendRGA ("FTUE_4", "Tap_to_Continue", null, null, null, null);
			break;
			
		default:
			break;
		}
		// Voice-over for the new state always plays. Past S3_GO_TO_HOMESCREEN (300) the cache is
		// cleared right after that play call.
		if (AudioController.Instance != null) {
			AudioController.Instance.PlayFTUEVo (CurrentState ());
		}
		if (CurrentState () > TutorialState.S3_GO_TO_HOMESCREEN) {
			if (AudioController.Instance != null) 
			{
				AudioController.Instance.ClearFtueVo ();	
			}
		}

	}

	/// <summary>
	/// Only on the first load, and only when the loaded scene is the handler's scene and the state
	/// is still PVP_LEVEL_1, is the popup shown.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		if (!m_isLevelLoaded) {
			m_isLevelLoaded = true;
	
			Debug.LogError ("currentIndex = " + currentIndex + " currentstate " + CurrentState ().ToString ());
			if (currentStatehandler != null)
			{
				if (Application.loadedLevelName == currentStatehandler.SceneToLoad && CurrentState ()==TutorialState.PVP_LEVEL_1)
				{
				
					Invoke("SetTutorialPopUp",0.2f); //To avoid overlap of popups, A new popup could get triggered when the SetTutorialPopUp was being called
				}

			}
		}
	}
	/// <summary>
	/// Advances one step and marks the step being left as visited. Past the last step it returns
	/// without a popup or message, leaving the state unchanged. The popup is built from
	/// tutorialSteps[currentIndex], so it does not need currentStatehandler to be updated first.
	/// </summary>
	public void EventTrigged()
	{
		if (currentIndex >= tutorialSteps.Length)
		{
			Debug.LogError ("Tutorial is COMPLETED");
			return;
		}

		string printmsg = "Changing state from " + tutorialSteps [currentIndex].state;
		tutorialSteps [currentIndex].Visited ();
		currentIndex++;
		if (currentIndex >= tutorialSteps.Length)
		{
			Debug.LogError (printmsg);
			return;
		}
		SetTutorialPopUp ();
		currentStatehandler.state = tutorialSteps [currentIndex].state;
		// Reaching PVE_ENDS marks every remaining step visited and jumps straight to
		// TUTORIAL_COMPLETED while currentIndex stays put. It also sets the profile's completion
		// flags. The message below then closes the popup that was just opened.
		if (currentStatehandler.state == TutorialState.PVE_ENDS) 
		{
			for (int i = currentIndex; i < tutorialSteps.Length; i++)
			{
				tutorialSteps [i].Visited ();
			}
			currentStatehandler.state = TutorialState.TUTORIAL_COMPLETED;
			GlobalManager.Get.m_playerProfile.PlayerData.TutorialCompleted=true;
			GlobalManager.Get.m_playerProfile.PlayerData.IsPvpFtueVisited=true;
			GlobalManager.Get.m_playerProfile.PlayerData.IsBaseVisited=true;
		}
		printmsg = printmsg + " to " + tutorialSteps [currentIndex].state;
		MessageManagerScript.TutorialProgressionEvent ();

		if (tutorialSteps [currentIndex].state == TutorialState.CINE_COMMANDCENTER_DESC_1) {
			AudioController.Instance.PlayMusic ("winendvo_Music", false);
		}
		Debug.LogError (printmsg);
	}

	public int CurrentStateVisits()
	{
		return tutorialSteps [currentIndex].Visits ();
	}

	/// <summary>
	/// Reads autoChangeDelay when called, so the delay belongs to the step current at that moment.
	/// </summary>
	public void AutoChangeNextState()
	{
		Invoke ("SetNextState",tutorialSteps [currentIndex].autoChangeDelay);
	}
	public void SetNextState()
	{
		EventTrigged ();
		DummyEventsToTrigger ();
	}

	/// <summary>
	/// Checks each frame whether the scene name still contains "loading" or "bootstrap", then
	/// advances exactly one step.
	/// </summary>
	IEnumerator CheckAndChangeState()
	{
		while(Application.loadedLevelName.Contains("loading") || Application.loadedLevelName.Contains("bootstrap"))
		{
			Debug.LogError("Still in "+Application.loadedLevelName);
			yield return null;
		}
	
		EventTrigged ();
		DummyEventsToTrigger ();
		Debug.LogError ("Loading done " + Application.loadedLevelName);
		StopCoroutine ("CheckAndChangeState");
	}

	/// <summary>
	/// Destroy is deferred, so for TUTORIAL_COMPLETED the search below still runs this frame. Only
	/// the first step with the state is used, and aliases match their base value. If no step
	/// matches, nothing changes and no message is raised. saveState only writes the profile fields;
	/// SaveNextCheckPoint is what also calls SavePlayerFTUEState.
	/// </summary>
	public void GoToState(TutorialState state,bool updatePopup=false,bool saveState=false,bool showWarning=false)
	{
		if (state == TutorialState.TUTORIAL_COMPLETED)
			Destroy (gameObject);

		for(int i=0;i<tutorialSteps.Length;i++ )
			{
				if (tutorialSteps[i].state.Equals (state)) {
					tutorialSteps [i].Visited ();
					currentIndex = i;
					if (updatePopup) {
						SetTutorialPopUp ();
					}
					currentStatehandler.state = state;
					currentStatehandler.stateStartindex = i;
					if (saveState) {
						GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state = state;
						GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex = i;
					}
					MessageManagerScript.TutorialProgressionEvent ();
					Debug.LogError (tutorialSteps [currentIndex].Visits () +" Going to state directly " + state +" "+tutorialSteps [currentIndex].state);
					break;
				}
			
			}
		
	}
	public void RefreshCTAs()
	{
		RefreshCTAs (tutorialSteps [currentIndex]);
	}

	/// <summary>
	/// Sums the visits of the four S7 show steps, and a missing step adds -1. Visits of 2, 1, 1 and
	/// 0 also reach 4, so one step visited twice can stand in for another never seen.
	/// </summary>
	public bool IsFtueBaseVisitComplete()
	{
		int total=TutorialManager.Get.GetStateVisits (TutorialManager.TutorialState.S7_SHOW_CARRIER_MSG)+TutorialManager.Get.GetStateVisits (TutorialManager.TutorialState.S7_SHOW_SHIELD_MSG)
			+TutorialManager.Get.GetStateVisits (TutorialManager.TutorialState.S7_SHOW_DESTROYER_MSG)+TutorialManager.Get.GetStateVisits (TutorialManager.TutorialState.S7_SHOW_ECONOMY_MSG);
		if (total >= 4)
			return true;
		return false;
	}

	public int FtueBaseVisitCount()
	{
		return TutorialManager.Get.GetStateVisits (TutorialManager.TutorialState.S7_SHOW_CARRIER_MSG)+TutorialManager.Get.GetStateVisits (TutorialManager.TutorialState.S7_SHOW_SHIELD_MSG)
			+TutorialManager.Get.GetStateVisits (TutorialManager.TutorialState.S7_SHOW_DESTROYER_MSG)+TutorialManager.Get.GetStateVisits (TutorialManager.TutorialState.S7_SHOW_ECONOMY_MSG);
	}

	/// <summary>
	/// Returns the visits of the first step with this state, or -1 when none exists.
	/// </summary>
	public int GetStateVisits(TutorialState state)
	{
		for(int i=0;i<tutorialSteps.Length;i++ )
		{
			if (tutorialSteps[i].state.Equals (state)) 
			{
				return tutorialSteps [i].Visits();
			}

		}
		return -1;
	}

	public void ArrowIndicator()
	{
		FTUEPOpUp.ArrowIndicators ();
	}

	/// <summary>
	/// Creates the popup on first use, registering each prefab without duplicates and activating it
	/// on the canvas found by name. It then fills the popup from the current step. Only AutoChange
	/// steps pass a completion callback, and CTAs are refreshed either way.
	/// </summary>
	public void TutorialPOpup()
	{
        if (FTUEPOpUp == null)
        {
            GameObject canvas = GameObject.Find("Canvas");
            for (int i = 0; i < tutorialPopUp.Length; i++)
            {
                if (!PopupController.Instance.m_Popups.Contains(tutorialPopUp[i]))
                    PopupController.Instance.m_Popups.Add(tutorialPopUp[i]);
            }
            FTUEPOpUp = (FTUETutorialPopUp)PopupController.Instance.ActivatePopup("FTUETutorialPopUp", canvas, SlideFrom.RIGHTSIDE);
        }
        if (tutorialSteps[currentIndex].nextTutorialTriggerType == TutorialSection.NextTriggerType.AutoChange)
        {
            FTUEPOpUp.SetPopupInfo(tutorialSteps[currentIndex], new TweenCallback(AutoChangeNextState));
            RefreshCTAs(tutorialSteps[currentIndex]);
        }
        else
        {
            FTUEPOpUp.SetPopupInfo(tutorialSteps[currentIndex], null);
            RefreshCTAs(tutorialSteps[currentIndex]);
        }
            
	}

	/// <summary>
	/// Uses the same lazy creation but shows free text that is not tied to a step. Omitted position
	/// and size arrive as Vector2.zero.
	/// </summary>
	public void CustomTutorialPopup(string text,TweenCallback CompleteCallBack=null,bool isTapToContinue=false,TutorialSection.XPivot m_InfoBoxPivotX = TutorialSection.XPivot.CENTER,TutorialSection.YPivot m_InfoBoxPivotY = TutorialSection.YPivot.MIDDLE,Vector2 position=default(Vector2),Vector2 size=default(Vector2),bool showCharacterOnRight=true)
	{
		if (FTUEPOpUp == null) {
			GameObject canvas = GameObject.Find ("Canvas");
			for (int i = 0; i < tutorialPopUp.Length; i++) {
				if(!PopupController.Instance.m_Popups.Contains (tutorialPopUp [i]))
					PopupController.Instance.m_Popups.Add (tutorialPopUp [i]);
			}

			FTUEPOpUp = (FTUETutorialPopUp)PopupController.Instance.ActivatePopup ("FTUETutorialPopUp", canvas, SlideFrom.RIGHTSIDE);
		}
		FTUEPOpUp.SetPopupInfo (text, CompleteCallBack, isTapToContinue, m_InfoBoxPivotX, m_InfoBoxPivotY, position, size, showCharacterOnRight);
	}

	public TutorialState CurrentState()
	{
		return currentStatehandler.state;

	}

	public void DummyEventsToTrigger()
	{
		if (currentIndex >= 5)
		{
		}
	}
	/// <summary>
	/// Does nothing past the last step. Until PopupController exists it retries every 0.5 seconds
	/// through Invoke.
	/// </summary>
	public void SetTutorialPopUp()
	{
		if (currentIndex >= tutorialSteps.Length)
		{
			return;
		}

        if (PopupController.Instance == null)
			Invoke ("SetTutorialPopUp",0.5f);
		else
			TutorialPOpup ();
	}

	private bool IsPopUpExistsInList(string popUpName)
	{
		for(int i=0;i<PopupController.Instance.m_Popups.Count;i++)
		{
            if (PopupController.Instance.m_Popups[i].name.Equals(popUpName))
                return true;
		}
		return false;
	}

	/// <summary>
	/// Appends one character per typewritingdelay and calls the callback after each. For an empty
	/// string the flag is set and cleared one frame later.
	/// </summary>
	IEnumerator TypeText(Text textcomponent,string totalstring,Action callbacklettertyping=null)
	{
		m_IsTyping = true;
		foreach( char letter in totalstring.ToCharArray())
		{
			textcomponent.text += letter;
			if (callbacklettertyping != null)
				callbacklettertyping.Invoke ();
			yield return new WaitForSeconds(typewritingdelay);
		}
		yield return null;
		m_IsTyping = false;
	}

	public void Suicide()
	{
		Destroy (gameObject);
	}

	/// <summary>
	/// The text is cleared first because TypeText only appends.
	/// </summary>
	public void PlayText(Text textcomponent,string text)
	{
		textcomponent.text = string.Empty;
		StartCoroutine(TypeText (textcomponent,text));
	}

	/// <summary>
	/// Sets the profile's stored state back to PVP_LEVEL_1 at index 0, with no SavePlayerFTUEState
	/// call.
	/// </summary>
	public void SaveCurrentState()
	{

		GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state=TutorialState.PVP_LEVEL_1;
		GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex=0;
	}

	/// <summary>
	/// Saves only when a checkpoint's stateStartindex equals currentIndex and its state equals that
	/// step's state. For example, an entry for index 5 saves only while step 5 is current. Every
	/// matching entry saves again.
	/// </summary>
	public void SaveNextCheckPoint()
	{
		for(int i=0;i<TutorialSectionstateHandler.Length;i++)
		{
			if (TutorialSectionstateHandler [i].stateStartindex == currentIndex && TutorialSectionstateHandler[i].state== tutorialSteps[currentIndex].state) {
				Debug.LogError (currentIndex + " Saving Checkpoint " + tutorialSteps [currentIndex].state);
				GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state = tutorialSteps [currentIndex].state;
				GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex = currentIndex;
				GlobalManager.Get.m_playerProfile.SavePlayerFTUEState ();
			}
		}
		
	}

	/// <summary>
	/// Restores the live state, the checkpoint and currentIndex from the profile, so the stored
	/// index must fit tutorialSteps.
	/// </summary>
	public void LoadCurrentState()
	{
		currentStatehandler.state = GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state; 
		checkPoint= GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state;
		currentIndex = GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.stateStartindex;
		ZalreLia.Utilities.ZalreLiaLogs.Log ("RGPLUGIN_Loading CurrentState " + currentStatehandler.state+ " currentIndex "+currentIndex);
	}

	/// <summary>
	/// The popup is destroyed with the manager. Unsubscribing from MessageManagerScript's static
	/// lists stops callbacks into the destroyed object.
	/// </summary>
	void OnDestroy()
	{
		if (FTUEPOpUp != null) {
			Destroy (FTUEPOpUp.gameObject);
		}
		Debug.LogWarning ("Destoy Tutorialmanager=" + gameObject.name);
		MessageManagerScript.GameObjectDiedEventList -=GameObjectsKilled;
		MessageManagerScript.TutorialProgressionEventList -= OnTutorialProgression;
		MessageManagerScript.PauseGameEventList -= OnGamePause;
		MessageManagerScript.UnPauseGameEventList -= OnGameUnPause;
	}

	/// <summary>
	/// Tests the saved checkpoint, not the live state.
	/// </summary>
	public bool CheckISPVPTutorialCompleted()
	{
		return checkPoint >= TutorialState.TUTORIAL_COMPLETED;
	}

	/// <summary>
	/// The first entry whose state equals checkPoint and has a scene starts the load and becomes
	/// currentStatehandler. Without such an entry nothing changes.
	/// </summary>
	public void LoadFromTutorialScene()
	{
		ZalreLia.Utilities.ZalreLiaLogs.Log ("RGPLUGIN_LoadFromTutorialScene");

		for (int i = 0; i < TutorialSectionstateHandler.Length; i++) {
			if (TutorialSectionstateHandler [i].CheckAndLoadScene (checkPoint)) 
			{
				Debug.LogError ("LoadFromTutorialScene " + TutorialSectionstateHandler [i].state);
				currentStatehandler = TutorialSectionstateHandler [i];
				return;
			}
				
		}
		ZalreLia.Utilities.ZalreLiaLogs.Log ("RGPLUGIN_LoadFromTutorialScene_end");
	}

	public int GetStepIndex(TutorialState state)
	{
		for (int i = 0; i < tutorialSteps.Length; i++) 
		{
			if (tutorialSteps [i].state.Equals (state)) {
				return i;
			}
		}
		return -1;
	}
	/// <summary>
	/// Uses the first checkpoint whose stateStartindex equals currentIndex and returns false when
	/// there is none. With no scene, or the scene already loaded, it returns false and advances
	/// only for a saved S4_REWARD_4. Otherwise it can force "UGUIMapScreen" and advances unless
	/// S6_REWARD_6. It then starts the scene load and returns true.
	/// </summary>
	public bool IncrementAndcheckTutorialSceneToLoad()
	{
		for (int i = 0; i < TutorialSectionstateHandler.Length; i++) {
			Debug.LogError (currentIndex + " = " + TutorialSectionstateHandler [i].stateStartindex + " & " + currentStatehandler.state + " = " + TutorialSectionstateHandler [i].state);
			if (TutorialSectionstateHandler[i].stateStartindex == currentIndex) {
				checkPoint = TutorialSectionstateHandler [i].state; 
					if (string.IsNullOrEmpty (TutorialSectionstateHandler [i].SceneToLoad) || Application.loadedLevelName==TutorialSectionstateHandler [i].SceneToLoad) {
						Debug.LogError(Application.loadedLevelName +" scene to load "+TutorialSectionstateHandler [i].SceneToLoad);
					if (GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state == TutorialState.S4_REWARD_4)
                            {
								SetNextState ();
                            }
					return false;
				}
					if (GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state == TutorialState.S3_REWARD_3_CONSUMABLE || GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state == TutorialState.S3_HOMESCREEN_MSG_2||GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state== TutorialState.S4_REWARD_4)
					{
					RawDataHandler.Instance.ForceState = "UGUIMapScreen";
					Debug.LogError("scene to load in else  "+GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state);
				}

				if (GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state == TutorialState.S5_REWARDS_5 && DataSaveUtility.Instance.GetBool("toShownPvpUnlockedCTA"))
				{
					RawDataHandler.Instance.ForceState = "UGUIMapScreen";
				}

				Debug.LogError (GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state +" TutorialManager IncrementAndcheckTutorialSceneToLoad state " + CurrentState () );
				if (	GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state != TutorialManager.TutorialState.S6_REWARD_6)
				{
					Debug.LogError(Application.loadedLevelName +" scene to load is not recard 6  "+TutorialSectionstateHandler [i].SceneToLoad+" "+GlobalManager.Get.m_playerProfile.PlayerData.CurrentFtueState.state);
					SetNextState ();
				}
				TutorialSectionstateHandler [i].LoadScene ();
				return true;
			}

		}
		return false;
	}

	/// <summary>
	/// Waits for the end of the current frame before advancing one step.
	/// </summary>
	IEnumerator ChangeState()
	{
		yield return new WaitForEndOfFrame ();
		SetNextState ();
		Debug.LogError ("To State " + CurrentState ());
	}

	/// <summary>
	/// Copies the name and parameters as given, nulls included, into an RGAEvent and sends it.
	/// </summary>
	public void SendRGA(string eventName, string param0, string param10 = null, string currencyID = null, 
		string currencyAmount = null, string accountBalance = null) {

		RGAEvent rgaEvent = new RGAEvent ();
		rgaEvent.EventName = eventName;
		rgaEvent.Param_0 = param0;
		rgaEvent.Param_10 = param10;
		rgaEvent.currencyID = currencyID;
		rgaEvent.currencyAmount = currencyAmount;
		rgaEvent.accountBalance = accountBalance;
		rgaEvent.SendEvent ();
	}
	#endregion

}
