using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The start: registers the scene builders that stand in for the game's missing scenes and boot script, loads `bootstrap`,
// runs frames until the game waits for the player, then reads the host's commands (show, click, type, back, tap, wait, quit) from standard input.
public static partial class Program
{
	public static int Main(string[] args)
	{
		RegisterScenes();
		EngineHost.LoadScene("bootstrap");
		Settle();
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
			{
				continue;
			}
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
			if (command == "quit")
			{
				break;
			}
			switch (command)
			{
				case "show":
					Show();
					break;
				case "click":
					Click(rest);
					break;
				case "type":
					Type(rest);
					break;
				case "back":
					EngineHost.ReleaseKey(KeyCode.Escape);
					break;
				case "tap":
					EngineHost.Tap();
					break;
				case "wait":
					float seconds;
					if (float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
					{
						EngineHost.RunFor(seconds);
					}
					else
					{
						Console.WriteLine("wait takes a number of seconds: " + rest);
					}
					break;
				default:
					Console.WriteLine("unknown command: " + command);
					break;
			}
		}
		EngineHost.ApplicationQuit();
		return 0;
	}

	static void RegisterScenes()
	{
		EngineHost.RegisterScene("bootstrap", BuildBootstrap);
		EngineHost.RegisterScene("loading", BuildLoading);
		EngineHost.RegisterScene("MainUI", BuildMainUI);
		EngineHost.RegisterScene("Mission_LA", BuildMissionLA);
		EngineHost.RegisterScene("Mission_HA", BuildMissionHA);
		EngineHost.RegisterScene("PVP_Base_1", BuildPvpBattle);
		EngineHost.RegisterScene("AndroidPermission", BuildAndroidPermission);
	}

	// What the missing boot scene held, and the missing boot script's calls.
	static void BuildBootstrap()
	{
		GameObject canvas = BuildCanvas();
		EngineHost.Place<PopupController>(canvas, p => { p.m_Popups = PopupTemplates(); p.m_walletHeader = WalletHeaderTemplate(); });
		BuildAudio();
		BuildMoreGamesManager();
		// GAME_SKIP_FTUE=1 stands for the prefab's "skip FTUE" box ticked: the game's own m_skipFtue path.
		GlobalManager globalManager = Prefab<GlobalManager>("GlobalManager", g =>
		{
			g.tutorialManagerprefab = TutorialManagerPrefab();
			g.m_skipFtue = Environment.GetEnvironmentVariable("GAME_SKIP_FTUE") == "1";
			g.m_PVPScenes = new[] { new PVPMissionData { m_SceneName = "PVP_Base_1" } };
		});
		EngineHost.Place<FactoryGameData>(new GameObject("FactoryGameData"), f => f.m_objectToSpawn = globalManager.gameObject);
		GlobalManager.Get.DataWarehouseReady();
		// The phone build asks for the legal terms once the game's data is up: until they are accepted the permission scene
		// comes next (it loads this scene again on accepting).
		if (PlayerPrefs.GetInt("LegalInfoPopUpAccepted") != 1)
		{
			Application.LoadLevel("AndroidPermission");
			return;
		}
		GlobalManager.Get.StartCoroutine(SignIn());
	}

	// The boot script signs in once the profile is loaded: at once, or after the update prompt was skipped.
	static System.Collections.IEnumerator SignIn()
	{
		yield return new WaitUntil(() => GlobalManager.Get.m_playerProfile != null);
		AsyncController.Instance.Init(GlobalManager.Get);
	}

	// The loading scene: it loads the level that the game named in NextLevelToLoad.
	static void BuildLoading()
	{
		BuildCanvas();
		Application.LoadLevel(PlayerPrefs.GetString("NextLevelToLoad", "MainUI"));
	}

