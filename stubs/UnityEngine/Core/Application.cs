// Stand-in for the Unity engine: Application (online, English; Quit asks the host to stop).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string version { get { return "1.0"; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static string loadedLevelName { get { return EngineHost.ActiveSceneName; } }

		// GAME_DATA_DIR if set, else ~/.local/share/NavalDroneGame; created if missing.
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
				{
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "NavalDroneGame");
				}
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static void LoadLevel(string name) { EngineHost.LoadScene(name); }
		public static void LoadLevel(int index) { EngineHost.LoadScene(EngineHost.SceneName(index)); }
		public static void OpenURL(string url) { Console.Error.WriteLine("OpenURL " + url); }
		public static void Quit() { EngineHost.QuitRequested = true; }
	}
}
