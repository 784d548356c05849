using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests
{
	// D1-D6 from the start: a low-altitude mission launched from the briefing with a cruise missile bought and picked.
	public class MissionJobTests
	{
		const string Map = "Canvas/UGUIMapScreen", Pick = "Canvas/UGUIConsumables/m_grid/Consumable(Clone)";
		const string Launch = "wait 3\nclick Canvas/UGUIHomeScreenPanel/m_GlobeBtn\nwait 3\nclick Canvas/Viewport/TierUnlockedPopUp_2(Clone)/m_tapToClose\nwait 1\n"
			+ "click " + Map + "/MapPanel/m_contentToMooveForZoom/ftue_1\nclick " + Map + "/MapPanel/m_contentToMooveForZoom/ftue_1\nwait 1\n"
			+ "click " + Map + "/UGUICampaignDetailsMissionBreif/m_btnLaunchVehicle\nwait 1\nclick " + Pick + "/m_buyBtn\nwait 2\nclick " + Pick
			+ "\nwait 1\nclick Canvas/UGUIConsumables/m_AttackButton\nwait 1\n";
		const string ToMission = Launch + "wait 4\n";
		const string Missile = "Canvas/HUD/Consumables/m_LaGrid/LA_MISSILESTRIKE/m_ActiveCont/";
		const string Pause = "click Canvas/HUD/m_PauseBtn\n", PauseMenu = "Canvas/Viewport/PauseMenuPopup(Clone)/m_PauseContainer/";

		static string Run(GameProcess game, string commands)
		{
			return game.Run(commands + "quit\n", ("GAME_SKIP_FTUE", "1"));
		}

		// What the n-th show printed (from 1).
		internal static string Shown(string output, int n)
		{
			return System.Text.RegularExpressions.Regex.Split("\n" + output, "\nAudioController[^\n]*\n")[n];
		}

		static string Prefs(GameProcess game)
		{
			return File.ReadAllText(Path.Combine(game.DataDir, "playerprefs.json"));
		}

		[Fact]
		public void D1_take_off_skipped_by_a_tap_then_the_mission_intro_plays_and_ends()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = Run(game, Launch + "show\ntap\nwait 0.5\nshow\nwait 6\nshow\n");
				Assert.Contains("veh_low1_LA_TAKEOFF_DAY(Clone)", Shown(output, 1));
				Assert.Contains("CinematicController\n    veh_low1_LA_PVE_INTRO(Clone)\n      CinematicCamera", Shown(output, 2));
				Assert.Contains("CinematicController\nMain Camera", Shown(output, 3));
			}
		}

		[Fact]
		public void D2_the_picked_consumable_is_used_from_the_HUD_and_reloads()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = Run(game, ToMission + "show\nclick " + Missile + "m_ActiveSelBtn\nshow\nclick " + Missile + "m_ActiveSelBtn\nwait 11\nshow\n");
				Assert.Contains("m_ActiveSelBtn [button]\n            m_CountValue \"4\"", Shown(output, 1));
				Assert.Contains("m_ActiveSelBtn [button off]\n            m_CountValue \"3\"\n          m_CirularProgressCont", Shown(output, 2));
				Assert.Contains("not interactable: " + Missile + "m_ActiveSelBtn", output);
				Assert.Contains("m_ActiveSelBtn [button]\n            m_CountValue \"3\"", Shown(output, 3));
				Assert.Contains("\"Player1_Consumable_0\": 2,\n    \"Player1_Consumable_0ConsumableCount\": 3", Prefs(game));
			}
		}

		[Fact]
		public void D3_the_objectives_count_on_the_HUD_and_the_clock_ends_the_mission()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = Run(game, ToMission + "show\nwait 60\nshow\nwait 560\nshow\n");
				Assert.Contains("Objective1 \"Enemy vehicles destroyed 00/05\"\n      Objective2 \"Convoy trucks lost 00/02\"\n      Objective3 \"Time left 9:5", Shown(output, 1));
				Assert.Contains("Objective3 \"Time left 8:5", Shown(output, 2));
				Assert.Contains("failedTextInfo \"Time ran out.\"", Shown(output, 3));
				Assert.Contains("failedText \"Defeat\"", Shown(output, 3));
			}
		}

		[Fact]
		public void D5_pause_switches_music_resumes_restarts_and_quits_to_the_result_state()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = Run(game, ToMission + "wait 30\n" + Pause + "show\nclick " + PauseMenu + "m_SndContainer/Music\nwait 10\nclick " + PauseMenu + "m_BtnResume\nwait 2\nshow\n"
					+ Pause + "click " + PauseMenu + "m_BtnRestart\nwait 2\nshow\n" + Pause + "click " + PauseMenu + "m_BtnQuit\nwait 22\nshow\nwait 4\nshow\n");
				Assert.Contains("m_BtnResume [button]", Shown(output, 1));
				Assert.Contains("Time left 9:2", Shown(output, 2));
				Assert.DoesNotContain("PauseMenuPopup", Shown(output, 2));
				Assert.Contains("Time left 9:59", Shown(output, 3));
				Assert.Contains("failedTextInfo \"You left the mission.\"", Shown(output, 4));
				Assert.Contains("failedText \"Mission aborted\"", Shown(output, 4));
				Assert.Contains("UIManager", Shown(output, 5));
				Assert.Contains("\"GameData_MusicEnabled\": 0", Prefs(game));
			}
		}

		[Fact]
		public void D6_a_lost_mission_shows_defeat_then_proceeds_to_the_menu_result_state()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = Run(game, ToMission + "wait 624\nshow\nclick Canvas/ResultScreen/missionFailedbuttoncontainer/ProceedBtn\nwait 2\nshow\n");
				Assert.Contains("missionText \"Mission failed\"\n    failedTextInfo \"Time ran out.\"\n    missionFailedbuttoncontainer\n      ReplayBtn [button]", Shown(output, 1));
				Assert.Contains("UGUIResultScreenPanel", Shown(output, 2));
				Assert.Contains("m_pveLoseText \"Time ran out.\"", Shown(output, 2));
				// No video offer without an ad (pressed, it would leave continue off for good).
				Assert.Contains("continueBtn [button]", Shown(output, 2));
				Assert.DoesNotContain("videoAdBtn", Shown(output, 2));
			}
		}
	
		// A level-3 named commander (shield level 1: two shield ships) and another one with saved data on the server (as the PVP
		// tests seed them), then find match, attack, take-off: the PVP battle scene with the opponent's base built from the
		// opponent's profile, and as many shield ships to destroy as it has.
		[Fact]
		public void D4_the_pvp_battle_builds_the_opponents_base_and_its_quit_ends_the_attack()
		{
			using (GameProcess game = new GameProcess())
			{
				const string Map = "Canvas/UGUIMapScreen/", Popups = "Canvas/Viewport/";
				const string ToPvp = "wait 2\nclick Canvas/UGUIHomeScreenPanel/m_GlobeBtn\nwait 1\nclick " + Map + "TierPanel/m_btnPVP\nwait 1\n";
				game.Run("wait 2\nquit\n", ("GAME_SKIP_FTUE", "1"));
				string prefsFile = Path.Combine(game.DataDir, "playerprefs.json"), serverFile = Path.Combine(game.DataDir, "rg_async_server.json");
				JObject prefs = JObject.Parse(File.ReadAllText(prefsFile));
				prefs["ints"]["Player1Level"] = 3;
				prefs["ints"]["Player1XP"] = 300;
				prefs["ints"]["Player1IntelCurrency"] = 100;
				prefs["ints"]["Player1ShieldUpgradeLevel"] = 1;
				prefs["strings"]["Player1ShieldUpgrade"] = "ShieldUp_1_1";
				prefs["ints"]["SS2GA.HAS_LOCAL_MODIFICATIONS"] = 1;
				File.WriteAllText(prefsFile, prefs.ToString());
				Run(game, ToPvp + "type " + Popups + "LoginPopup(Clone)/m_UsernameField Captain1\nclick " + Popups + "LoginPopup(Clone)/m_BtnOK\nwait 1\n"
					+ "click " + Popups + "OkPopup(Clone)/OkayBtn\nwait 1\nclick " + Popups + "SocialLoginNotificationPopup(Clone)/m_btnProceed\nwait 1\n");
				JObject server = JObject.Parse(File.ReadAllText(serverFile));
				JObject me = (JObject)server["users"].First(u => !(bool)u["bIsBot"]);
				((JArray)server["users"]).Add(new JObject { ["userName"] = "Rival", ["name"] = "Rival", ["savedData"] = me["savedData"].DeepClone(),
					["profileScores"] = new JObject { ["userName"] = "Rival", ["name"] = "Rival", ["x2"] = 120, ["x3"] = 300 } });
				File.WriteAllText(serverFile, server.ToString());
				string output = Run(game, ToPvp + "click " + Map + "UGUIPVPScreenPanel/m_btnFindMatch\nwait 1\nclick " + Map + "UGUIFindMatchScreen(New)/m_btnAttack\nwait 1\n"
					+ "click " + Map + "UIGUIPVPConusmable/m_btnAttack\nwait 5\nshow\n" + Pause + "click " + PauseMenu + "m_BtnQuit\nwait 22\nshow\nwait 5\nshow\n");
				string battle = Shown(output, 1);
				Assert.Contains("veh_high1_AND_veh_low1_PVP_INTRO(Clone)", battle);
				Assert.Contains("UnitCount \"2\"", battle);
				Assert.Contains("    Carrier\n      CarrierShip\n        m_ProfilePicture\n        m_ShieldEffect\n", battle);
				Assert.Contains("    Destroyer1\n      DestroyerShip\n", battle);
				Assert.Contains("    ShieldShip1\n    ShieldShip2\n", battle);
				Assert.Contains("Objective1 \"Shield ships destroyed 00/02\"", battle);
				Assert.Contains("failedText \"Mission aborted\"", Shown(output, 2));
				Assert.Contains("\nUIManager\n", Shown(output, 3));
			}
		}
	}
}