	// The menu scene: the UI manager, and the canvas with the header and the screens' states, each area built by its own
	// file under src/Start/. Built inactive, so that every reference is set before the first Awake; then shown.
	static void BuildMainUI()
	{
		GameObject manager = new GameObject("UIManager");
		manager.SetActive(false);
		GameObject canvas = BuildCanvas();
		canvas.SetActive(false);
		UIManager ui = manager.AddComponent<UIManager>();
		// The UI's colours, which every screen and popup reads.
		Add<ColorManager>(manager);
		Add<PopupController>(canvas, p => { p.m_Popups = PopupTemplates(); p.m_walletHeader = WalletHeaderTemplate(); });
		BuildMenuScreens(canvas, ui);
		BuildCampaignScreens(canvas, ui);
		BuildPvpScreens(canvas, ui);
		BuildStoreScreens(canvas, ui);
		BuildInboxScreens(canvas, ui);
		EngineHost.Wire(ui);
		Add<Mainscript>(canvas, m => { m.m_uiManagerRef = ui; m.m_IntialPrefab = canvas.transform.Find("UGUIHomeScreenPanel")?.gameObject; });
		manager.SetActive(true);
		canvas.SetActive(true);
		MenuAudio(canvas);
	}

	// A child object (a screen's state starts hidden: its screen shows it).
	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	// A component on an object of a scene still being built (inactive): the scene's own references are set first, the
	// wiring fills the rest, and Awake runs when the scene is shown.
	static T Add<T>(GameObject go, Action<T> setup = null) where T : Component
	{
		T component = go.AddComponent<T>();
		if (setup != null)
		{
			setup(component);
		}
		EngineHost.Wire(component);
		return component;
	}

	// A screen's controller on its state object, pointed at the scene's UI manager.
	static T Screen<T>(GameObject state, UIManager ui, Action<T> setup = null) where T : BaseUIController
	{
		return Add<T>(state, c =>
		{
			c.m_uiManagerRef = ui;
			if (setup != null)
			{
				setup(c);
			}
		});
	}

	// A button (or a toggle) with the call that its saved scene or prefab holds (a persistent listener): a public method of a component
	// of the same scene or prefab (a copy made by Instantiate calls the copy's), or opening a popup by name.
	static GameObject Btn(GameObject go, Component target, string method, string arg = null)
	{
		if (go.GetComponent<Selectable>() == null)
		{
			Add<Image>(go);
			Add<Button>(go);
		}
		Add<SceneCall>(go, c => { c.m_target = target; c.m_method = method; c.m_arg = arg; });
		return go;
	}

	public class SceneCall : MonoBehaviour
	{
		[HideInInspector]
		public Component m_target;
		public string m_method;
		public string m_arg;
		[HideInInspector] public GameObject m_argObject;

		void Awake()
		{
			if (GetComponent<Button>() != null)
			{
				GetComponent<Button>().onClick.AddListener(Call);
			}
			else if (GetComponent<Toggle>() != null)
			{
				GetComponent<Toggle>().onValueChanged.AddListener(on => Call());
			}
			else
			{
				GetComponent<DG.Tweening.DOTweenAnimation>().onComplete.AddListener(Call);
			}
		}

		void Call()
		{
			if (m_target == null)
			{
				PopupController.Instance.ActivatePopup(m_arg);
				return;
			}
			System.Reflection.MethodInfo method = Array.Find(m_target.GetType().GetMethods(), m => m.Name == m_method && m.GetParameters().Length == (m_arg == null && m_argObject == null ? 0 : 1));
			method.Invoke(m_target, m_arg == null ? (m_argObject == null ? null : new object[] { m_argObject }) : new object[] { Convert.ChangeType(m_arg, method.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) });
		}
	}

	static GameObject BuildCanvas()
	{
		GameObject canvas = new GameObject("Canvas");
		canvas.tag = "Canvas";
		new GameObject("Viewport").transform.SetParent(canvas.transform, false);
		return canvas;
	}

	static GameObject s_prefabs;

	// A prefab that a scene points at: an inactive template under a hidden root kept across scenes.
	static GameObject PrefabObject(string name)
	{
		if (s_prefabs == null)
		{
			s_prefabs = new GameObject("Prefabs");
			s_prefabs.SetActive(false);
			UnityEngine.Object.DontDestroyOnLoad(s_prefabs);
		}
		GameObject template = new GameObject(name);
		template.transform.SetParent(s_prefabs.transform, false);
		return template;
	}

