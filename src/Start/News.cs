using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using ZalreLia.MoreGames;

// The start: the more-games kit (B8) and the news feed on the home screen (B7).
public static partial class Program
{
	// Boot scene: the more-games manager (it keeps itself across scenes) with its popup prefabs, set up as the missing boot
	// script does for a landscape game; once, though the boot scene loads again after the legal terms or a reset.
	static void BuildMoreGamesManager()
	{
		if (GameObject.Find("RGMoreGamesManger") != null)
		{
			return;
		}
		GameObject item = Prefab<MoreGameUIItem>("MoreGameItem").gameObject;
		Add<Text>(Child(item.transform.Find("_downloadBtn").gameObject, "m_txtDownload"));
		GameObject dot = Prefab<Toggle>("MoreGameDot").gameObject;
		EngineHost.Place<RGMoreGameManger>(new GameObject("RGMoreGamesManger"), m =>
		{
			SetField(m, "m_objMoreGamesVPrefab", MoreGamesPrefab("MoreGamesV", item, dot));
			SetField(m, "m_objMoreGamesHPrefab", MoreGamesPrefab("MoreGamesH", item, dot));
		});
		RGMoreGameManger.Initialize(MOREGAMES_ORIENTATION.LANDSCAPE);
	}

	// The popup: close and arrow buttons, the games' row (the snap controller pages through it) and its dots.
	static GameObject MoreGamesPrefab(string name, GameObject item, GameObject dot)
	{
		MoreGameScreen screen = Prefab<MoreGameScreen>(name, s =>
		{
			SetField(s, "m_MoreGameCanvas", s.gameObject);
			SetField(s, "m_objMoreGaMePrefab", item);
			SetField(s, "m_ToggleObj", dot);
		});
		screen.GetComponentInChildren<SnapController>(true).m_Content = screen.transform.Find("m_ScrollViewParent");
		return screen.gameObject;
	}

	// The home screen's news feed and more-games button. The news feed shows once the tutorial is over (the home screen
	// shows it): its cards come from the SDK's news list, a card turns to show its call to action. The more-games kit shows
	// itself at launch as its config says, a second after the menu opens (the boot loads MainUI twice in a row, and the
	// kit's popup does not outlive a scene).
	static void BuildNewsAndMoreGames(GameObject homeState, HomeScreenUIController home)
	{
		home.m_newsFeed = Child(homeState, "m_newsFeed", false);
		NewsFeedController controller = Add<NewsFeedController>(home.m_newsFeed, c =>
		{
			c.m_parentContentPanel = Child(home.m_newsFeed, "m_content");
			RolloutGroup rollout = Add<RolloutGroup>(c.m_parentContentPanel);
			rollout.m_onFocus.AddListener(c.OnFocus);
			rollout.m_outFocus.AddListener(c.SpecificOutOfFocus);
			c.m_pipController = Add<PipController>(Child(home.m_newsFeed, "m_pipController"), p => p.m_pipTemplate = Add<Toggle>(Child(p.gameObject, "m_pipTemplate")));
			c.m_newsUIItem = Prefab<NewsFeedUIItem>("NewsFeedItem", i =>
			{
				Btn(i.gameObject, i, "OnClick");
				i.m_firstImage = Add<RawImage>(Child(i.gameObject, "m_firstImage"));
				i.m_flipImage = Add<RawImage>(Child(i.gameObject, "m_flipImage"));
				i.m_callToActionText = Add<Text>(Child(i.gameObject, "m_callToActionText"));
				i.m_button = Btn(Child(i.gameObject, "m_button"), i, "OnClickBtn").GetComponent<Button>();
				Add<Text>(Child(i.m_button.gameObject, "m_txtButton"), t => t.text = "GO");
				i.m_fSpeed = 2f;
				i.m_controller = c;
			});
		});
		home.m_newsFeedMgr = Add<NewsFeedManager>(Child(homeState, "m_newsFeedMgr", false), m => m.m_controller = controller).gameObject;
		Btn(Child(homeState, "m_btnMoreGames"), RGMoreGameManger.Instance, "ShowMoreGames");
		RGMoreGameManger.Instance.Invoke("ShowMoreGamesOnLaunch", 1f);
	}

	// A private serialized field of a prefab's component, as the prefab file sets it.
	static void SetField(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}
}
