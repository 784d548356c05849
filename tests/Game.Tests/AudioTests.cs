using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZalreLia.MoreGames;

namespace Game.Tests
{
	// J1 audio, K2 analytics, B8 more games, B7 news feed.
	public class AudioTests
	{
		const string Music = "AudioSource_Music ";

		static string Line(string output, string start, int nth = 0)
		{
			string[] lines = output.Split('\n');
			foreach (string line in lines)
			{
				if (line.TrimStart().StartsWith(start) && nth-- == 0)
				{
					return line.Trim();
				}
			}
			return null;
		}

		[Fact]
		public void J1_menu_music_plays_its_intro_then_its_action_track()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run("show\nwait 10\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Equal(Music + "[audio \"menu_intro\" playing 1] [audio \"menu_action\" stopped 1]", Line(output, Music));
				Assert.Equal(Music + "[audio \"menu_intro\" stopped 1] [audio \"menu_action\" playing 1]", Line(output, Music, 1));
			}
		}

		const string Settings = "click Canvas/UIHeader/globalNavigationObj\nclick Canvas/Viewport/GlobalNavigationPopup(Clone)/m_btnSettings\nwait 1\n";
		const string Popup = "Canvas/Viewport/SettingsPopup(Clone)/";

		[Fact]
		public void J1_music_off_in_the_settings_means_nothing_plays_even_after_a_restart()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run(Settings + "click " + Popup + "m_musicToggleScript\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Equal(Music + "[audio \"menu_intro\" stopped 1] [audio \"menu_action\" stopped 1]", Line(output, Music));
				Assert.StartsWith("AudioSource_UI [audio \"button_click\" playing 1]", Line(output, "AudioSource_UI"));
				Assert.Contains("\"GameData_MusicEnabled\": 0", File.ReadAllText(Path.Combine(game.DataDir, "playerprefs.json")));

				output = game.Run("show\nwait 10\nshow\n" + Settings + "click " + Popup + "m_sfxToggleScript\nwait 1\nclick " + Popup + "m_musicToggleScript\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Equal(Music + "[audio \"\" stopped 1] [audio \"\" stopped 1]", Line(output, Music));
				Assert.Equal(Music + "[audio \"\" stopped 1] [audio \"\" stopped 1]", Line(output, Music, 1));
				Assert.Equal(Music + "[audio \"menu_intro\" playing 1] [audio \"menu_action\" stopped 1]", Line(output, Music, 2));
				Assert.StartsWith("AudioSource_UI [audio \"button_click\" stopped 1]", Line(output, "AudioSource_UI", 2));
			}
		}

