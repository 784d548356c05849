// Stand-in for the Unity engine: PlayerPrefs, kept in playerprefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		static Store s_Store;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Store Prefs
		{
			get
			{
				if (s_Store == null)
				{
					s_Store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) ?? new Store() : new Store();
				}
				return s_Store;
			}
		}

		internal static void Reload() { s_Store = null; }

		static void Set<T>(Dictionary<string, T> into, string key, T value)
		{
			DeleteKey(key);
			into[key] = value;
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) { return Prefs.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Prefs.floats.TryGetValue(key, out float v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Prefs.strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(Prefs.ints, key, value); }
		public static void SetFloat(string key, float value) { Set(Prefs.floats, key, value); }
		public static void SetString(string key, string value) { Set(Prefs.strings, key, value); }
		public static bool HasKey(string key) { return Prefs.ints.ContainsKey(key) || Prefs.floats.ContainsKey(key) || Prefs.strings.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			Prefs.ints.Remove(key);
			Prefs.floats.Remove(key);
			Prefs.strings.Remove(key);
		}

		public static void DeleteAll()
		{
			s_Store = new Store();
			Save();
		}

		// Written through a temporary file so that a crash never leaves half a file.
		public static void Save()
		{
			string tmp = FilePath + ".tmp";
			File.WriteAllText(tmp, JsonConvert.SerializeObject(Prefs, Formatting.Indented));
			File.Move(tmp, FilePath, true);
		}
	}
}
