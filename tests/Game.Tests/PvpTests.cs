using System;
using System.Reflection;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The rules under the PVP jobs (issue 10), in-process.
	[Collection("engine")]
	public class PvpTests
	{
		// The energy bar: three charges at most, one back every thirty minutes of game time; spare charges: ten at most, and
		// using more than are stocked is refused.
		[Fact]
		public void Energy_is_capped_and_refills_one_charge_per_thirty_minutes()
		{
			EngineHost.Reset();
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Directory.CreateTempSubdirectory().FullName);
			GlobalManager manager = (GlobalManager)RuntimeHelpers.GetUninitializedObject(typeof(GlobalManager));
			manager.m_playerProfile = new PlayerProfile();
			typeof(SingletonManager<GlobalManager>).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, manager);
			AsyncController.Instance.m_timeManager = new TimerManager(DateTime.Now);
			DronesEnergySystemManager energy = new DronesEnergySystemManager();
			manager.m_playerProfile.m_PlayerEnergy = 3;

			energy.AddPlayerEnergy(-2);
			Assert.Equal(1, energy.PlayerEnergy);
			Assert.InRange(energy.GetRemainingTimeInSeconds(), 1799f, 1800f);
			energy.AddPlayerEnergy(5);
			Assert.Equal(3, energy.PlayerEnergy);
			Assert.Equal(0f, energy.GetRemainingTimeInSeconds());

			energy.AddPlayerEnergy(-1);
			EngineHost.RunFor(1000f);
			AsyncController.Instance.m_timeManager.Update();
			Assert.Equal(2, energy.PlayerEnergy);
			EngineHost.RunFor(801f);
			AsyncController.Instance.m_timeManager.Update();
			Assert.Equal(3, energy.PlayerEnergy);

			bool refused = false;
			energy.OnStockedEnergyConsumeFailed += () => refused = true;
			energy.AddPlayerStockedEnergy(12);
			Assert.Equal(10, energy.StockedPlayerEnergy);
			energy.ConsumePlayerStockedEnergy(11);
			Assert.True(refused);
			Assert.Equal(10, energy.StockedPlayerEnergy);
		}
	
		// A league's milestone comes to the player once: after the reward of milestone 1 is marked given, a score over both
		// milestones brings only milestone 2, and none after that.
		[Fact]
		public void League_milestone_reward_is_given_once()
		{
			EngineHost.Reset();
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Directory.CreateTempSubdirectory().FullName);
			RG_Async.RG_League league = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<RG_Async.RG_League>>(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources/SeldeTroData/game_variable_api_files/Leagues.json")))[0];
			PVPLeagueData data = new PVPLeagueData(league);

			Assert.Null(data.GetUserMileStoneRewardItem(49));
			Assert.Equal(1, data.GetUserMileStoneRewardItem(60).index);
			data.SetLastGivenMileStoneRewardVPindex(1);
			Assert.Null(data.GetUserMileStoneRewardItem(60));
			Assert.Equal(2, data.GetUserMileStoneRewardItem(200).index);
			data.SetLastGivenMileStoneRewardVPindex(2);
			Assert.Null(data.GetUserMileStoneRewardItem(500));
			Assert.Equal(150, data.GetMaxMileStoneVP());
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
	
		const string Upgrade = "Canvas/Viewport/PlayerBaseUpgradePopup(Clone)";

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
	}
}
