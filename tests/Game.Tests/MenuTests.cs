using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The menu shell from the start (home, header, popups, settings, update prompt), then its rules.
	public class MenuTests
	{
		const string Home = "Canvas/UGUIHomeScreenPanel/";
		const string Nav = "click Canvas/UIHeader/globalNavigationObj\n";
		const string Settings = "click Canvas/Viewport/GlobalNavigationPopup(Clone)/m_btnSettings\n";
		const string SettingsPopup = "Canvas/Viewport/SettingsPopup(Clone)/";
		static readonly (string, string) SkipFtue = ("GAME_SKIP_FTUE", "1");

		// What the game printed between the "---" lines of the commands (an unknown command, printed as such).
		static string[] Shows(string output)
		{
			return output.Split("unknown command: ---\n");
		}

		[Fact]
		public void A2_update_prompt_skip_saves_the_version_and_quit_ends_the_game()
		{
			using (GameProcess game = new GameProcess())
			{
				File.WriteAllText(Path.Combine(game.DataDir, "GameVariables"), "FORCE_GAME_UPDATE=1\n");
				string prompt = "Canvas/Viewport/ForceUpdatePopup(Clone)/";
				string output = game.Run("show\nclick " + prompt + "m_forceUpdateOptional/m_ToggleBtn\nclick " + prompt + "m_forceUpdateOptional/m_btnSkip\nwait 3\nshow\n", SkipFtue);
				Assert.Contains("bodyMessage \"A new version of the game is available.\"", output);
				Assert.Contains("m_btnSkip [button]", output);
				Assert.Contains("UGUIHomeScreenPanel", output);
				Assert.Equal("1.0", CoreTests.Pref(game, "SavedGameVersion"));
				Assert.DoesNotContain("ForceUpdatePopup", game.Run("show\n", SkipFtue));

				File.WriteAllText(Path.Combine(game.DataDir, "GameUpdateData"), "IsForceUpdate=1\n");
				string[] shows = Shows(game.Run("click " + prompt + "m_forceUpdate/m_btnUpdate\nshow\n---\nclick " + prompt + "m_forceUpdate/m_btnQuit\nshow\n", SkipFtue));
				Assert.Contains("m_forceUpdate\n        m_btnUpdate [button]\n        m_btnQuit [button]", shows[0]);
				Assert.DoesNotContain("UGUIHomeScreenPanel", shows[0]);
				Assert.Equal("", shows[1]);
			}
		}

		// A first start shows the legal terms once the game's data is up; reading them, the back key and waiting leave the game
		// there; accepting saves it and the game goes on to the menu; the next start does not ask again.
		[Fact]
		public void A7_legal_terms_hold_until_accepted()
		{
			using (GameProcess game = new GameProcess(termsAccepted: false))
			{
				const string Legal = "Canvas/Viewport/LegalInfoPopUp(Clone)/";
				string[] shows = Shows(game.Run("click " + Legal + "m_buttonsContainer/m_btnEULA\nclick " + Legal + "m_contentContainer/m_previousNextBtnContainer/m_nextBtn\nshow\n---\n"
					+ "click " + Legal + "m_backBtn\nback\nwait 5\nshow\n---\nclick " + Legal + "m_buttonsContainer/m_btnAccept\nwait 3\nshow\n", SkipFtue));
				Assert.Contains("m_scrollContent \"End User License Agreement (2/2)", shows[0]);
				Assert.Contains("m_btnAccept [button]", shows[1]);
				Assert.DoesNotContain("UGUIHomeScreenPanel", shows[1]);
				Assert.Equal("1", CoreTests.Pref(game, "LegalInfoPopUpAccepted"));
				Assert.DoesNotContain("LegalInfoPopUp", shows[2]);
				Assert.Contains("UGUIHomeScreenPanel", shows[2]);
				Assert.DoesNotContain("LegalInfoPopUp", game.Run("show\n", SkipFtue));
			}
		}

		[Fact]
		public void B1_popups_open_over_each_other_and_close_from_the_top()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run("wait 3\n" + Nav + Settings + "click " + SettingsPopup + "m_btnCredits\nshow\n"
					+ "---\nclick Canvas/Viewport/CreditsButtonPopUp(Clone)/m_btnDone\nwait 1\nshow\n---\n"
					+ "click " + SettingsPopup + "m_btnDone\nclick Canvas/Viewport/GlobalNavigationPopup(Clone)/m_btnClose\nwait 1\nshow\nquit\n", SkipFtue);
				string[] shows = Shows(output);
				Assert.Contains("CreditsButtonPopUp(Clone)", shows[0]);
				Assert.Contains("SettingsPopup(Clone)", shows[0]);
				Assert.DoesNotContain("CreditsButtonPopUp(Clone)", shows[1]);
				Assert.Contains("SettingsPopup(Clone)", shows[1]);
				Assert.Contains("Canvas\n  Viewport\n  UIHeader\n", shows[2]);

				// The back key asks before quitting; yes saves and ends the game.
				shows = Shows(game.Run("wait 3\nclick " + Home + "m_collectBtn\nback\nshow\n---\nclick Canvas/Viewport/SimpleYesNoPopup(Clone)/m_btnYes\nshow\n", SkipFtue));
				Assert.Contains("title \"Are you sure you want to quit?\"", shows[0]);
				Assert.Equal("", shows[1]);
				Assert.Equal("200", CoreTests.Pref(game, "Player1IntelCurrency"));
			}
		}

		[Fact]
		public void B2_the_menu_opens_on_the_home_screen_whose_buttons_switch_screens()
		{
			using (GameProcess game = new GameProcess())
			{
				string[] shows = Shows(game.Run("wait 3\nshow\n---\nclick " + Home + "m_StoreBtn\nwait 1\nshow\n", SkipFtue));
				Assert.Contains("\n  UGUIHomeScreenPanel\n", shows[0]);
				Assert.DoesNotContain("\n  UIGUIStoreScreen\n", shows[0]);
				Assert.Contains("\n  UIGUIStoreScreen\n", shows[1]);
				Assert.DoesNotContain("\n  UGUIHomeScreenPanel\n", shows[1]);
			}
		}

		[Fact]
		public void B3_home_screen_shows_the_vehicle_its_ratings_and_the_intel()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run("wait 3\nshow\n", SkipFtue);
				Assert.Contains("m_playerEquipedVehicleName \"High-altitude drone Mk I\"", output);
				Assert.Contains("m_playerEquipedVehicleThreatRating \"40\"", output);
				Assert.Contains("m_playerBaseDefenseRating \"40\"", output);
				Assert.Contains("m_intelCollectedPerHour \"300\"", output);
				Assert.Contains("m_playerCollectibleIntelInfo \"/500\"", output);
				Assert.Contains("\nveh_high1\n", output);
				foreach (string button in new[] { "m_StoreBtn", "m_GlobeBtn", "m_BaseBuildingBtn", "m_collectBtn" })
				{
					Assert.Contains("    " + button + " [button]\n", output);
				}
			}
		}

		[Fact]
		public void B4_intel_builds_up_with_time_and_collect_moves_it_to_the_wallet()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run("wait 3\nclick " + Home + "m_collectBtn\nwait 1\nshow\n---\nwait 120\nshow\n", SkipFtue);
				string[] shows = Shows(output);
				Assert.Contains("m_playerIntelVal \"0\"", shows[0]);
				Assert.Contains("m_collectBtn [button off]", shows[0]);
				Assert.Contains("m_playerIntel \"200\"", shows[0]);
				Assert.Contains("m_playerIntelVal \"10\"", shows[1]);
				Assert.Contains("m_sliderIntelCurrency [10]", shows[1]);
				Assert.Contains("m_collectBtn [button]", shows[1]);
				Assert.Equal("200", CoreTests.Pref(game, "Player1IntelCurrency"));
			}
		}

		[Fact]
		public void B5_header_keeps_the_wallet_and_the_profile_card_shows_the_player()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run("wait 3\nshow\n---\nclick " + Home + "m_collectBtn\nwait 1\n" + Nav + "show\n", SkipFtue);
				string[] shows = Shows(output);
				foreach (string text in new[] { "m_txtPlayerName \"Guest\"", "m_txtPlayerLevelValue \"1\"", "m_playerGrindCurrency \"1K\"", "m_playerPremiunCurrency \"5\"", "m_playerIntel \"0\"" })
				{
					Assert.Contains(text, shows[0]);
				}
				string card = shows[1].Substring(shows[1].IndexOf("GlobalNavigationPopup(Clone)"));
				Assert.Contains("m_vehiclesOwnedValue \"2\"", card);
				Assert.Contains("WalletHeader(Clone)\n        m_lblMaxedForVault \"\"\n        m_playerGrindCurrency \"1K\"\n        m_playerPremiunCurrency \"5\"\n        m_playerIntel \"200\"", card);
				Assert.Contains("m_playerIntel \"200\"", shows[1].Substring(shows[1].IndexOf("UIHeader")));
			}
		}

		[Fact]
		public void B6_store_button_shows_the_offer_badge_until_pressed()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run("wait 3\nshow\nclick " + Home + "m_StoreBtn\n", SkipFtue);
				Assert.Contains("m_StoreBtn [button]\n      m_badge\n        m_badgeImage\n", output);
				Assert.Contains("m_iapBtn [button]\n      m_badge\n        m_animation\n", output);
				Assert.Equal("1", CoreTests.Pref(game, "StoreBtn"));
			}
		}

		[Fact]
		public void B9_settings_toggles_help_pages_and_support()
		{
			using (GameProcess game = new GameProcess())
			{
				string help = "Canvas/Viewport/HelpPopup(Clone)/";
				string support = "Canvas/Viewport/SupportButtonPopUp(Clone)/";
				string output = game.Run("wait 3\n" + Nav + Settings + "click " + SettingsPopup + "m_musicToggleScript\nclick " + SettingsPopup + "m_sfxToggleScript\n"
					+ "click " + SettingsPopup + "m_highQuality\nclick " + SettingsPopup + "m_highQuality\nclick " + SettingsPopup + "m_lowSensitivity\n"
					+ "click " + SettingsPopup + "m_btnHelp\nclick " + help + "m_btnNext\nshow\n---\nclick " + help + "m_btnDone\n"
					+ "click " + SettingsPopup + "m_btnSupport\nclick " + support + "m_btnTechSupport\nshow\n---\nclick " + support + "m_btnForum\nwait 1\nshow\n", SkipFtue);
				string[] shows = Shows(output);
				Assert.Contains("m_musicToggleScript [button]\n        m_offObject\n        m_stateText \"Off\"", shows[0]);
				Assert.Contains("m_sfxToggleScript [button]\n        m_offObject\n        m_stateText \"Off\"", shows[0]);
				Assert.Contains("m_lowQuality [off]\n      m_mediumQuality [off]\n      m_highQuality [on]", shows[0]);
				Assert.Contains("m_lowSensitivity [on]\n      m_highSensitivity [off]\n      m_medSensitivity [off]", shows[0]);
				Assert.Contains("m_leftFireText \"Left\"\n      m_rightFireText \"Right\"\n      m_lowSensitivitytxt \"Low\"", shows[0]);
				Assert.Contains("Pip0 [off]\n        Pip1 [on]\n        Pip2 [off]", shows[0]);
				Assert.Contains("m_titleForPopup \"Help\"\n      m_contentForPopup \"Pick a mission", shows[0]);
				Assert.Contains("SupportButtonPopUp(Clone)\n      m_titleForPopup \"Support\"\n      m_contentForPopup \"Write to us", shows[1]);
				Assert.DoesNotContain("SupportButtonPopUp(Clone)", shows[2]);
				Assert.Equal("0", CoreTests.Pref(game, "GameData_MusicEnabled"));
			}
		}

		[Fact]
		public void Settings_survive_a_restart()
		{
			using (GameProcess game = new GameProcess())
			{
				game.Run("wait 3\n" + Nav + Settings + "click " + SettingsPopup + "m_musicToggleScript\nclick " + SettingsPopup + "m_lowQuality\n"
					+ "click " + SettingsPopup + "m_highSensitivity\nclick " + SettingsPopup + "m_btnDone\n", SkipFtue);
				string output = game.Run("wait 3\n" + Nav + Settings + "show\n", SkipFtue);
				Assert.Contains("m_lowQuality [on]", output);
				Assert.Contains("m_mediumQuality [off]", output);
				Assert.Contains("m_highSensitivity [on]", output);
				Assert.Contains("m_musicToggleScript [button]\n        m_offObject\n        m_stateText \"Off\"", output);
			}
		}

		[Fact]
		public void Collecting_intel_stops_at_the_vault_capacity()
		{
			using (GameProcess game = new GameProcess())
			{
				game.Run("wait 3\n", SkipFtue);
				string prefs = Path.Combine(game.DataDir, "playerprefs.json");
				File.WriteAllText(prefs, File.ReadAllText(prefs).Replace("\"Player1IntelCurrency\": 0", "\"Player1IntelCurrency\": 1900")
					.Replace("\"SS2GA.HAS_LOCAL_MODIFICATIONS\": 0", "\"SS2GA.HAS_LOCAL_MODIFICATIONS\": 1"));
				string output = game.Run("wait 3\nclick " + Home + "m_collectBtn\nwait 1\nshow\nclick " + Home + "m_collectBtn\nwait 1\n", SkipFtue);
				Assert.Contains("m_playerIntelVal \"100\"", output);
				Assert.Contains("m_playerIntel \"2000\"", output);
				Assert.Equal("2000", CoreTests.Pref(game, "Player1IntelCurrency"));
				Assert.StartsWith("100", CoreTests.Pref(game, "Player1UncollectedIntel"));
			}
		}
	}

	[Collection("engine")]
	public class MenuRuleTests
	{
		// A fresh engine with its saved data in a folder of its own, and no subscribers left on the game's event bus by the
		// objects of an earlier test.
		internal static void Reset()
		{
			foreach (System.Reflection.FieldInfo f in typeof(MessageManagerScript).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
			{
				if (typeof(System.Delegate).IsAssignableFrom(f.FieldType))
				{
					f.SetValue(null, null);
				}
			}
			string dir = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
			EngineHost.Reset();
		}

		static GameObject Canvas(params GameObject[] popups)
		{
			EngineHost.Place<GlobalManager>(new GameObject("GlobalManager"), g => g.m_gameData = new GameDataManager());
			EngineHost.Place<AudioController>(new GameObject("AudioController"));
			GameObject canvas = new GameObject("Canvas") { tag = "Canvas" };
			new GameObject("Viewport").transform.SetParent(canvas.transform, false);
			EngineHost.Place<PopupController>(canvas, p => p.m_Popups = new List<GameObject>(popups));
			return canvas;
		}

		[Fact]
		public void Back_key_closes_the_top_popup_first_then_goes_back_a_screen()
		{
			Reset();
			GameObject template = new GameObject("DoneButtonPopup");
			EngineHost.Place<DoneButtonPopup>(template);
			GameObject canvas = Canvas(template);
			GameObject home = new GameObject("Home"), map = new GameObject("Map");
			home.transform.SetParent(canvas.transform, false);
			map.transform.SetParent(canvas.transform, false);
			home.SetActive(false);
			map.SetActive(false);
			Mainscript.OverrideBackKey = false;
			Mainscript main = EngineHost.Place<Mainscript>(canvas, m => m.m_IntialPrefab = home);
			EngineHost.Step();
			main.SwitchState("Map");
			PopupController.Instance.ActivatePopup("DoneButtonPopup");
			PopupController.Instance.ActivatePopup("DoneButtonPopup");
			EngineHost.ReleaseKey(KeyCode.Escape);
			Assert.Single(PopupController.Instance.popUpHistory);
			EngineHost.ReleaseKey(KeyCode.Escape);
			Assert.Empty(PopupController.Instance.popUpHistory);
			Assert.True(map.activeSelf);
			EngineHost.ReleaseKey(KeyCode.Escape);
			Assert.False(map.activeSelf);
			Assert.True(home.activeSelf);
		}

		[Fact]
		public void B2_the_menu_opens_on_the_state_that_the_scene_before_forced()
		{
			Reset();
			GameObject canvas = Canvas();
			GameObject home = new GameObject("UGUIHomeScreenPanel"), result = new GameObject("UGUIResultScreenPanel");
			foreach (GameObject state in new[] { home, result })
			{
				state.transform.SetParent(canvas.transform, false);
				state.SetActive(false);
			}
			RawDataHandler.Instance.ForceState = "UGUIResultScreenPanel";
			Mainscript main = EngineHost.Place<Mainscript>(canvas, m => m.m_IntialPrefab = home);
			EngineHost.Step();
			Assert.True(result.activeSelf);
			Assert.False(home.activeSelf);
			Assert.Null(RawDataHandler.Instance.ForceState);
			main.SwitchState("UGUIHomeScreenPanel");
			Assert.False(result.activeSelf);
			Assert.True(home.activeSelf);
			Assert.Equal("UGUIHomeScreenPanel", Mainscript.ActiveScreen);
		}
	}
}
