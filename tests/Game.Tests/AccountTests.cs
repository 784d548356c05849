using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests
{
	// A3-A6: account, cloud save, reset, server errors, from the start.
	public class AccountTests
	{
		const string Home = "Canvas/UGUIHomeScreenPanel/", Popups = "Canvas/Viewport/";
		const string Settings = "wait 5\nclick Canvas/UIHeader/globalNavigationObj\nclick " + Popups + "GlobalNavigationPopup(Clone)/m_btnSettings\n";

		internal static JObject Json(string dir, string file)
		{
			return JObject.Parse(File.ReadAllText(Path.Combine(dir, file)));
		}

		[Fact]
		public void A3_a_guest_renames_itself_a_taken_name_refused_and_social_login_cancelled()
		{
			using (GameProcess game = new GameProcess())
			{
				const string Edit = Popups + "EditUserNamePopup(Clone)/";
				string output = game.Run(Settings + "click " + Popups + "SettingsPopup(Clone)/m_EditUserNameObj\n"
					+ "type " + Edit + "m_UsernameField TutorialRival01\nclick " + Edit + "m_btnOk\nwait 1\nshow\n"
					+ "type " + Edit + "m_UsernameField Captain1\nclick " + Edit + "m_btnOk\nwait 1\nshow\n"
					+ "click " + Popups + "OkPopup(Clone)/OkayBtn\nclick " + Popups + "SettingsPopup(Clone)/m_syncToggleScript\nshow\n"
					+ "click " + Popups + "SocialLoginNotificationPopup(Clone)/m_btnFB\nwait 1\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				string[] shows = output.Split("\nCanvas\n");
				Assert.Contains("m_BodyText \"This name is already taken.\"", shows[1]);
				Assert.Contains("subTitle \"<color=#39A782FF>Captain1</color>\"", shows[2]);
				Assert.Contains("SocialLoginNotificationPopup(Clone)", shows[3]);
				Assert.DoesNotContain("SocialLoginNotificationPopup(Clone)", shows[4]);
				JToken user = Json(game.DataDir, "rg_async_server.json")["users"].Single(u => !(bool)u["bIsBot"]);
				Assert.Equal("Captain1", (string)user["userName"]);
				Assert.False((bool)user["bIsGuest"]);
				Assert.False(string.IsNullOrEmpty((string)user["login"]["deviceID"]));
				Assert.Equal("Captain1", (string)Json(game.DataDir, "playerprefs.json")["strings"]["RG_ASYNC_LOGIN"]);
			}
		}

		[Fact]
		public void A4_progress_saved_to_the_server_comes_back_in_a_fresh_data_folder()
		{
			using (GameProcess first = new GameProcess())
			using (GameProcess second = new GameProcess())
			{
				first.Run("wait 5\nclick " + Home + "m_collectBtn\nwait 2\nquit\n", ("GAME_SKIP_FTUE", "1"));
				File.Copy(Path.Combine(first.DataDir, "rg_async_server.json"), Path.Combine(second.DataDir, "rg_async_server.json"));
				string output = second.Run("wait 5\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Contains("m_playerIntel \"200\"", output);
				JObject prefs = Json(second.DataDir, "playerprefs.json");
				Assert.Equal(200, (int)prefs["ints"]["Player1IntelCurrency"]);
				Assert.Equal(Json(first.DataDir, "playerprefs.json")["strings"]["RG_ASYNC_LOGIN"], prefs["strings"]["RG_ASYNC_LOGIN"]);
			}
		}

		[Fact]
		public void A5_reset_brings_back_a_first_run_profile_on_the_same_account()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run(Settings.Replace("wait 5\n", "wait 5\nclick " + Home + "m_collectBtn\nwait 2\n") + "click " + Popups + "SettingsPopup(Clone)/m_btnReset\n"
					+ "click " + Popups + "SimpleYesNoPopup(Clone)/m_btnYes\nwait 5\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Contains("m_playerIntel \"0\"", output.Substring(output.LastIndexOf("\nCanvas\n")));
				JObject prefs = Json(game.DataDir, "playerprefs.json");
				Assert.Equal(0, (int)prefs["ints"]["Player1IntelCurrency"]);
				Assert.Equal(200, (float)prefs["floats"]["Player1UncollectedIntel"]);
				JToken player = Json(game.DataDir, "rg_async_server.json")["users"].Single(u => !(bool)u["bIsBot"]);
				Assert.Equal((string)player["userName"], (string)prefs["strings"]["RG_ASYNC_LOGIN"]);
			}
		}

		[Fact]
		public void A6_an_unreachable_server_opens_the_server_error_popup_and_retry_tries_again()
		{
			using (GameProcess game = new GameProcess())
			{
				string output = game.Run("wait 5\nshow\nclick " + Popups + "ServerErrorPopUp(Clone)/m_btnRetry\nwait 2\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"), ("GAME_SERVER_OFFLINE", "1"));
				string[] shows = output.Split("\nCanvas\n");
				Assert.Contains("ServerErrorPopUp(Clone)\n      m_btnRetry", shows[1]);
				Assert.Contains("ServerErrorPopUp(Clone)\n      loadingObj\n      m_btnRetry", shows[2]);
				Assert.False(File.Exists(Path.Combine(game.DataDir, "rg_async_server.json")));
			}
		}

		[Fact]
		public void Progress_made_while_the_server_was_down_is_kept_over_the_server_copy_and_sent_up()
		{
			using (GameProcess game = new GameProcess())
			{
				game.Run("wait 5\nquit\n", ("GAME_SKIP_FTUE", "1"));
				game.Run("wait 5\nclick " + Home + "m_collectBtn\nwait 70\nquit\n", ("GAME_SKIP_FTUE", "1"), ("GAME_SERVER_OFFLINE", "1"));
				Assert.Equal(1, (int)Json(game.DataDir, "playerprefs.json")["ints"]["SS2GA.HAS_LOCAL_MODIFICATIONS"]);
				string output = game.Run("wait 5\nshow\nquit\n", ("GAME_SKIP_FTUE", "1"));
				Assert.Contains("m_playerIntel \"200\"", output);
				JObject prefs = Json(game.DataDir, "playerprefs.json");
				Assert.Equal(200, (int)prefs["ints"]["Player1IntelCurrency"]);
				Assert.Equal(0, (int)prefs["ints"]["SS2GA.HAS_LOCAL_MODIFICATIONS"]);
			}
		}
	}

	// The rules under the account jobs, with the start run in this process so that a test can act between the host's commands.
	[Collection("engine")]
	public class AccountRuleTests
	{
		sealed class Steps : TextReader
		{
			readonly Queue<object> m_steps;

			public Steps(object[] steps)
			{
				m_steps = new Queue<object>(steps);
			}

			public override string ReadLine()
			{
				while (m_steps.Count > 0)
				{
					object step = m_steps.Dequeue();
					if (step is Action action)
					{
						action();
					}
					else
					{
						return (string)step;
					}
				}
				return null;
			}
		}

		// The start as a new process runs it: the statics of the start, the account controller and the server client empty.
		static string RunStart(string dataDir, params object[] steps)
		{
			foreach (Type type in new[] { typeof(Program), typeof(AsyncController), typeof(RG_Async.RG_AsyncMultiplayer) })
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!f.IsInitOnly && !f.IsLiteral && !f.FieldType.IsValueType && f.FieldType != typeof(string))
					{
						f.SetValue(null, null);
					}
				}
			}
			UnityEngine.EngineHost.Reset();
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
			Environment.SetEnvironmentVariable("GAME_SKIP_FTUE", "1");
			TextReader input = Console.In;
			TextWriter output = Console.Out;
			StringWriter printed = new StringWriter();
			Console.SetIn(new Steps(steps));
			Console.SetOut(printed);
			try
			{
				Program.Main(new string[0]);
			}
			finally
			{
				Console.SetIn(input);
				Console.SetOut(output);
				foreach (string name in new[] { "GAME_DATA_DIR", "GAME_SKIP_FTUE", "GAME_SERVER_OFFLINE" })
				{
					Environment.SetEnvironmentVariable(name, null);
				}
			}
			return printed.ToString();
		}

		[Fact]
		public void Retry_logs_in_once_the_server_answers_again()
		{
			using (GameProcess game = new GameProcess())
			{
				Environment.SetEnvironmentVariable("GAME_SERVER_OFFLINE", "1");
				string output = RunStart(game.DataDir, "wait 5", "show", (Action)(() => Environment.SetEnvironmentVariable("GAME_SERVER_OFFLINE", null)),
					"click Canvas/Viewport/ServerErrorPopUp(Clone)/m_btnRetry", "wait 5", "show", "quit");
				string[] shows = output.Split("\nCanvas\n");
				Assert.Contains("ServerErrorPopUp(Clone)", shows[1]);
				Assert.DoesNotContain("ServerErrorPopUp(Clone)", shows[2]);
				Assert.StartsWith("Guest", (string)AccountTests.Json(game.DataDir, "playerprefs.json")["strings"]["RG_ASYNC_LOGIN"]);
			}
		}

		[Fact]
		public void Picking_another_account_in_the_profile_list_loads_its_saved_profile()
		{
			using (GameProcess other = new GameProcess())
			using (GameProcess game = new GameProcess())
			{
				other.Run("wait 5\nclick Canvas/UGUIHomeScreenPanel/m_collectBtn\nwait 2\nquit\n", ("GAME_SKIP_FTUE", "1"));
				string account = (string)AccountTests.Json(other.DataDir, "playerprefs.json")["strings"]["RG_ASYNC_LOGIN"];
				JObject server = AccountTests.Json(other.DataDir, "rg_async_server.json");
				server["users"].Single(u => (string)u["userName"] == account)["login"]["deviceID"] = "another-device";
				File.WriteAllText(Path.Combine(game.DataDir, "rg_async_server.json"), server.ToString());
				string output = RunStart(game.DataDir, "wait 5", (Action)(() => ((ProfileSelectionPopup)PopupController.Instance.ActivatePopup("ProfileSelectionPopup"))
					.SetPopUpInformation("Profiles", "Pick a profile", new List<RG_Async.RG_Login> { new RG_Async.RG_Login { userName = account } })),
					"wait 1", "show", "click Canvas/Viewport/ProfileSelectionPopup(Clone)/scrollList/m_contentPanel/" + account, "wait 5", "show", "quit");
				string[] shows = output.Split("\nCanvas\n");
				Assert.Contains("m_playerIntel \"0\"", shows[1]);
				Assert.Contains(account + " [button]", shows[1]);
				Assert.Contains("m_playerIntel \"200\"", shows[2]);
				Assert.Equal(account, (string)AccountTests.Json(game.DataDir, "playerprefs.json")["strings"]["RG_ASYNC_LOGIN"]);
			}
		}

		[Fact]
		public void Pausing_the_game_writes_its_progress_to_the_device()
		{
			using (GameProcess game = new GameProcess())
			{
				string prefs = Path.Combine(game.DataDir, "playerprefs.json");
				JObject written = null;
				RunStart(game.DataDir, "wait 5", "click Canvas/UGUIHomeScreenPanel/m_collectBtn", (Action)(() =>
				{
					File.Delete(prefs);
					UnityEngine.EngineHost.ApplicationPause(true);
					written = AccountTests.Json(game.DataDir, "playerprefs.json");
				}), "quit");
				Assert.Equal(200, (int)written["ints"]["Player1IntelCurrency"]);
			}
		}

		[Fact]
		public void The_login_popup_refuses_an_empty_and_a_taken_name_and_keeps_a_free_one()
		{
			using (GameProcess game = new GameProcess())
			{
				const string Login = "Canvas/Viewport/LoginPopup(Clone)/";
				string output = RunStart(game.DataDir, "wait 5", (Action)(() => AsyncController.Instance.PVP_Unlocked_GuestChangeprocess(null)), "wait 1",
					"click " + Login + "m_BtnOK", "show", "type " + Login + "m_UsernameField TutorialRival01", "click " + Login + "m_BtnOK", "wait 1", "show",
					"type " + Login + "m_UsernameField Captain1", "click " + Login + "m_BtnOK", "wait 1", "show",
					"click Canvas/Viewport/OkPopup(Clone)/OkayBtn", "show", "click Canvas/Viewport/SocialLoginNotificationPopup(Clone)/m_btnProceed", "show", "quit");
				string[] shows = output.Split("\nCanvas\n");
				Assert.Contains("m_BodyText \"Please enter a valid name.\"", shows[1]);
				Assert.Contains("m_BodyText \"This name is already taken.\"", shows[2]);
				Assert.Contains("subTitle \"<color=#39A782FF>Captain1</color>\"", shows[3]);
				Assert.DoesNotContain("LoginPopup(Clone)", shows[3]);
				Assert.Contains("SocialLoginNotificationPopup(Clone)", shows[4]);
				Assert.DoesNotContain("SocialLoginNotificationPopup(Clone)", shows[5]);
				Assert.Equal("Captain1", (string)AccountTests.Json(game.DataDir, "playerprefs.json")["strings"]["RG_ASYNC_LOGIN"]);
			}
		}
	}
}
