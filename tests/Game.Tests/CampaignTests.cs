using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests
{
	// C1-C10: the campaign from the start (map, tiers, briefing, mini-loadout, upgrades, consumables, popups).
	public class CampaignTests
	{
		const string Map = "Canvas/UGUIMapScreen";
		const string Brief = Map + "/UGUICampaignDetailsMissionBreif";
		const string Mini = Map + "/MiniLoadOut";
		const string Consumable = "Canvas/UGUIConsumables/m_grid/Consumable(Clone)";
		const string UpgradePopup = "Canvas/Viewport/WeaponUpgradePopup(Clone)";
		const string ToMap = "wait 3\nclick Canvas/UGUIHomeScreenPanel/m_GlobeBtn\nwait 3\n";
		const string ToBriefing = ToMap + "click Canvas/Viewport/TierUnlockedPopUp_2(Clone)/m_tapToClose\nwait 1\n"
			+ "click " + Map + "/MapPanel/m_contentToMooveForZoom/ftue_1\nclick " + Map + "/MapPanel/m_contentToMooveForZoom/ftue_1\nwait 1\n";
		const string ToConsumables = ToBriefing + "click " + Brief + "/m_btnLaunchVehicle\nwait 1\n";

		static string Run(GameProcess game, string commands)
		{
			return game.Run(commands + "quit\n", ("GAME_SKIP_FTUE", "1"));
		}


		// What show printed after the last "show" command's Canvas line for a name.
		static string After(string output, string marker)
		{
			int at = output.LastIndexOf(marker);
			return at < 0 ? "" : output.Substring(at);
		}

		[Fact]
		public void C1_tier_overview_shows_progress_and_a_locked_tier_opens_its_popup()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = Run(game, ToMap + "show\nclick Canvas/Viewport/TierUnlockedPopUp_2(Clone)/m_tapToClose\nwait 1\nclick " + Map
					+ "/TierPanel/m_tierButtonContainer/TierIndex_2\nwait 1\nshow\n");
				Assert.Contains("TierUnlockedPopUp_2(Clone)", output);
				Assert.Contains("m_bossMiniBossMissionsCount \"0/1\"", output);
				Assert.Contains("m_lblCampaignProgress \"Tier progress\"", output);
				string shown = After(output, "TierLockedPopUp(Clone)");
				Assert.Contains("m_tierMissions \"Tier 2 missions\"", shown);
				Assert.Contains("m_previousTierName \"Tier 1\"", shown);
			}
			// Tier 1 done (its tutorial missions left out of its count), tier 2 unlocked with its first mission won, then picked.
			using (GameProcess game = new GameProcess())
			{
				string output = Resume(game, prefs =>
				{
					Tier1Done(prefs);
					prefs["ints"]["Player1TierCount"] = 2;
					prefs["ints"]["Player11TierIndex"] = 2;
					prefs["ints"]["Player11MissionCount"] = 1;
					prefs["strings"]["Player11Mission0"] = "t2_m1";
				}, ToMap + "show\nclick " + Map + "/TierPanel/m_tierButtonContainer/TierIndex_2\nwait 1\nshow\n");
				Assert.Contains("m_clusterMissionsCount \"0/0\"", output.Substring(0, output.LastIndexOf("AudioController")));
				string tier2 = After(output, "AudioController");
				Assert.Contains("m_clusterMissionsCount \"1/1\"", tier2);
				Assert.Contains("m_campaignProgressPercent \"50%\"", tier2);
			}
		}

		[Fact]
		public void C2_picking_a_mission_on_the_map_opens_its_briefing()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = Run(game, ToBriefing + "show\n");
				Assert.Contains("ftue_1 [on]", output);
				string brief = After(output, "UGUICampaignDetailsMissionBreif");
				Assert.Contains("m_missionRewardPlayerXp \"50\"", brief);
				Assert.Contains("m_missionRequiredTR \"10\"", brief);
				Assert.Contains("m_missionBrief \"", brief);
			}
		}

		[Fact]
		public void C3_launch_goes_through_the_consumables_and_the_take_off_to_the_mission_scene()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = Run(game, ToConsumables + "show\nclick Canvas/UGUIConsumables/m_AttackButton\nwait 5\nshow\n");
				Assert.Contains("m_halaLabel \"Low altitude\"", output);
				Assert.Equal("Mission_LA", (string)game.Prefs()["strings"]["NextLevelToLoad"]);
				Assert.DoesNotContain("UGUIConsumables", After(output, "AudioController"));
			}
		}

		// C7: each mission lost on time (proceed, continue to the map) counts; after Succesive_NLosses (2) the briefing suggests upgrading.
		[Fact]
		public void C7_suggestion_after_the_losses_the_game_variables_set()
		{
			using (GameProcess game = new GameProcess())
			{
				string lose = "click " + Brief + "/m_btnLaunchVehicle\nwait 1\nclick Canvas/UGUIConsumables/m_AttackButton\nwait 628\n"
					+ "click Canvas/ResultScreen/missionFailedbuttoncontainer/ProceedBtn\nwait 3\nshow\nclick Canvas/UGUIResultScreenPanel/continueBtn\nwait 2\n";
				string again = "click " + Map + "/MapPanel/m_contentToMooveForZoom/ftue_1\nclick " + Map + "/MapPanel/m_contentToMooveForZoom/ftue_1\nwait 1\nshow\n";
				string output = Run(game, ToBriefing + lose + again + lose + again);
				string[] shown = ("\n" + output).Split("\nAudioController");
				Assert.Contains("m_WonorLoseText \"Mission failed\"", shown[1]);
				Assert.DoesNotContain("SuggestiveSystemPopup", shown[2]);
				Assert.Contains("SuggestiveSystemPopup(Clone)", shown[4]);
				Assert.Contains("m_contentForPopup \"Upgrade recommended\"", shown[4]);
			}
		}

		[Fact]
		public void C4_mini_loadout_unlocks_buys_and_equips_a_weapon_for_the_slot()
		{
			using (GameProcess game = new GameProcess())
			{
				string slot = ToBriefing + "click " + Brief + "/m_WeaponSlot2/m_WeaponMiniLoadOutButton\nwait 1\nshow\n";
				string output = Run(game, slot + "click " + Mini + "/m_LockedContainer/m_UnlockBtn\nwait 1\nclick " + Mini + "/m_UpgradeDoneBtn\nwait 1\nshow\n");
				Assert.Contains("m_UnlockConditionMsg \"Required level 2\"", output);
				Assert.DoesNotContain("    MiniLoadOut\n", After(output, "AudioController"));
				Assert.DoesNotContain("Get Anti-materiel rifle", After(output, "AudioController"));
				JObject prefs = game.Prefs();
				Assert.Equal(2, (int)prefs["ints"]["Player1PremiumCurrency"]);
				Assert.Contains("amr_1_normal", prefs["strings"].ToString());
			}
			using (GameProcess game = new GameProcess())
			{
				string output = Resume(game, Level4, ToGrind + "click " + Brief
					+ "/m_WeaponSlot2/m_WeaponMiniLoadOutButton\nwait 1\nclick " + Mini + "/m_BuyContainer/m_BuyBtn\nwait 1\nshow\n");
				Assert.Contains("m_BuyWeaponDescMsg \"A long-range rifle that pierces armour.\"", output);
				Assert.Contains("m_playerGrindCurrency \"200\"", After(output, "AudioController"));
				Assert.Contains("amr_1_normal", game.Prefs()["strings"].ToString());
				output = game.Run(ToGrind + "click " + Brief + "/m_WeaponSlot0/m_WeaponMiniLoadOutButton\nwait 1\nclick " + Mini + "/m_WeaponChangeLeftArrow\nwait 1\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"), ("GAME_SERVER_OFFLINE", "1"));
				Assert.Contains("m_disctBtnController\n        m_discountRate \"20%OFF\"\n        m_originalPrice \"1200\"\n        m_newPrice \"960\"", output);
			}
		}

		[Fact]
		public void C5_weapon_upgrade_with_a_timer_completes_across_a_restart_and_shows_its_popup()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = Run(game, ToBriefing + "click " + Brief + "/m_WeaponSlot0/m_WeaponMiniLoadOutButton\nwait 1\nclick " + Mini
					+ "/m_UpgradeContainer0/UpgradeObj\nwait 1\nclick " + UpgradePopup + "/m_UpgradeCont/m_UpleftBtn\nwait 1\nshow\n");
				Assert.Contains("m_txtSkipTimerValue \"58\"", output);
				Assert.Equal(800, (int)game.Prefs()["ints"]["Player1GrindCurrency"]);
				Assert.Equal("mg_1_dmg_1", (string)game.Prefs()["strings"]["Player1_Weapon_0_pending0"]);
				output = Run(game, ToMap + "wait 65\nshow\n");
				Assert.Contains("m_txtPopupMsg \"Damage upgraded\"", After(output, "WeaponUpgradeCompletePopup(Clone)"));
				Assert.Equal("mg_1_dmg_1", (string)game.Prefs()["strings"]["Player1_Weapon_0_upgrade0"]);
			}
		}

		[Fact]
		public void C5_weapon_upgrade_for_premium_is_instant_and_skipping_a_timer_completes_it()
		{
			using (GameProcess game = new GameProcess())
			{
				string popup = "click " + Mini + "/m_UpgradeContainer0/UpgradeObj\nwait 1\n";
				string output = Run(game, ToBriefing + "click " + Brief + "/m_WeaponSlot0/m_WeaponMiniLoadOutButton\nwait 1\n" + popup + "click " + UpgradePopup
					+ "/m_UpgradeCont/m_UprightBtn\nwait 1\nshow\nclick " + UpgradePopup + "/m_btnClose\nwait 1\n" + popup + "click " + UpgradePopup
					+ "/m_UpgradeCont/m_UpleftBtn\nwait 1\nclick " + UpgradePopup + "/m_SkipCont/m_SkipTimerRightBtn\nwait 1\nshow\n");
				Assert.Contains("m_txtPower \"Power   12/", output);
				Assert.Contains("m_txtPower \"Power   14/", After(output, "AudioController"));
				JObject prefs = game.Prefs();
				Assert.Equal("mg_1_dmg_2", (string)prefs["strings"]["Player1_Weapon_0_upgrade0"]);
				Assert.Equal(600, (int)prefs["ints"]["Player1GrindCurrency"]);
				Assert.Equal(1, (int)prefs["ints"]["Player1PremiumCurrency"]);
			}
		}

		[Fact]
		public void C6_bought_consumable_is_picked_and_attack_takes_it_into_the_mission()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = Run(game, ToConsumables + "click " + Consumable + "/m_buyBtn\nwait 2\nclick " + Consumable + "\nwait 1\nshow\n");
				string screen = After(output, "UGUIConsumables");
				Assert.Contains("m_count \"4\"", screen);
				Assert.Contains("m_selectedConsumableCount \"1/2\"", screen);
				Assert.Contains("m_name \"AP Rounds\"\n        m_consumableDesc \"Armor-piercing rounds: machine guns deal more damage.\"", screen);
				Assert.Equal(0, (int)game.Prefs()["ints"]["Player1GrindCurrency"]);
			}
		}

		[Fact]
		public void Rule_a_purchase_without_enough_currency_is_refused()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = Run(game, ToConsumables + "click " + Consumable + "/m_buyBtn\nwait 2\nclick " + Consumable + "/m_buyBtn\nwait 1\nshow\n");
				Assert.Contains("ConvertGrindCurrencyPopup(Clone)", output);
				Assert.Contains("m_count \"4\"", After(output, "UGUIConsumables"));
				Assert.Equal(0, (int)game.Prefs()["ints"]["Player1GrindCurrency"]);
			}
		}

		// A saved game changed between two runs (what the profile keeps in the prefs), then the game started without the network
		// (one load of the menu: the sign-in's reload of the menu would drop the popups that the first load opened).
		static string Resume(GameProcess game, System.Action<JObject> change, string commands)
		{
			Run(game, "wait 3\n");
			JObject prefs = game.Prefs();
			change(prefs);
			game.SavePrefs(prefs);
			return game.Run(commands + "quit\n", ("GAME_SKIP_FTUE", "1"), ("GAME_SERVER_OFFLINE", "1"));
		}

		// Tier 1's missions won, the tutorial's three and its boss.
		static void Tier1Done(JObject prefs)
		{
			string[] done = { "ftue_1", "ftue_2", "ftue_3", "t1_boss" };
			prefs["ints"]["Player10MissionCount"] = done.Length;
			for (int i = 0; i < done.Length; i++)
			{
				prefs["strings"]["Player10Mission" + i] = done[i];
			}
		}

		[Fact]
		public void C8_tier_reward_of_a_completed_tier_is_claimed_once()
		{
			using (GameProcess game = new GameProcess())
			{
				string reward = "click " + Map + "/TierPanel/m_btnTierReward\nwait 1\n";
				string output = Resume(game, Tier1Done, ToMap + reward + "show\nclick Canvas/Viewport/TierRewardPopup(Clone)/m_claimBtn\nwait 1\nshow\n");
				Assert.Contains("m_header \"Congratulations!\"", After(output, "TierRewardPopup(Clone)"));
				Assert.DoesNotContain("m_btnTierReward", After(output, "AudioController"));
				Assert.Equal(25, (int)game.Prefs()["ints"]["Player1PremiumCurrency"]);
				output = game.Run(ToMap + reward + "quit\n", ("GAME_SKIP_FTUE", "1"), ("GAME_SERVER_OFFLINE", "1"));
				Assert.Contains("no active object at " + Map + "/TierPanel/m_btnTierReward", output);
				Assert.Equal(25, (int)game.Prefs()["ints"]["Player1PremiumCurrency"]);
			}
		}

		[Fact]
		public void C9_enough_xp_raises_the_level_and_its_reward_is_added()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = Resume(game, prefs => prefs["ints"]["Player1XP"] = 650, "wait 3\nshow\nclick Canvas/Viewport/LevelUpPopUp(Clone)/m_btnClaim\nwait 1\n");
				Assert.Contains("GrindAndTBBUnlockedPopup(Clone)", output);
				Assert.Contains("m_txtlevelUp \"3\"", After(output, "LevelUpPopUp(Clone)"));
				JObject prefs = game.Prefs();
				Assert.Equal(4, (int)prefs["ints"]["Player1Level"]);
				Assert.Equal(2500, (int)prefs["ints"]["Player1GrindCurrency"]);
				Assert.Equal(9, (int)prefs["ints"]["Player1PremiumCurrency"]);
			}
		}

		// Level 4 (grind missions on the map), then the grind mission picked (two taps: the map may have focused it already).
		static void Level4(JObject prefs)
		{
			prefs["ints"]["Player1XP"] = 650;
			prefs["ints"]["Player1Level"] = 4;
		}

		const string ToGrind = ToMap + "click " + Map + "/MapPanel/m_contentToMooveForZoom/t1_grind_la\nclick " + Map + "/MapPanel/m_contentToMooveForZoom/t1_grind_la\nwait 1\n";

		[Fact]
		public void C2_vault_warning_when_the_mission_intel_would_overflow()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = Resume(game, prefs => { Level4(prefs); prefs["ints"]["Player1IntelCurrency"] = 1980; }, ToGrind + "show\n");
				Assert.Contains("m_intelAmtToLose \"30\"", After(output, "VaultLimitLowPopup(Clone)"));
				Assert.Contains("m_missionName \"Patrol (low altitude)\"", output);
			}
		}

		[Fact]
		public void C3_grind_mission_unlocked_with_currency_only_when_there_is_enough()
		{
			using (GameProcess game = new GameProcess())
			{
				string unlock = ToGrind + "click " + Brief + "/m_timerLockedPanel/m_btnUnlockGrind\nwait 1\nshow\n";
				string output = Resume(game, prefs =>
				{
					Level4(prefs);
					prefs["ints"]["Player10LAGrindTimer"] = 0;
					JArray timers = JArray.Parse((string)prefs["strings"]["TimerManager"]);
					System.DateTime clock = System.DateTime.Parse((string)prefs["strings"]["TimerManagerClock"], null, System.Globalization.DateTimeStyles.RoundtripKind);
					timers.Add(new JObject { ["m_key"] = "GrindLA|Player1LAGrindTimer_1", ["m_regTime"] = clock, ["m_endTime"] = clock.AddMinutes(10) });
					prefs["strings"]["TimerManager"] = timers.ToString();
				}, unlock);
				Assert.Contains("m_txtTimer \"00:09:", output);
				Assert.Contains("SmartIAPPopup(Clone)", output);
				Assert.Equal(0, (int)game.Prefs()["ints"]["Player10LAGrindTimer"]);
				JObject rich = game.Prefs();
				rich["ints"]["Player1PremiumCurrency"] = 20;
				game.SavePrefs(rich);
				output = After(game.Run(unlock + "quit\n", ("GAME_SKIP_FTUE", "1"), ("GAME_SERVER_OFFLINE", "1")), "UGUICampaignDetailsMissionBreif");
				Assert.Contains("m_btnLaunchVehicle [button]", output);
				Assert.DoesNotContain("m_timerLockedPanel", output);
				Assert.Equal(3, (int)game.Prefs()["ints"]["Player10LAGrindTimer"]);
				Assert.Equal(10, (int)game.Prefs()["ints"]["Player1PremiumCurrency"]);
			}
		}

		[Fact]
		public void C3_try_before_buy_weapon_bought_from_the_briefing()
		{
			using (GameProcess game = new GameProcess())
			{
				// The trial played, its weapon (the rifle, for the slot that the drone has empty) not bought.
				string tbb = "click " + Map + "/MapPanel/m_contentToMooveForZoom/t1_tbb\n";
				string output = Resume(game, prefs =>
				{
					Level4(prefs);
					prefs["ints"]["Player1GrindCurrency"] = 3000;
					prefs["ints"]["Player10MissionCount"] = 1;
					prefs["strings"]["Player10Mission0"] = "t1_tbb";
				}, ToMap + tbb + tbb + "wait 1\nshow\nclick " + Brief + "/m_tbbWeaponNotPurPanel/m_btnBuyWeapon\nwait 1\nclick " + Brief + "/m_btnLaunchVehicle\nwait 1\nshow\n");
				Assert.Contains("m_WeaponSlot1eName \"Anti-materiel rifle\"", output);
				Assert.Contains("m_weaponTBBName \"Get Anti-materiel rifle\"", output);
				Assert.Contains("m_currencyValue \"800\"", output);
				Assert.Contains("m_AttackButton [button]", After(output, "AudioController"));
				Assert.Equal(2200, (int)game.Prefs()["ints"]["Player1GrindCurrency"]);
				Assert.Contains("amr_1_normal", game.Prefs()["strings"].ToString());
			}
		}
	}
}
