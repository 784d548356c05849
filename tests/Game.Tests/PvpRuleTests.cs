using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The rules under the PVP jobs (issue 10), in-process.
	[Collection("engine")]
	public class PvpRuleTests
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
	}
}