		[Fact]
		public void B7_news_cards_turn_to_their_call_to_action_which_opens_its_popup()
		{
			using (GameProcess game = new GameProcess())
			{
				const string Card = "Canvas/UGUIHomeScreenPanel/m_newsFeed/m_content/NewsFeedItem(Clone)";
				string output = game.Run("wait 2\nshow\nclick " + Card + "\nwait 1\nshow\nclick " + Card + "/m_button\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				string[] shows = output.Split("AudioController\n");
				Assert.Equal(4, Regex.Matches(shows[1], @"NewsFeedItem\(Clone\) \[button\]\n[^\[]*?m_firstImage\n").Count);
				Assert.Contains("Pip3", shows[1]);
				Assert.Matches(@"NewsFeedItem\(Clone\) \[button\]\n[^\[]*?m_flipImage\n\s+m_callToActionText ""Set the music and sounds to your liking.""\n\s+m_button \[button\]", shows[2]);
				Assert.DoesNotContain("SettingsPopup(Clone)", shows[2]);
				Assert.Contains("SettingsPopup(Clone)", shows[3]);
			}
		}

		[Fact]
		public void B8_more_games_show_at_the_third_launch_and_from_their_button()
		{
			using (GameProcess game = new GameProcess())
			{
				Newtonsoft.Json.Linq.JObject prefs = game.Prefs();
				prefs["ints"]["RG_MG_LAUCH_CNT"] = 1;
				game.SavePrefs(prefs);
				Assert.DoesNotContain("MoreGamesH", game.Run("wait 2\nshow\nquit\n", ("GAME_SKIP_FTUE", "1")));
				string output = game.Run("wait 2\nshow\nclick MoreGamesH/m_btnRight\nshow\nclick MoreGamesH/m_btnClose\nwait 1\nshow\nclick Canvas/UGUIHomeScreenPanel/m_btnMoreGames\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				string[] shows = output.Split("AudioController\n");
				Assert.Equal(2, shows[1].Split("m_txtDownload \"DOWNLOAD\"").Length - 1);
				Assert.Matches(@"m_dotTrasform\n\s*MoreGameDot\(Clone\) \[on\][^\[]*MoreGameDot\(Clone\) \[off\]", shows[1]);
				Assert.Matches(@"m_dotTrasform\n\s*MoreGameDot\(Clone\) \[off\][^\[]*MoreGameDot\(Clone\) \[on\]", shows[2]);
				Assert.DoesNotContain("MoreGamesH", shows[3]);
				Assert.Equal(2, shows[4].Split("m_txtDownload \"DOWNLOAD\"").Length - 1);
				string saved = File.ReadAllText(Path.Combine(game.DataDir, "playerprefs.json"));
				Assert.Contains("\"RG_MG_LAUCH_CNT\": 0", saved);
				Assert.Contains("\"RG_MG_INDEX\": 1", saved);
			}
		}
	}

	// The rules under K2 and B8, in-process: what reaches the log.
	[Collection("engine")]
	public class AudioRuleTests
	{
		static string Logged(Action action)
		{
			TextWriter error = Console.Error;
			StringWriter log = new StringWriter();
			Console.SetError(log);
			try
			{
				action();
			}
			finally
			{
				Console.SetError(error);
			}
			return log.ToString();
		}

		// The boot scene's AudioController as the start builds it.
		static AudioController Audio()
		{
			EngineHost.Reset();
			typeof(Program).GetMethod("BuildAudio", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			return AudioController.Instance;
		}

		static string State(AudioSource source)
		{
			return source.clip.name + (source.isPlaying ? " playing " : " stopped ") + source.volume;
		}

		[Fact]
		public void J1_battle_music_follows_the_mode_and_the_altitude_and_stays_off_when_music_is_off()
		{
			AudioController audio = Audio();
			GlobalManager game = new GameObject("GlobalManager").AddComponent<GlobalManager>();
			game.m_gameData = new GameDataManager();
			List<VehicleData> vehicles = Resources.Load<WarehouseData>("GameData/DataWarehouse_GM").VehicleDataManager.AllVehicleData;
			MethodInfo battle = typeof(Program).GetMethod("PlayBattleMusic", BindingFlags.NonPublic | BindingFlags.Static);
			game.m_inGamePlayerVehicle = vehicles.Find(v => v.MyType == eVehicleType.HIGHALTITUDE);
			battle.Invoke(null, null);
			EngineHost.Step();
			Assert.Equal("pve_ha_intro playing 1", State(audio.MusicAudioSource[0]));
			Assert.Equal("pve_ha_action stopped 1", State(audio.MusicAudioSource[1]));
			EngineHost.RunFor(10f);
			Assert.Equal("pve_ha_action playing 1", State(audio.MusicAudioSource[1]));

			game.IsPVP = true;
			game.m_inGamePlayerVehicle = vehicles.Find(v => v.MyType == eVehicleType.LOWALITITUDE);
			battle.Invoke(null, null);
			EngineHost.RunFor(0.3f);
			Assert.True(audio.MusicAudioSource[1].volume < 1f);
			EngineHost.RunFor(1.5f);
			Assert.Equal("pvp_intro_la playing 1", State(audio.MusicAudioSource[0]));
			Assert.Equal("pvp_action_la stopped 0", State(audio.MusicAudioSource[1]));
			audio.StartCoroutine(audio.PlayPVPLevelMusicHA(true));
			EngineHost.RunFor(1.5f);
			Assert.Equal("pvp_action_ha playing 1", State(audio.MusicAudioSource[1]));
			Assert.False(audio.MusicAudioSource[0].isPlaying);

			game.m_gameData.MusicEnabled = false;
			audio.StopAllMusic();
			game.IsPVP = false;
			battle.Invoke(null, null);
			EngineHost.RunFor(10f);
			Assert.False(audio.MusicAudioSource[0].isPlaying || audio.MusicAudioSource[1].isPlaying);
		}

		[Fact]
		public void J1_the_tier_voice_overs_speak_one_after_the_other_and_the_tutorial_speaks_its_steps()
		{
			AudioController audio = Audio();
			AudioClip[] clips = Resources.Load<VOAudioClips>("AudioSO/VO/MenuVO").audioclips;
			MissionVOManager lines = new GameObject("MissionVOManager").AddComponent<MissionVOManager>();
			lines.m_voLines.Add(new MissionVOManager.VOLines { m_voEvent = MissionVOManager.VOEvent.TierOutro_1, m_clips = new[] { clips[2] } });
			lines.m_voLines.Add(new MissionVOManager.VOLines { m_voEvent = MissionVOManager.VOEvent.TierIntro_2, m_clips = new[] { clips[1] } });
			EngineHost.Step();
			audio.StartCoroutine(audio.NotifyVOEventCoroutine(MissionVOManager.VOEvent.TierOutro_1));
			audio.StartCoroutine(audio.NotifyVOEventCoroutine(MissionVOManager.VOEvent.TierIntro_2));
			EngineHost.RunFor(1f);
			Assert.Equal("TierOutro_1 playing 1", State(audio.VOAudioSource));
			EngineHost.RunFor(5.5f);
			Assert.Equal("TierIntro_2 playing 1", State(audio.VOAudioSource));
			EngineHost.RunFor(6f);
			Assert.False(audio.VOAudioSource.isPlaying);

			audio.LoadFtueVO();
			audio.PlayFTUEVo(TutorialManager.TutorialState.S3_HOMESCREEN_MSG_1);
			Assert.Equal("vo_ftue_s3_homescreen_msg_1 playing 1", State(audio.FTUEVoAudioSource));
			audio.SkipFtueVo(TutorialManager.TutorialState.S3_HOMESCREEN_MSG_1);
			Assert.False(audio.FTUEVoAudioSource.isPlaying);
		}

		[Fact]
		public void K2_an_event_reaches_the_SDK_with_its_name_and_parameters()
		{
			RGAEvent e = new RGAEvent { EventName = "Main_Menu", Param_0 = "Home", Param_5 = "m_1_1", currencyID = "Grind", currencyAmount = "50", accountBalance = "1050" };
			string log = Logged(e.SendEvent);
			Assert.Contains("Analytics event: Main_Menu [Home;;;;;m_1_1;;;;;] currency=Grind amount=50 balance=1050\n", log);
		}

		[Fact]
		public void B7_a_link_card_opens_its_URL()
		{
			EngineHost.Reset();
			new GameObject("Canvas").AddComponent<Mainscript>();
			NewsFeedController controller = new GameObject("m_newsFeed").AddComponent<NewsFeedController>();
			string log = Logged(() => controller.OnClickCallToActionBtn(new CallToActionNewsFeed { m_callType = TypeInfoScript.eCallType.URLLink, m_linkURL = "https://game.example/news" }, null));
			Assert.Contains("OpenURL https://game.example/news\n", log);
		}

		[Fact]
		public void B8_a_games_button_opens_its_store_URL()
		{
			EngineHost.Reset();
			MoreGameUIItem item = EngineHost.Place<MoreGameUIItem>(new GameObject("MoreGameItem"));
			new GameObject("m_txtDownload").AddComponent<Text>().transform.SetParent(item.transform.Find("_downloadBtn"), false);
			item.Init(new StructGameInfo { StoerURL = "https://store.example/skyraid", DownloadBtnTxt = "GET" }, item.GetComponent<RectTransform>());
			EngineHost.Step();
			Assert.Equal("GET", item.GetComponentInChildren<Text>().text);
			string log = Logged(() => item.transform.Find("_downloadBtn").GetComponent<Button>().onClick.Invoke());
			Assert.Contains("OpenURL https://store.example/skyraid\n", log);
		}
	}
}
