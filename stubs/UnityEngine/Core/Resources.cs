// Stand-in for the Unity engine: Resources (data files under <app>/Resources/, blank art when the art is missing) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public string text { get { return new StreamReader(new MemoryStream(m_Bytes), true).ReadToEnd(); } }
	}

	public sealed class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".csv", ".bytes", ".xml", ".json", "" };
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
		// The prefabs under Resources/ (built by the start, as the missing prefab files would hold them).
		internal static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// The same asset object for the same path and type, as long as it stays loaded.
		public static Object Load(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			if (!s_Loaded.TryGetValue(key, out Object asset) || asset == null)
			{
				asset = Read(path, type);
				if (asset != null)
				{
					asset.name = Path.GetFileName(path);
					s_Loaded[key] = asset;
				}
			}
			return asset;
		}

		static Object Read(string path, Type type)
		{
			if (s_Prefabs.TryGetValue(path, out GameObject prefab) && (type == typeof(Object) || type == typeof(GameObject)))
			{
				return prefab;
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			bool isText = type == typeof(Object) || type == typeof(TextAsset);
			if (!isText && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
			{
				if (File.Exists(file + ".json"))
				{
					Object data = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
					JsonUtility.FromJsonOverwrite(File.ReadAllText(file + ".json"), data);
					return data;
				}
				// Missing art comes back blank, as if the art were there.
				return typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract ? null : (Object)Activator.CreateInstance(type, true);
			}
			if (isText)
			{
				foreach (string ext in s_TextExtensions)
				{
					if (File.Exists(file + ext))
					{
						return new TextAsset(File.ReadAllBytes(file + ext));
					}
				}
			}
			return null;
		}

		// Every asset of that type in the folder and below, in file name order.
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> all = new List<T>();
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (Directory.Exists(dir))
			{
				string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string file in files)
				{
					string rel = Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "Resources"), file);
					T asset = Load<T>(Path.ChangeExtension(rel, null).Replace('\\', '/'));
					if (asset != null)
					{
						all.Add(asset);
					}
				}
			}
			return all.ToArray();
		}

		public static ResourceRequest LoadAsync(string path, Type type)
		{
			ResourceRequest r = new ResourceRequest { asset = Load(path, type) };
			r.SetDone();
			return r;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> p in new List<KeyValuePair<string, Object>>(s_Loaded))
			{
				if (p.Value == assetToUnload)
				{
					s_Loaded.Remove(p.Key);
				}
			}
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.SetDone();
			return op;
		}

		internal static void Reset()
		{
			s_Loaded.Clear();
			s_Prefabs.Clear();
		}
	}
}