	static T Prefab<T>(string name, Action<T> setup = null) where T : Component
	{
		return EngineHost.Place<T>(PrefabObject(name), setup ?? (c => { }));
	}

	static List<GameObject> s_popups;

	// The popups that PopupController opens by name, each with the class the code finds on it.
	static List<GameObject> PopupTemplates()
	{
		if (s_popups == null || s_popups[0] == null)
		{
			s_popups = new List<GameObject>();
			foreach (KeyValuePair<string, Type> popup in new Dictionary<string, Type>
			{
				{ "TierLockedPopUp", typeof(TierLockedPopUp) }, { "TierUnlockedPopUp", typeof(TierUnlockedPopUp) }, { "TierUnlockedPopUp_2", typeof(TierUnlockedPopUp) },
				{ "VaultLimitLowPopup", typeof(VaultLimitLowPopUp) }, { "WeaponUpgradePopup", typeof(WeaponUpgradePopup) }, { "WeaponUpgradeCompletePopup", typeof(WeaponUpgradeCompletePopup) },
				{ "SuggestiveSystemPopup", typeof(SuggestiveSystemPopup) }, { "TierRewardPopup", typeof(TierRewardPopup) }, { "LevelUpPopUp", typeof(LevelUpPopUp) },
				{ "GrindAndTBBUnlockedPopup", typeof(GrindAndTBBUnlockedPopup) }, { "PVEADRewardPopUp", typeof(ADRewardPopup) },
				{ "OkPopup", typeof(OKPopup) }, { "SimpleYesNoPopup", typeof(SimpleYesNoPopup) }, { "DoneButtonPopup", typeof(DoneButtonPopup) },
				{ "ForceUpdatePopup", typeof(ForceUpdatePopup) }, { "LoginPopup", typeof(LoginPopup) }, { "ServerErrorPopUp", typeof(ServerErrorPopup) },
				{ "SettingsPopup", typeof(SettingsScreenPopup) }, { "HelpPopup", typeof(HelpPopUp) }, { "SupportButtonPopUp", typeof(SupportScreenPopUp) },
				{ "CreditsButtonPopUp", typeof(DoneButtonPopup) }, { "LegalInfoPopUp", typeof(LegalInfoPopUp) }, { "RevengeLoading", typeof(RevengeLoadingPopUp) },
				{ "GlobalNavigationPopup", typeof(PlayerProfilePopUp) },
				{ "SocialLoginNotificationPopup", typeof(SocialLoginNotificationPopUp) }, { "EditUserNamePopup", typeof(EditUserNamePopUp) }, { "ProfileSelectionPopup", typeof(ProfileSelectionPopup) },
				{ "SmartIAPPopup", typeof(SmartIAPPopup) }, { "PackPopup", typeof(PackPopUp) }, { "PackPopUp", typeof(PackPopUp) },
				{ "ConvertGrindCurrencyPopup", typeof(ConvertGrindCurrencyPopup) }, { "ConvertIntelCurrencyPopup", typeof(ConvertIntelCurrencyPopup) },
				{ "ReFillEnergyPopup", typeof(RefillEnergyPopup) }, { "RateOrLikeUsPopup", typeof(RateOrLikeUsPopup) }, { "PvpUnlockedPopup", typeof(PvpUnlockedPopup) },
				{ "BattleLogPopup", typeof(BattleLogPopup) }, { "PlayerBaseUpgradePopup", typeof(PlayerBaseUpgradePopup) },
				{ "PlayerBaseUpgradeCompletePopup", typeof(PlayerBaseUpgradeCompletePopup) }, { "BaseEconomyUpgradedPopUp", typeof(PlayerBaseEconomyUpgradePopUp) },
			})
			{
				GameObject template = PrefabObject(popup.Key);
				EngineHost.Place(template, popup.Value);
				s_popups.Add(template);
			}
			DressMenuPopups();
			DressAccountPopups();
			SetUpStorePopups(s_popups);
			BuildInboxPopups(s_popups);
		}
		return s_popups;
	}

