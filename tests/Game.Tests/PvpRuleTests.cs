using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using Xunit;

namespace Game.Tests
{
	// In process: the rules under the PVP jobs, and the branches that wait for the absent gameplay (a won mission or attack).
	[Collection("engine")]
	public class PvpRuleTests
	{
		// The energy bar: three charges at most, one back thirty minutes after one is spent (the clock moved on as after a pause); spare charges: ten at most, and
		// using more than are stocked is refused.
		[Fact]
		public void Energy_is_capped_and_refills_one_charge_per_thirty_minutes()
		{
			DronesEnergySystemManager energy = Boot().EnergySystem;
			Assert.Equal(3, energy.PlayerEnergy);
			energy.AddPlayerEnergy(-2);
			Assert.Equal(1, energy.PlayerEnergy);
			Assert.InRange(energy.GetRemainingTimeInSeconds(), 1799f, 1800f);
			energy.AddPlayerEnergy(5);
			Assert.Equal(3, energy.PlayerEnergy);
			Assert.Equal(0f, energy.GetRemainingTimeInSeconds());

			energy.AddPlayerEnergy(-1);
			TimerManager clock = AsyncController.Instance.m_timeManager;
			clock.RefreshCurrentTime(clock.CurrentTime.AddSeconds(1790));
			clock.Update();
			Assert.Equal(2, energy.PlayerEnergy);
			clock.RefreshCurrentTime(clock.CurrentTime.AddSeconds(20));
			clock.Update();
			Assert.Equal(3, energy.PlayerEnergy);

			bool refused = false;
			energy.OnStockedEnergyConsumeFailed += () => refused = true;
			energy.AddPlayerStockedEnergy(12);
			Assert.Equal(10, energy.StockedPlayerEnergy);
			energy.ConsumePlayerStockedEnergy(11);
			Assert.True(refused);
			Assert.Equal(10, energy.StockedPlayerEnergy);
		}

