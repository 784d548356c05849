using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// I1 from the start: the tutorial's first battle; I2 in-process: the achievements from Resources/Achievements.
	[Collection("engine")]
	public class TutorialTests
	{
		static void Restart(string dataDir)
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
			EngineHost.Reset();
		}

		// A new player's first start (no GAME_SKIP_FTUE) loads the tutorial's first checkpoint: its battle on the tutorial rival's
		// base. The intro's steps show their texts; a tap shows the skip message, a second skips to the indicators, and the steps
		// go on to the shield ship, which only the missing gameplay destroys. A restart resumes the saved checkpoint.
		[Fact]
		public void I1_A_new_player_starts_in_the_tutorial_battle_skips_its_intro_and_resumes_it_after_a_restart()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run("wait 5\nshow\ntap\nshow\ntap\nwait 10\nshow\nquit\n");
				Assert.Contains("  TutorialMissionManager\n", MissionJobTests.Shown(output, 1));
				Assert.Contains("    ShieldShip1\n", MissionJobTests.Shown(output, 1));
				Assert.Matches("FTUETutorialPopUp\\(Clone\\)\n      m_InformationContainer\n        MessageText \"(Commander, an enemy base|That is the enemy carrier)", MissionJobTests.Shown(output, 1));
				Assert.DoesNotContain("m_TapToSkipIntro", MissionJobTests.Shown(output, 1));
				Assert.Contains("m_TapToSkipIntro\n        Text \"Skip\"", MissionJobTests.Shown(output, 2));
				Assert.Contains("MessageText \"Destroy the shield ship to bring the shield down.\"", MissionJobTests.Shown(output, 3));
				Assert.DoesNotContain("m_TapToSkipIntro", MissionJobTests.Shown(output, 3));
				Assert.Contains("\"state\":100,", (string)game.Prefs()["strings"]["Player1PlayerTutorialState"]);

				output = game.Run("wait 5\nshow\nquit\n");
				Assert.Contains("  TutorialMissionManager\n", MissionJobTests.Shown(output, 1));
				Assert.Matches("MessageText \"(Commander, an enemy base|That is the enemy carrier)", MissionJobTests.Shown(output, 1));
			}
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
