using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests
{
	// The PVP jobs and results, driven as the program is: from the home screen (base) and the map's PVP button.
	public class PvpTests
	{
		const string Map = "Canvas/UGUIMapScreen/", Popups = "Canvas/Viewport/", Lobby = Map + "UGUIPVPScreenPanel/";
		const string ToPvp = "wait 2\nclick Canvas/UGUIHomeScreenPanel/m_GlobeBtn\nwait 1\nclick " + Map + "TierPanel/m_btnPVP\nwait 1\n";
		const string Upgrade = Popups + "PlayerBaseUpgradePopup(Clone)", League = Lobby + "m_leagueEventPanel/";

		static JObject Json(GameProcess game, string file)
		{
			return JObject.Parse(File.ReadAllText(Path.Combine(game.DataDir, file)));
		}

		// A level-3 commander with the given ints, saved on the device.
		static void Seed(GameProcess game, params (string key, int value)[] ints)
		{
			game.Seed(new[] { ("Player1Level", 3), ("Player1XP", 300) }.Concat(ints).ToArray());
		}

		// F1's way in for a guest: the PVP button asks for a name first; the name taken, PVP opens.
		const string Named = ToPvp + "type " + Popups + "LoginPopup(Clone)/m_UsernameField Captain1\nclick " + Popups + "LoginPopup(Clone)/m_BtnOK\nwait 1\n"
			+ "click " + Popups + "OkPopup(Clone)/OkayBtn\nwait 1\nclick " + Popups + "SocialLoginNotificationPopup(Clone)/m_btnProceed\nwait 1\n";

		// Another commander on the server with saved data (a copy of the player's own), and optionally a battle in which that
		// commander attacked the player and lost (the player's defence won), then one in which it attacked and won.
		static void Opponent(GameProcess game, bool attackedMe = false)
		{
			JObject server = Json(game, "rg_async_server.json");
			JObject me = (JObject)server["users"].First(u => !(bool)u["bIsBot"]);
			((JArray)server["users"]).Add(new JObject { ["userName"] = "Rival", ["name"] = "Rival", ["savedData"] = me["savedData"].DeepClone(),
				["profileScores"] = new JObject { ["userName"] = "Rival", ["name"] = "Rival", ["x2"] = 120, ["x3"] = 300 } });
			if (attackedMe)
			{
				((JArray)server["sessions"]).Add(new JObject { ["from_user"] = "Rival", ["to_user"] = me["userName"], ["result"] = 1, ["m_id"] = "s0" });
				((JArray)server["sessions"]).Add(new JObject { ["from_user"] = "Rival", ["to_user"] = me["userName"], ["result"] = 0, ["from_score"] = 20,
					["fromCustomData"] = "False_False_15", ["toCustomData"] = "False_False_15", ["m_id"] = "s1" });
			}
			File.WriteAllText(Path.Combine(game.DataDir, "rg_async_server.json"), server.ToString());
		}

		// Below level 3 the PVP button does nothing; at level 3 a guest is asked for a name first, then the PVP lobby opens.
		[Fact]
		public void F1_pvp_opens_at_level_3_for_a_named_commander()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run(ToPvp + "show\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.DoesNotContain("UGUIPVPScreenPanel", output);
				Assert.DoesNotContain("LoginPopup(Clone)", output);
				Seed(game);
				output = game.Run(ToPvp + "show\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Contains("LoginPopup(Clone)", output);
				Assert.DoesNotContain("UGUIPVPScreenPanel", output);
				output = game.Run(Named + "show\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Contains("m_txtPlayerName \"Captain1\"", output);
				Assert.Contains("UGUIPVPScreenPanel\n", output);
				Assert.Contains("m_txtFindMatchValue \"30\"", output);
			}
		}

		// Find a match: 30 intel paid, the other stored commander fetched from the server and shown.
		[Fact]
		public void F2_find_match_pays_intel_and_shows_the_opponent()
		{
			using (GameProcess game = new GameProcess())
			{
				Seed(game, ("Player1IntelCurrency", 100));
				game.Run(Named + "quit\n", ("GAME_SKIP_FTUE", "1"));
				Opponent(game);
				string output = game.Run(ToPvp + "click " + Lobby + "m_btnFindMatch\nwait 1\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Contains("m_playerIntel \"70\"", output);
				Assert.Contains("m_opponentName \"Rival\"", output);
				Assert.Contains("m_opponentLevel \"Level  3\"", output);
				Assert.Contains("m_opponentBasePower \"Base power 120\"", output);
				Assert.Contains("m_btnAttack [button]", output);
			}
		}

		// Matchmaking with nobody else on the server: "no match", the intel given back, no attack.
		[Fact]
		public void Find_match_with_no_opponent_refunds_the_intel()
		{
			using (GameProcess game = new GameProcess())
			{
				Seed(game, ("Player1IntelCurrency", 100));
				string output = game.Run(Named + "click " + Lobby + "m_btnFindMatch\nwait 1\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Contains("m_status \"No opponent found. Your intel was returned.\"", output);
				Assert.Contains("m_playerIntel \"100\"", output);
				Assert.Contains("m_btnAttack [button off]", output);
			}
		}

		// Attack: the consumables for each vehicle class, one picked, then the take-off and the PVP battle scene named for loading.
		[Fact]
		public void F3_attack_picks_consumables_and_loads_the_pvp_scene()
		{
			using (GameProcess game = new GameProcess())
			{
				Seed(game, ("Player1IntelCurrency", 100));
				game.Run(Named + "quit\n", ("GAME_SKIP_FTUE", "1"));
				Opponent(game);
				const string Consumables = Map + "UIGUIPVPConusmable/";
				string output = game.Run(ToPvp + "click " + Lobby + "m_btnFindMatch\nwait 1\nclick " + Map + "UGUIFindMatchScreen(New)/m_btnAttack\nwait 1\nshow\n"
					+ "click " + Consumables + "m_btnAttack\nwait 8\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Contains("m_halaLabel \"Low altitude\"", output);
				Assert.Contains("m_consumableSelect \"Select up to 2 consumables\"", output);
				Assert.Contains("m_name \"Cruise Missile\"", output);
				Assert.Equal("PVP_Base_1", (string)game.Prefs()["strings"]["NextLevelToLoad"]);
			}
		}

		// The energy popup: the bar full and no spare charge (refill off); the video option gives nothing (no ad); a spare charge
		// bought for 10 gold; the next one refused with 5 gold left (the gold store opens instead).
		[Fact]
		public void F4_energy_charges_bought_with_gold_and_refused_when_short()
		{
			using (GameProcess game = new GameProcess())
			{
				Seed(game, ("Player1PremiumCurrency", 15));
				const string Energy = Popups + "ReFillEnergyPopup(Clone)/";
				string output = game.Run(Named + "click " + Lobby + "m_btnEnergy\nwait 1\nshow\nclick " + Energy + "btnWatchAd\nclick " + Energy + "btnBuy_1_Enegry\nwait 1\nshow\n"
					+ "click " + Energy + "btnBuy_1_Enegry\nwait 1\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				string[] shows = output.Split("\nCanvas\n");
				Assert.Contains("playerEnergystoredcounttxt \"X 0\"", shows[1]);
				Assert.Contains("btnRefill [button off]", shows[1]);
				Assert.Contains("playerEnergystoredcounttxt \"X 1\"", shows[2]);
				Assert.Contains("m_playerPremiunCurrency \"5\"", shows[2]);
				Assert.Contains("SmartIAPPopup(Clone)", shows[3]);
				Assert.Contains("playerEnergystoredcounttxt \"X 1\"", shows[3]);
				Assert.Equal(1, game.Int("Player1StockedEnergy"));
			}
		}

		// The battle log lists the battle in which Rival attacked and won, and a defence won (it offers a view only); revenge sets up a
		// match against Rival and opens the PVP consumables, and the battle can be taken revenge for only once.
		[Fact]
		public void F5_battle_log_lists_the_attack_and_revenge_sets_up_the_match()
		{
			using (GameProcess game = new GameProcess())
			{
				Seed(game);
				game.Run(Named + "quit\n", ("GAME_SKIP_FTUE", "1"));
				Opponent(game, true);
				const string Log = Map + "UGUIBattleLogScreen/";
				string output = game.Run(ToPvp + "click " + Lobby + "m_btnBattleLog\nwait 1\nshow\nclick " + Log + "BattleLogSlot(Clone)/btnRevenge\nwait 2\nshow\nquit\n",
					("GAME_SKIP_FTUE", "1"));
				string[] shows = output.Split("\nCanvas\n");
				Assert.Contains("txtUsername \"Rival\"", shows[1]);
				Assert.Contains("txtResult \"Attack won\"", shows[1]);
				Assert.Contains("txtIntel \"-15\"", shows[1]);
				Assert.Contains("BattleLogSlot(Clone)\n        btnView [button]\n        slotboarder\n        picboarder\n        OppPic\n        txtUsername \"Rival\"\n        txtResult \"Defence won\"", shows[1]);
				Assert.Contains("UIGUIPVPConusmable", shows[2]);
				Assert.Equal("PVP_Base_1", (string)game.Prefs()["strings"]["NextLevelToLoad"]);
				Assert.True((bool)Json(game, "rg_async_server.json")["sessions"].Last()["m_revenged"]);
			}
		}

		// The lobby's league panels for a level-3 named commander, from the league that the server started from its league config:
		// the leaderboard's league name and type, the milestones (VP targets and rewards, none reached at 0 VP) and the prizes (rank
		// ranges and rewards; a single reward in the row's titles, several listed by amount); a milestone reached once its VP are had.
		[Fact]
		public void F6_league_panels_show_the_running_leagues_milestones_and_prizes()
		{
			using (GameProcess game = new GameProcess())
			{
				Seed(game);
				game.Run(Named + "quit\n", ("GAME_SKIP_FTUE", "1"));
				string output = game.Run(ToPvp + "click " + League + "m_btnPVPLeagueMilestoneScreen\nclick " + League + "m_btnPVPLeaguePrizeScreen\nclick " + League
					+ "m_btnPVPLeagueLeaderBoardScreen\nwait 1\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				const string Row = "\n              ";
				Assert.Contains("title \"Weekly League\"\n          subTitle \"Bronze League\"", output);
				Assert.Contains("progressStatus \"Victory points <color=#FFFFFFFF>0/150</color>\"", output);
				Assert.Contains("headerTitle \"Victory points <color=#FFFFFFFF>50</color>\"" + Row + "headerSubTitle \"x200\"" + Row + "tailerTitle \"Intel\"", output);
				Assert.Contains("tailerTitle \"150 VP\"" + Row + "subItems" + Row + "  Row(Clone)" + Row + "    amount \"50\"", output);
				Assert.Contains("headerTitle \"Rank 1\"" + Row + "headerSubTitle \"\"" + Row + "tailerTitle \"Champion\"", output);
				Assert.Contains("headerTitle \"Rank 2 - 10\"" + Row + "headerSubTitle \"x100\"" + Row + "tailerTitle \"Gold\"", output);
				Assert.Contains("acheived \"False\"", output);
				Assert.DoesNotContain("acheived \"True\"", output);

				// 60 VP recorded on the device (as after won battles, which the start can't play): the 50 VP milestone reached.
				JObject prefs = game.Prefs();
				prefs["ints"]["GIVENMILESTONEREWARDVP"] = 60;
				game.SavePrefs(prefs);
				output = game.Run(ToPvp + "click " + League + "m_btnPVPLeagueMilestoneScreen\nwait 1\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Contains("progressStatus \"Victory points <color=#FFFFFFFF>60/150</color>\"", output);
				Assert.Contains("tailerTitle \"Intel\"" + Row + "subItems" + Row + "  Row(Clone)" + Row + "    amount \"\"" + Row + "acheived \"True\"", output);
				Assert.Contains("tailerTitle \"150 VP\"", output);
				Assert.Contains("acheived \"False\"", output);
			}
		}

		// The running league's leaderboard from the server's scores (Rival and ten more above the player): the top ten without the
		// player, the player's rank and score; the toggle shows the near-me list, the five above and the player.
		[Fact]
		public void F7_leaderboard_lists_the_top_ten_and_the_players_neighbours()
		{
			using (GameProcess game = new GameProcess())
			{
				Seed(game);
				game.Run(Named + "quit\n", ("GAME_SKIP_FTUE", "1"));
				game.Run("wait 2\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Opponent(game);
				JObject server = Json(game, "rg_async_server.json");
				JObject board = new JObject { ["Rival"] = 500, [(string)server["users"].First(u => !(bool)u["bIsBot"])["userName"]] = 40 };
				for (int i = 1; i <= 10; i++)
				{
					board["Ace" + i] = 100 + i;
				}
				server["scores"][(string)server["leagues"][0]["leaderboardConfigs"][0]["id"]] = board;
				File.WriteAllText(Path.Combine(game.DataDir, "rg_async_server.json"), server.ToString());
				string output = game.Run(ToPvp + "click " + League + "m_btnPVPLeagueLeaderBoardScreen\nwait 1\nshow\nclick " + League
					+ "PVPLeagueLeaderBoardScreen/toggleButton\nwait 1\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				string[] shows = output.Split("\nCanvas\n");
				const string Row = "\n              ";
				Assert.Contains("userName \"Captain1\"\n          userRank \"12\"\n          userScore \"40\"", shows[1]);
				Assert.Contains("m_rank \"1\"" + Row + "m_name \"Rival\"" + Row + "m_score \"500\"", shows[1]);
				Assert.Contains("m_rank \"10\"" + Row + "m_name \"Ace2\"", shows[1]);
				Assert.DoesNotContain("m_name \"Captain1\"", shows[1]);
				Assert.Contains("m_rank \"7\"" + Row + "m_name \"Ace5\"", shows[2]);
				Assert.Contains("m_rank \"12\"" + Row + "m_name \"Captain1\"" + Row + "m_score \"40\"", shows[2]);
				Assert.DoesNotContain("m_name \"Rival\"", shows[2]);
			}
		}

		// Two minutes of base intel collected on the home screen, then the carrier upgraded on the timer (200 intel): done after
		// its two minutes, the carrier's and the base's power raised, the next level priced, the upgrade saved.
		[Fact]
		public void F8_carrier_upgrade_completes_after_its_timer()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run("wait 120\nclick Canvas/UGUIHomeScreenPanel/m_collectBtn\nclick Canvas/UGUIHomeScreenPanel/m_BaseBuildingBtn\n"
					+ "click Canvas/UGUIPlayerBase(New)/m_btnUpgrade\nclick " + Upgrade + "/upgradeContainer/m_UpgradeCont/m_UpleftBtn\nwait 1\nshow\nwait 150\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				string[] shows = output.Split("\nCanvas\n");
				Assert.Contains("m_levelText \"Level  0/2\"", shows[1]);
				Assert.Contains("m_txtSkipTimerValue \"01:5", shows[1]);
				Assert.Contains("Upgrade complete", shows[2]);
				Assert.Contains("upgradeStatustxt \"25/45\"", shows[2]);
				Assert.Contains("m_basePowerText \"55/180\"", shows[2]);
				Assert.Contains("m_currencyValue \"400\"", shows[2]);
				Assert.Contains("CarrierUp_1_1", File.ReadAllText(Path.Combine(game.DataDir, "playerprefs.json")));
			}
		}

		// The base's upgrades refused: the carrier's timed upgrade with no intel opens the intel conversion for the 200 missing and
		// leaves the level; a carrier at the top level of base level 1 (saved on the device, not yet on the server) shows the gated line and no buy buttons.
		[Fact]
		public void Base_upgrade_is_refused_when_short_and_gated_by_base_level()
		{
			using (GameProcess game = new GameProcess())
			{
				string open = "click Canvas/UGUIHomeScreenPanel/m_BaseBuildingBtn\nclick Canvas/UGUIPlayerBase(New)/m_btnUpgrade\n";
				string output = game.Run(open + "click " + Upgrade + "/upgradeContainer/m_UpgradeCont/m_UpleftBtn\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Contains("ConvertIntelCurrencyPopup(Clone)\n      m_txtMissingAmount \"200\"", output);
				Assert.Contains("m_levelText \"Level  0/2\"", output);

				string prefsFile = Path.Combine(game.DataDir, "playerprefs.json");
				System.Text.Json.Nodes.JsonNode prefs = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(prefsFile));
				prefs["ints"]["Player1CannonUpgradeLevel"] = 2;
				prefs["strings"]["Player1CannonUpgrade"] = "CarrierUp_1_2";
				prefs["ints"]["SS2GA.HAS_LOCAL_MODIFICATIONS"] = 1;
				File.WriteAllText(prefsFile, prefs.ToJsonString());
				output = game.Run(open + "show\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Contains("m_levelText \"Level  2/2\"", output);
				Assert.Contains("gatedContainer\n        m_txtGated \"Reach a higher level to unlock this.\"", output);
				Assert.DoesNotContain("m_UpleftBtn", output);
			}
		}

		// E1 from the start: a mission launched from the briefing and lost on time (winning one takes the absent gameplay's kills):
		// MainUI opens on the result, which lists the mission's objectives and the loss; continue records it and goes to the map.
		[Fact]
		public void E1_lost_mission_result_lists_the_objectives_then_the_map()
		{
			using (GameProcess game = new GameProcess())
			{
				const string Pick = "Canvas/UGUIConsumables/m_grid/Consumable(Clone)";
				string output = game.Run("wait 3\nclick Canvas/UGUIHomeScreenPanel/m_GlobeBtn\nwait 3\nclick " + Popups + "TierUnlockedPopUp_2(Clone)/m_tapToClose\nwait 1\n"
					+ "click " + Map + "MapPanel/m_contentToMooveForZoom/ftue_1\nclick " + Map + "MapPanel/m_contentToMooveForZoom/ftue_1\nwait 1\n"
					+ "click " + Map + "UGUICampaignDetailsMissionBreif/m_btnLaunchVehicle\nwait 1\nclick " + Pick + "/m_buyBtn\nwait 2\nclick " + Pick + "\nwait 1\n"
					+ "click Canvas/UGUIConsumables/m_AttackButton\nwait 629\nclick Canvas/ResultScreen/missionFailedbuttoncontainer/ProceedBtn\nwait 3\nshow\n"
					+ "click Canvas/UGUIResultScreenPanel/continueBtn\nwait 2\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				string[] shows = output.Split("\nCanvas\n");
				Assert.Contains("m_WonorLoseText \"Mission failed\"", shows[1]);
				Assert.Contains("m_pveLoseText \"Time ran out.\"", shows[1]);
				Assert.Contains("m_ObjectiveDescText \"Enemy vehicles destroyed\"", shows[1]);
				Assert.Contains("m_ObjectiveDescText \"Convoy trucks lost\"", shows[1]);
				Assert.DoesNotContain("UGUIResultScreenPanel", shows[2]);
				Assert.Contains("\n  UGUIMapScreen\n", shows[2]);
				Assert.Equal("LOSE", (string)game.Prefs()["strings"]["Player1LastMissionResult"]);
			}
		}

		// E2 from the start: a PVP attack left from the pause menu (a win takes the absent gameplay's kills) comes back to the PVP
		// result (the player defeated by Rival, no reward); continue goes to the map.
		[Fact]
		public void E2_left_pvp_attack_shows_the_pvp_result_then_the_map()
		{
			using (GameProcess game = new GameProcess())
			{
				Seed(game, ("Player1IntelCurrency", 100));
				game.Run(Named + "quit\n", ("GAME_SKIP_FTUE", "1"));
				Opponent(game);
				string output = game.Run(ToPvp + "click " + Lobby + "m_btnFindMatch\nwait 1\nclick " + Map + "UGUIFindMatchScreen(New)/m_btnAttack\nwait 1\n"
					+ "click " + Map + "UIGUIPVPConusmable/m_btnAttack\nwait 12\nclick Canvas/HUD/m_PauseBtn\nclick " + Popups + "PauseMenuPopup(Clone)/m_PauseContainer/m_BtnQuit\n"
					+ "wait 30\nshow\nclick Canvas/UGUIResultScreenPanel/PVP_Container/ButtonsContainer/btnContinue\nwait 2\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				string[] shows = output.Split("\nCanvas\n");
				Assert.Contains("playerStampText \"Defeat\"", shows[1]);
				Assert.Contains("userNametxt \"Captain1\"", shows[1]);
				Assert.Contains("oppUsernametxt \"Rival\"", shows[1]);
				Assert.Contains("m_playerIntel \"70\"", shows[1]);
				Assert.DoesNotContain("UGUIResultScreenPanel", shows[2]);
				Assert.Contains("\n  UGUIMapScreen\n", shows[2]);
			}
		}
	}
}