		// Boots the game in process (tutorial skipped), as the start does.
		static GlobalManager Boot(params (string key, int value)[] prefs)
		{
			return Boot(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")), prefs);
		}

		static GlobalManager Boot(string dir, params (string key, int value)[] prefs)
		{
			EngineHost.Reset();
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
			PlayerPrefs.SetInt("LegalInfoPopUpAccepted", 1);
			foreach ((string key, int value) in prefs)
			{
				PlayerPrefs.SetInt(key, value);
			}
			Environment.SetEnvironmentVariable("GAME_SKIP_FTUE", "1");
			typeof(Program).GetMethod("RegisterScenes", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			EngineHost.LoadScene("bootstrap");
			EngineHost.RunFor(5f);
			Environment.SetEnvironmentVariable("GAME_SKIP_FTUE", null);
			return GlobalManager.Get;
		}

		// The way back from a won mission (the kills that win one come only from the absent gameplay): MainUI opens on the
		// result state, which shows the win and the reward.
		static Transform WonMission(GlobalManager game, string mission)
		{
			game.m_CurrentSelectedMission = game.m_dataWarehouse.MissionDataManager.GetMissionForKey(mission);
			game.lastmissionState = MissionManagerScript.MissionState.Completed;
			MissionManagerScript.SetMissionState(MissionManagerScript.MissionState.Completed);
			RawDataHandler.Instance.ForceState = "UGUIResultScreenPanel";
			EngineHost.LoadScene("MainUI");
			EngineHost.RunFor(3f);
			return GameObject.Find("Canvas").transform;
		}

		// E1: the tier boss won: the result says so and offers its reward; continue gives the grind and XP, records the mission,
		// unlocks the next tier, saves, and goes to the map.
		[Fact]
		public void E1_won_mission_reward_given_on_continue()
		{
			GlobalManager game = Boot();
			int grind = game.m_playerProfile.Wallet.GrindCurrency, xp = game.m_playerProfile.PlayerData.XPAmount;
			Transform canvas = WonMission(game, "t1_boss");
			Transform result = canvas.Find("UGUIResultScreenPanel");
			Assert.True(result.gameObject.activeSelf);
			Assert.Equal("Mission complete", result.Find("m_WonorLoseText").GetComponent<Text>().text);
			Assert.Equal(500, result.GetComponent<RewardScreenController>().rewardGrindValue);

			result.Find("continueBtn").GetComponent<Button>().onClick.Invoke();
			EngineHost.RunFor(1f);
			Assert.Equal(grind + 500, game.m_playerProfile.Wallet.GrindCurrency);
			Assert.Equal(xp + 150, game.m_playerProfile.PlayerData.XPAmount);
			Assert.Contains("t1_boss", game.m_playerProfile.MissionProgressList[0].CompletedMissions);
			Assert.Equal(2, game.m_playerProfile.MissionProgressList.Count);
			Assert.True(canvas.Find("UGUIMapScreen").gameObject.activeSelf);
			Assert.False(result.gameObject.activeSelf);
			Assert.Equal(grind + 500, PlayerPrefs.GetInt("Player1GrindCurrency"));
		}

		// E3: after enough sessions a won mission asks for a rating; yes gives the 3 gold once, opens the rating page and is
		// not asked again; "later" starts the session count again.
		[Fact]
		public void E3_rate_us_asked_after_sessions_and_rewarded_once()
		{
			GlobalManager game = Boot(("Rate_SessionCount", 5));
			int gold = game.m_playerProfile.Wallet.PremiumCurrecny;
			Transform canvas = WonMission(game, "ftue_1");
			Transform popup = canvas.Find("Viewport/RateOrLikeUsPopup(Clone)");
			Assert.Equal("Are you enjoying the game?", popup.Find("title").GetComponent<Text>().text);
			popup.Find("btnYes").GetComponent<Button>().onClick.Invoke();
			EngineHost.RunFor(1f);
			Assert.Equal(gold + 3, game.m_playerProfile.Wallet.PremiumCurrecny);
			Assert.True(DataSaveUtility.Instance.GetBool("Rate_DONE"));
			Assert.False(game.m_AppRatingManager.ValidateConditions(true));

			game.m_AppLikeUsManager.RatingSystemInvoke = () => PopupController.Instance.ActivatePopup("RateOrLikeUsPopup").GetComponent<RateOrLikeUsPopup>().SetPopUpInformation("FacebookLike", "key_Likeus_confirmation", "key_LIKE_US");
			Assert.True(game.m_AppLikeUsManager.ValidateConditions(true));
			EngineHost.RunFor(1f);
			canvas.Find("Viewport/RateOrLikeUsPopup(Clone)/btnNo").GetComponent<Button>().onClick.Invoke();
			Assert.Equal(0, game.m_AppLikeUsManager.SessionCount);
			Assert.Equal(gold + 3, game.m_playerProfile.Wallet.PremiumCurrecny);
		}

		// F6 for a named level-3 commander: the running league from the server; a league win's 60 VP (a won attack, which only
		// the absent gameplay ends) make the first milestone's reward due once.
		[Fact]
		public void F6_league_win_makes_the_first_milestone_reward_due_once()
		{
			GlobalManager game = Boot();
			game.m_playerProfile.PlayerData.Level = 3;
			game.m_playerProfile.PlayerData.XPAmount = 300;
			game.m_playerProfile.PlayerData.IsPvpFtueVisited = true;
			RG_Async.RG_AsyncMultiplayer.Instance.UpdateUserName("Captain1", "test");
			EngineHost.RunFor(1f);
			AsyncController.Instance.RunningLeagues_RG();
			EngineHost.RunFor(1f);
			PVPLeagueData league = AsyncController.Instance.Currentleaguedata;
			Assert.Equal("Weekly League", league.currentSelectedleague.name);
			RG_Async.RG_AsyncMultiplayer.Instance.SendSession(new RG_Async.RG_Session { from_user = "Captain1", to_user = "TutorialRival01",
				leagueId = league.currentSelectedleague.id, from_score = 60 }, "test");
			EngineHost.RunFor(1f);
			double mine = -1;
			RG_Async.RG_AsyncMultiplayer.OnGetMyGameScoreSuccessEvent += (sc, t) => mine = sc.score;
			league.GetMyScore();
			EngineHost.RunFor(1f);
			Assert.Equal(60, mine);
			league.GetMyScore();
			EngineHost.RunFor(1f);
			Assert.Single(AsyncController.Instance.RewardBoxList, r => r.RewardType == "MILESTONE REWARD" && r.currentleagueVP == 60);
		}

		// E2: a PVP attack won (the battle and its end are the absent gameplay's): a match found from the lobby, the battle's end
		// sends the session, MainUI opens on the PVP result (opponent, victory stamp); continue adds the victory points and the
		// stolen intel, sends the scores to the server and goes to the map.
		[Fact]
		public void E2_won_pvp_attack_adds_victory_points_and_intel()
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			GlobalManager other = Boot();
			other.AddCurrency(new CurrencyHolder { IntelCurrency = 200 });
			string rival = AsyncController.CompressedDataObject(other.m_playerProfile);
			File.WriteAllText(Path.Combine(dir, "rg_async_server.json"), "{'users':[{'userName':'Rival','name':'Rival','savedData':{'PLAYERGAMEDATA':'" + rival
				+ "'},'profileScores':{'userName':'Rival','name':'Rival','x2':120,'x3':300},'login':{'userName':'Rival'}}]}");
			GlobalManager game = Boot(dir);
			game.m_playerProfile.PlayerData.Level = 3;
			game.m_playerProfile.PlayerData.XPAmount = 300;
			game.AddCurrency(new CurrencyHolder { IntelCurrency = 100 });
			Transform canvas = GameObject.Find("Canvas").transform;
			AsyncController.Instance.PVP_Unlocked_GuestChangeprocess(null);
			EngineHost.RunFor(1f);
			LoginPopup login = canvas.Find("Viewport/LoginPopup(Clone)").GetComponent<LoginPopup>();
			login.m_UsernameField.text = "Captain1";
			login.m_BtnOK.onClick.Invoke();
			EngineHost.RunFor(1f);
			canvas.GetComponent<Mainscript>().SwitchState("UGUIMapScreen");
			UnityEngine.Object.FindObjectOfType<UIManager>().m_mapScreenRef.GoTo("UGUIPVPScreenPanel");
			EngineHost.RunFor(1f);
			canvas.Find("UGUIMapScreen/UGUIPVPScreenPanel/m_btnFindMatch").GetComponent<Button>().onClick.Invoke();
			EngineHost.RunFor(1f);
			canvas.Find("UGUIMapScreen/UGUIFindMatchScreen(New)/m_btnAttack").GetComponent<Button>().onClick.Invoke();
			Assert.Equal("Rival", AsyncController.Instance.CurrentSession.OppnInfo.name);

			int intel = game.m_playerProfile.Wallet.IntelCurrency, vp = game.m_playerProfile.m_pvpVictoryPoints;
			int reward = game.PlayerWinIntelReward(game.m_currentOpponentProfile), points = game.PlayerWinVictoryPoints();
			game.IsPVP = true;
			game.lastmissionState = MissionManagerScript.MissionState.Completed;
			AsyncController.Instance.SendSession(game.m_currentOpponentProfile, RG_Async.RG_AsyncMultiplayer.RG_Result_Type.Win, false, false);
			RawDataHandler.Instance.ForceState = "UGUIResultScreenPanel";
			EngineHost.LoadScene("MainUI");
			EngineHost.RunFor(3f);
			Transform pvp = GameObject.Find("Canvas").transform.Find("UGUIResultScreenPanel/PVP_Container");
			Assert.True(pvp.gameObject.activeInHierarchy);
			Assert.Equal("Rival", pvp.Find("oppUsernametxt").GetComponent<Text>().text);
			Assert.Equal("Victory", pvp.Find("playerStampText").GetComponent<Text>().text);

			pvp.Find("ButtonsContainer/btnContinue").GetComponent<Button>().onClick.Invoke();
			EngineHost.RunFor(1f);
			Assert.True(points > 0 && reward > 0);
			Assert.Equal(intel + reward, game.m_playerProfile.Wallet.IntelCurrency);
			Assert.Equal(vp + points, game.m_playerProfile.m_pvpVictoryPoints);
			Assert.True(GameObject.Find("Canvas").transform.Find("UGUIMapScreen").gameObject.activeSelf);
			Newtonsoft.Json.Linq.JObject server = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(dir, "rg_async_server.json")));
			Assert.Equal("Captain1", (string)server["sessions"][0]["from_user"]);
			Assert.Equal(vp + points, (double)server.SelectToken("users[?(@.userName == 'Captain1')].profileScores.rp"));
		}
	}
}
