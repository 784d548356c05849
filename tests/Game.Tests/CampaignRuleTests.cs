using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// C7 and C10 wait for what only the mission scenes (losses) and an ad network (a ready video) raise: their branches, in process.
	[Collection("engine")]
	public class CampaignRuleTests
	{
		sealed class CountedReward : IReward
		{
			public int m_claims;
			public string GetRewardType() { return "la_mgdamage_1"; }
			public float GetAmount() { return 1f; }
			public void Claim() { m_claims++; }
		}

		[Fact]
		public void C7_suggestion_after_the_losses_the_game_variables_set()
		{
			EngineHost.Reset();
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));
			Environment.SetEnvironmentVariable("GAME_SKIP_FTUE", "1");
			typeof(Program).GetMethod("RegisterScenes", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			EngineHost.LoadScene("bootstrap");
			EngineHost.RunFor(5f);
			Environment.SetEnvironmentVariable("GAME_SKIP_FTUE", null);
			GlobalManager game = GlobalManager.Get;
			UIManager ui = UnityEngine.Object.FindObjectOfType<UIManager>();
			game.m_CurrentSelectedMission = game.m_dataWarehouse.MissionDataManager.GetMissionForKey("ftue_1");
			game.m_SuggestiveMissionName = "ftue_1";
			game.m_SuggestiveMissionRepeatCnt = 1;
			Assert.Equal(eSuggestivePopType.None, ui.IsSuggestivePopToShow("ftue_1"));
			Assert.Equal(eSuggestivePopType.None, ui.IsSuggestivePopToShow("ftue_2"));
			game.m_SuggestiveMissionRepeatCnt = 2;
			Assert.Equal(eSuggestivePopType.UpgradeWarning, ui.IsSuggestivePopToShow("ftue_1"));
			game.m_SuggestiveMissionRepeatCnt = 3;
			Assert.Equal(eSuggestivePopType.WeaponWarning_AMR, ui.IsSuggestivePopToShow("ftue_1"));

			// The briefing of that mission opens the suggestion (once).
			GameObject.Find("Canvas").GetComponent<Mainscript>().SwitchState("UGUIMapScreen");
			EngineHost.RunFor(1f);
			ui.m_mapScreenRef.GoTo("UGUICampaignDetailsMissionBreif");
			EngineHost.RunFor(1f);
			SuggestiveSystemPopup popup = GameObject.Find("Canvas").transform.Find("Viewport/SuggestiveSystemPopup(Clone)").GetComponent<SuggestiveSystemPopup>();
			Assert.Equal("Anti-materiel rifle", popup.m_WeaponName.text);
			Assert.True(ui.m_isSuggestivePopupShown);
		}

		[Fact]
		public void C10_video_offer_without_an_ad_grants_nothing()
		{
			EngineHost.Reset();
			CountedReward reward = new CountedReward();
			GameObject map = new GameObject("map");
			map.AddComponent<MapScreenUIController>().consumableRewards = new List<IReward> { reward };
			GameObject rewarder = new GameObject("rewarder");
			rewarder.AddComponent<Rewarder>();
			ADRewardPopup offer = new GameObject("PVEADRewardPopUp").AddComponent<ADRewardPopup>();
			offer.rewarderObject = new ReferenceObject { UnityObject = rewarder };
			offer.mapScreenUIController = new ReferenceObject { UnityObject = map };
			offer.OnWatchVideo(true);
			Assert.Equal(0, reward.m_claims);
			Assert.False(rewarder.GetComponent<Rewarder>().enabled);

			bool multiplied = false;
			RewarderDelegate.PlayVideoFor(new List<IReward> { reward }, () => multiplied = true);
			Assert.False(multiplied);
			Assert.Equal(0, reward.m_claims);
		}
	}
}