	// Runs frames until no scene load has happened for a second of game time (ten seconds at the most).
	static void Settle()
	{
		for (int i = 0; i < 10; i++)
		{
			string scene = Application.loadedLevelName;
			EngineHost.RunFor(1f);
			if (scene == Application.loadedLevelName)
			{
				break;
			}
		}
	}

	static void Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject root in EngineHost.Roots)
		{
			if (root != null && root.activeInHierarchy)
			{
				ShowObject(root.transform, 0, sb);
			}
		}
		Console.Write(sb.ToString());
	}

	static void ShowObject(Transform t, int depth, StringBuilder sb)
	{
		sb.Append(' ', depth * 2).Append(t.name);
		Text text = t.GetComponent<Text>();
		if (text != null)
		{
			sb.Append(" \"").Append((text.text ?? "").Replace("\n", "\\n")).Append('"');
		}
		Button button = t.GetComponent<Button>();
		if (button != null)
		{
			sb.Append(button.interactable ? " [button]" : " [button off]");
		}
		Toggle toggle = t.GetComponent<Toggle>();
		if (toggle != null)
		{
			sb.Append(toggle.isOn ? " [on]" : " [off]");
		}
		Slider slider = t.GetComponent<Slider>();
		if (slider != null)
		{
			sb.Append(" [").Append(slider.value.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(']');
		}
		InputField input = t.GetComponent<InputField>();
		if (input != null)
		{
			sb.Append(" [input \"").Append(input.text ?? "").Append("\"]");
		}
		foreach (AudioSource source in t.GetComponents<AudioSource>())
		{
			sb.Append(" [audio \"").Append(source.clip != null ? source.clip.name : "").Append(source.isPlaying ? "\" playing " : "\" stopped ");
			sb.Append(source.volume.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(']');
		}
		sb.Append('\n');
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				ShowObject(child, depth + 1, sb);
			}
		}
	}

	// The active object at a path of names joined by '/', from a scene root.
	static GameObject FindPath(string path)
	{
		int slash = path.IndexOf('/');
		string rootName = slash < 0 ? path : path.Substring(0, slash);
		foreach (GameObject root in EngineHost.Roots)
		{
			if (root == null || !root.activeInHierarchy || root.name != rootName)
			{
				continue;
			}
			Transform found = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
			if (found != null && found.gameObject.activeInHierarchy)
			{
				return found.gameObject;
			}
		}
		Console.WriteLine("no active object at " + path);
		return null;
	}

	static void Click(string path)
	{
		GameObject target = FindPath(path);
		if (target == null)
		{
			return;
		}
		Button button = target.GetComponent<Button>();
		Toggle toggle = target.GetComponent<Toggle>();
		if (button == null && toggle == null)
		{
			Console.WriteLine("nothing to click at " + path);
		}
		else if (!(button != null ? button.IsInteractable() : toggle.IsInteractable()))
		{
			Console.WriteLine("not interactable: " + path);
		}
		else if (button != null)
		{
			Tap(() => button.onClick.Invoke());
		}
		else
		{
			Tap(() => toggle.isOn = !toggle.isOn);
		}
		EngineHost.Step();
	}

	// As Unity's event system does, an exception in a handler is logged and the game goes on.
	static void Tap(Action handler)
	{
		try
		{
			handler();
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}

	static void Type(string rest)
	{
		int space = rest.IndexOf(' ');
		string path = space < 0 ? rest : rest.Substring(0, space);
		string text = space < 0 ? "" : rest.Substring(space + 1);
		GameObject target = FindPath(path);
		if (target == null)
		{
			return;
		}
		InputField input = target.GetComponent<InputField>();
		if (input == null)
		{
			Console.WriteLine("no input field at " + path);
			return;
		}
		Tap(() =>
		{
			input.text = text;
			input.onEndEdit.Invoke(text);
		});
		EngineHost.Step();
	}
}
