using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// I1, I2: the tutorial's steps from its data file and the achievements from Resources/Achievements, in-process.
	[Collection("engine")]
	public class TutorialTests
	{
		static void Restart(string dataDir)
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
			EngineHost.Reset();
		}

		static void MenuCanvas()
		{
			GameObject canvas = new GameObject("Canvas");
			canvas.tag = "Canvas";
			canvas.SetActive(false);
			new GameObject("Viewport").transform.SetParent(canvas.transform, false);
			canvas.AddComponent<PopupController>().m_Popups = new List<GameObject>();
			canvas.SetActive(true);
		}

		// What the boot gives the tutorial: the menu's popups, the game manager with the saved profile, then a copy of the
		// start's TutorialManager prefab (its steps from the data file).
		static TutorialManager StartTutorial()
		{
			EngineHost.RegisterScene("loading", MenuCanvas);
			MenuCanvas();
			GlobalManager game = new GameObject("GlobalManager").AddComponent<GlobalManager>();
			game.m_dataWarehouse = Resources.Load<WarehouseData>("GameData/DataWarehouse_GM");
			game.m_playerProfile = new PlayerProfile();
			game.m_playerProfile.m_economyUpgrade.m_upgradeKey = "EconomyUp_1_0";
			game.m_playerProfile.PlayerData.CurrentFtueState = DataSaveUtility.Instance.Create<TutorialManager.FTUEStateHandler>(
				DataSaveUtility.Instance.GetString("Player1PlayerTutorialState", DataSaveUtility.Instance.ToJson(new TutorialManager.FTUEStateHandler())));
			GameObject prefab = (GameObject)typeof(Program).GetMethod("TutorialManagerPrefab", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			TutorialManager tutorial = UnityEngine.Object.Instantiate(prefab).GetComponent<TutorialManager>();
			EngineHost.Step();
			return tutorial;
		}

		[Fact]
		public void I1_Tutorial_saves_its_checkpoint_picks_up_after_a_restart_gives_gold_and_ends()
		{
			string dir = Directory.CreateTempSubdirectory().FullName;
			Restart(dir);
			TutorialManager tutorial = StartTutorial();
			Assert.Equal(TutorialManager.TutorialState.PVP_LEVEL_1, tutorial.CurrentState());
			tutorial.GoToState(TutorialManager.TutorialState.S3_HOMESCREEN_MSG_1);
			tutorial.SetNextState();
			tutorial.SaveNextCheckPoint();
			Assert.Equal(TutorialManager.TutorialState.S3_HOMESCREEN_MSG_2, tutorial.CurrentState());
			UnityEngine.Object.DestroyImmediate(tutorial.gameObject);

			Restart(dir);
			tutorial = StartTutorial();
			Assert.Equal(TutorialManager.TutorialState.S3_HOMESCREEN_MSG_2, tutorial.CurrentState());
			Assert.True(tutorial.IncrementAndcheckTutorialSceneToLoad());
			Assert.Equal("UGUIMapScreen", RawDataHandler.Instance.ForceState);
			Assert.Equal(TutorialManager.TutorialState.S3_GO_TO_MAPSCREEN, tutorial.CurrentState());
			int premium = GlobalManager.Get.m_playerProfile.Wallet.PremiumCurrecny;
			tutorial.SetNextState();
			Assert.Equal(premium + 2, GlobalManager.Get.m_playerProfile.Wallet.PremiumCurrecny);
			EngineHost.RunFor(5f);
			Assert.Equal("Training complete. Good hunting, Commander!", tutorial.FTUEPOpUp.MessageText.text);
			Assert.Equal(TutorialManager.TutorialState.TUTORIAL_COMPLETED, tutorial.CurrentState());
			Assert.True(GlobalManager.Get.m_playerProfile.PlayerData.TutorialCompleted);
		}

		[Fact]
		public void I2_An_achievement_completes_once_and_stays_complete_after_a_restart()
		{
			string dir = Directory.CreateTempSubdirectory().FullName;
			Restart(dir);
			AchievementManager achievements = new AchievementManager();
			foreach (string key in new[] { "t1_m1", "t1_m2", "t1_m1", "t1_m3", "t1_m4" })
			{
				MessageManagerScript.MissionOverEvent(new MissionData { Key = key, MissionCategory = eMissionCategory.Progression });
			}
			achievements.SaveAllAchData();
			Assert.Equal(3, PlayerPrefs.GetInt("ach_first_missionsProgress"));
			Assert.Equal(1, PlayerPrefs.GetInt("ach_first_missionsIsComplete"));

			Restart(dir);
			achievements = new AchievementManager();
			MessageManagerScript.MissionOverEvent(new MissionData { Key = "t1_m5", MissionCategory = eMissionCategory.Progression });
			MessageManagerScript.MissionOverEvent(new MissionData { Key = "t1_boss", MissionCategory = eMissionCategory.Boss });
			achievements.SaveAllAchData();
			Assert.Equal(3, PlayerPrefs.GetInt("ach_first_missionsProgress"));
			Assert.Equal(1, PlayerPrefs.GetInt("ach_tier1_bossIsComplete"));
		}
	}
}
