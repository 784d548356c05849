using System;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Game.Tests
{
	// Runs the built game (the same Main as `dotnet run --project Game.csproj`) as a child process with its own GAME_DATA_DIR,
	// feeds it host commands on standard input and returns what it printed on standard output.
	public sealed class GameProcess : IDisposable
	{
		public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

		// A device on which the legal terms were accepted, unless the test is about them (A7).
		public GameProcess(bool termsAccepted = true)
		{
			Directory.CreateDirectory(DataDir);
			if (termsAccepted)
			{
				SavePrefs(new JObject { ["ints"] = new JObject { ["LegalInfoPopUpAccepted"] = 1 } });
			}
		}

		public string Run(string commands, params (string name, string value)[] environment)
		{
			string game = Path.Combine(AppContext.BaseDirectory, "Game.dll");
			ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + game + "\"")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
				WorkingDirectory = AppContext.BaseDirectory,
			};
			info.Environment["GAME_DATA_DIR"] = DataDir;
			// Not the settings that an in-process test of this run may have set: only the ones given.
			info.Environment.Remove("GAME_SKIP_FTUE");
			info.Environment.Remove("GAME_SERVER_OFFLINE");
			foreach ((string name, string value) in environment)
			{
				info.Environment[name] = value;
			}
			using (Process process = Process.Start(info))
			{
				process.ErrorDataReceived += (sender, e) => { };
				process.BeginErrorReadLine();
				process.StandardInput.Write(commands);
				process.StandardInput.Close();
				string output = process.StandardOutput.ReadToEnd();
				if (!process.WaitForExit(120000))
				{
					process.Kill(true);
					throw new TimeoutException("the game did not end:\n" + output);
				}
				if (process.ExitCode != 0)
				{
					throw new InvalidOperationException("the game exited with " + process.ExitCode + ":\n" + output);
				}
				return output;
			}
		}

		// The saved PlayerPrefs of this data folder.
		public JObject Prefs()
		{
			return JObject.Parse(File.ReadAllText(Path.Combine(DataDir, "playerprefs.json")));
		}

		// A saved int of this data folder's PlayerPrefs.
		public int Int(string key)
		{
			return (int)Prefs()["ints"][key];
		}

		public void SavePrefs(JObject prefs)
		{
			File.WriteAllText(Path.Combine(DataDir, "playerprefs.json"), prefs.ToString());
		}

		// A first start saves a new profile; the device's copy then holds the given ints, as a change the server has not had
		// yet (so the next sign-in keeps the device's copy over the server's).
		public void Seed(params (string key, int value)[] ints)
		{
			Run("wait 2\nquit\n", ("GAME_SKIP_FTUE", "1"));
			JObject prefs = Prefs();
			prefs["ints"]["SS2GA.HAS_LOCAL_MODIFICATIONS"] = 1;
			foreach ((string key, int value) in ints)
			{
				prefs["ints"][key] = value;
			}
			SavePrefs(prefs);
		}

		public void Dispose()
		{
			try
			{
				Directory.Delete(DataDir, true);
			}
			catch (IOException)
			{
			}
		}
	}
}
