using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// The start: the tutorial: the TutorialManager prefab with its steps from Resources/Tutorial/TutorialStepsData,
// its tutorial popup and arrow, the tutorial's reward popup, and what the PVP battle scene holds for the tutorial's first battle.
public static partial class Program
{
	static GameObject TutorialManagerPrefab()
	{
		TutorialManager tutorial = Prefab<TutorialManager>("TutorialManager", t =>
		{
			TutorialStepsData data = Resources.Load<TutorialStepsData>("Tutorial/TutorialStepsData");
			t.tutorialSteps = data.tutorialSteps;
			t.TutorialSectionstateHandler = data.TutorialSectionstateHandler;
			t.m_CTAPrefab = PrefabObject("TutorialArrow");
			GameObject popup = PrefabObject("FTUETutorialPopUp");
			EngineHost.Place<FTUETutorialPopUp>(popup, p =>
			{
				p.m_InformationContainer = Child(popup, "m_InformationContainer");
				GameObject message = Child(p.m_InformationContainer, "MessageText");
				p.MessageText = Add<Text>(message);
				p.m_textAnim = Add<DOTweenAnimation>(message);
				p.TapToContinueText = Label(p.m_InformationContainer, "TapToContinueText");
				p.m_TapToSkipIntro = Child(popup, "m_TapToSkipIntro", false);
				Label(p.m_TapToSkipIntro, "Text", I2.Loc.ScriptLocalization.Get("key_skip"));
			});
			t.tutorialPopUp = new[] { popup };
		});
		// The prefab holds no tutorial popup: TutorialPOpup opens one from tutorialPopUp when a step first needs it.
		Object.DestroyImmediate(tutorial.FTUEPOpUp.gameObject);
		tutorial.FTUEPOpUp = null;
		return tutorial.gameObject;
	}

	// The tutorial's first battle: its first checkpoint, PVP_LEVEL_1, loads the PVP battle scene.
	static bool InTutorialBattle()
	{
		TutorialManager tutorial = SingletonManager<TutorialManager>.Get;
		return tutorial != null && tutorial.CurrentState() < TutorialManager.TutorialState.PVP_LEVEL_2;
	}

	// The tutorial battle's opponent: the tutorial's rival, TutorialRival01 (its profile in Resources/Tutorial), whose base
	// the scene builds as for any opponent.
	static void TutorialRival()
	{
		if (InTutorialBattle())
		{
			GlobalManager.Get.m_currentOpponentProfile = DataSaveUtility.Instance.Create<PlayerProfile>(Resources.Load<TextAsset>("Tutorial/TutorialRival01").text);
		}
	}

	// What the PVP battle scene held for the tutorial's first battle: the tutorial's mission manager with the player's drone
	// (which it keeps alive) and the scenery it hides later; the intro camera's animation moves the intro's steps on.
	static void TutorialBattle(PVPLevelController level, CinematicController cinematics)
	{
		if (!InTutorialBattle())
		{
			return;
		}
		Add<TutorialMissionManager>(Child(level.gameObject, "TutorialMissionManager"), t =>
		{
			t.m_PlayerDroneControllerScript = cinematics.transform.parent.Find("PlayerDrone").GetComponent<PlayerDroneControllerScript>();
			t.m_Environment = new[] { Child(level.gameObject, "Environment") };
		});
		Add<CameraIntroEvents>(level.transform.Find("CameraIntro").gameObject);
	}

	static void BuildTutorialPopups(List<GameObject> popups)
	{
		GameObject reward = PrefabObject("FTUERewardScreen(New)");
		EngineHost.Place<FTUERewardScreen>(reward, r =>
		{
			r.m_HeaderText = Label(reward, "m_HeaderText", "Rewards");
			r.m_VehicleRewards = Child(reward, "m_VehicleRewards");
			r.m_ConsumableRewards = Child(reward, "m_ConsumableRewards");
			r.m_ContinueButton = Child(reward, "m_ContinueButton");
			Label(r.m_ContinueButton, "Text", "Continue");
			Add<Button>(r.m_ContinueButton);
			Add<ContinueCall>(r.m_ContinueButton, c => c.m_screen = r);
		});
		popups.Add(reward);
	}
}

// The reward screen's continue button as its prefab holds it: ButtonClickContinue with the screen's own object to destroy.
public class ContinueCall : MonoBehaviour
{
	[HideInInspector] public FTUERewardScreen m_screen;

	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(() => m_screen.ButtonClickContinue(m_screen.gameObject));
	}
}

// The tutorial battle's camera intro animation, as its events call CameraIntroHandler: every few seconds the intro's next step
// (CarrierBreifStage1, then AnimClipChangesState) up to CINE_SHOW_INDICATORS; a skip (the animator's SkipIntroTrigger) leaves it.
public class CameraIntroEvents : MonoBehaviour
{
	public float m_shotLength = 3f;

	bool m_skipped;

	IEnumerator Start()
	{
		MessageManagerScript.SkipIntroEventList += OnSkipIntro;
		CameraIntroHandler intro = GetComponent<CameraIntroHandler>();
		yield return new WaitForSeconds(m_shotLength);
		if (!m_skipped)
		{
			intro.CarrierBreifStage1();
		}
		while (!m_skipped && SingletonManager<TutorialManager>.Get.CurrentState() < TutorialManager.TutorialState.CINE_SHOW_INDICATORS)
		{
			yield return new WaitForSeconds(m_shotLength);
			if (!m_skipped)
			{
				intro.AnimClipChangesState();
			}
		}
	}

	void OnSkipIntro(TutorialManager.TutorialState _toState)
	{
		m_skipped = true;
	}

	void OnDestroy()
	{
		MessageManagerScript.SkipIntroEventList -= OnSkipIntro;
	}
}
