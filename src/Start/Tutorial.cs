using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// The start: the tutorial (issue 12): the TutorialManager prefab with its steps from Resources/Tutorial/TutorialStepsData,
// its tutorial popup and arrow, and the tutorial's reward popup.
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
			});
			t.tutorialPopUp = new[] { popup };
		});
		// The prefab holds no tutorial popup: TutorialPOpup opens one from tutorialPopUp when a step first needs it.
		Object.DestroyImmediate(tutorial.FTUEPOpUp.gameObject);
		tutorial.FTUEPOpUp = null;
		return tutorial.gameObject;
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
