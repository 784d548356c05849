// Stand-in for the Unity engine: scene loading of the player loop (a scene is a builder registered by the start).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
		internal static int s_ActiveScene = -1;
		static string s_PendingScene;
		static bool s_Loading;

		internal static string SceneName(int index) { return index >= 0 && index < s_Scenes.Count ? s_Scenes[index].Key : "#" + index; }
		internal static string ActiveSceneName { get { return s_ActiveScene < 0 ? "" : s_Scenes[s_ActiveScene].Key; } }

		// A prefab that Resources.Load finds at path (as a file under Resources/ would hold it).
		public static void RegisterPrefab(string path, GameObject prefab) { Resources.s_Prefabs[path] = prefab; }

		// Build indices follow the order of registration.
		public static void RegisterScene(string name, Action build)
		{
			int i = s_Scenes.FindIndex(p => p.Key == name);
			if (i >= 0)
			{
				s_Scenes[i] = new KeyValuePair<string, Action>(name, build);
			}
			else
			{
				s_Scenes.Add(new KeyValuePair<string, Action>(name, build));
			}
		}

		// At the end of the current frame, or at once outside a frame (the start); a scene asked for while
		// another is being built loads at the end of the next frame.
		public static void LoadScene(string name)
		{
			if (s_InFrame || s_Loading)
			{
				s_PendingScene = name;
			}
			else
			{
				DoLoad(name);
			}
		}

		static void DoLoad(string name)
		{
			int index = s_Scenes.FindIndex(p => p.Key == name);
			if (index < 0)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject root in Roots)
			{
				if (!root.m_DontDestroy)
				{
					DestroyNow(root);
				}
			}
			s_ActiveScene = index;
			s_Loading = true;
			try
			{
				s_Scenes[index].Value?.Invoke();
				Broadcast("OnLevelWasLoaded", index);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				s_Loading = false;
			}
		}
	}
}
