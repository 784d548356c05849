// Stand-in for the ZalreLia SDK's plumbing: its data files (shipped under Resources, a downloaded copy under persistentDataPath), its local state file and answers on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace ZalreLia
{
	internal class SdkRunner : MonoBehaviour
	{
		static SdkRunner s_instance;

		public static void Later(Action _action)
		{
			if (s_instance == null)
			{
				GameObject runner = new GameObject("ZalreLiaSDK");
				DontDestroyOnLoad(runner);
				s_instance = runner.AddComponent<SdkRunner>();
			}
			s_instance.StartCoroutine(NextFrame(_action));
		}

		static IEnumerator NextFrame(Action _action)
		{
			yield return null;
			_action();
		}
	}

	internal static class SdkData
	{
		// A file of SeldeTroData/game_variable_api_files, read as Resources.Load reads it (path without extension); null when missing.
		public static string Read(string _path)
		{
			string path = "SeldeTroData/game_variable_api_files/" + _path;
			string extension = Path.GetExtension(path);
			TextAsset text = Resources.Load<TextAsset>(path.Substring(0, path.Length - extension.Length));
			return text != null ? text.text : null;
		}

		// A "key=value" file, one a line; the downloaded copy under persistentDataPath, when there is one, overrides keys of the shipped one.
		public static Dictionary<string, string> KeyValues(string _name)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			string downloaded = Path.Combine(Application.persistentDataPath, _name);
			foreach (string text in new[] { Read(_name), File.Exists(downloaded) ? File.ReadAllText(downloaded) : null })
			{
				foreach (string line in (text ?? string.Empty).Split('\n'))
				{
					int split = line.IndexOf('=');
					if (split > 0 && !line.StartsWith("#"))
					{
						values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
					}
				}
			}
			return values;
		}

		public static T Json<T>(string _path) where T : new()
		{
			string text = Read(_path);
			return text != null ? JsonConvert.DeserializeObject<T>(text) : new T();
		}

		// What the SDK's servers keep of this player (inbox claims, used codes), in a file under persistentDataPath.
		public class State
		{
			public List<string> claimedInbox = new List<string>(), usedCodes = new List<string>();
		}

		static string StateFile { get { return Path.Combine(Application.persistentDataPath, "zalrelia_server.json"); } }

		public static State LoadState()
		{
			return File.Exists(StateFile) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(StateFile)) : new State();
		}

		public static void SaveState(State _state)
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(StateFile, JsonConvert.SerializeObject(_state, Formatting.Indented));
		}
	}
}
