// Stand-in for the ZalreLia PluginsManager and CDN client: game variables, CDN files and the news feed, served from the SDK's data files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Newtonsoft.Json;
using UnityEngine;

namespace ZalreLia
{
	public static class PluginsManager
	{
		static Dictionary<string, string> s_variables;

		// A game variable from the GameVariables file; null for a key it does not hold.
		public static string GetVariableValue(string _key)
		{
			if (s_variables == null)
			{
				s_variables = SdkData.KeyValues("GameVariables");
			}
			string value;
			return s_variables.TryGetValue(_key, out value) ? value : null;
		}

		public static string GetFileData(string _path)
		{
			return SdkData.Read("cdn_files/" + _path);
		}

		public static void RegisterRGPushNotification()
		{
			Debug.Log("ZalreLia: push registration gives no device token");
		}

		public static void DeleteZalreLiaData()
		{
			s_variables = null;
			LocalPushNotificationManager.Instance.CancelAll();
			Debug.Log("ZalreLia: local SDK data deleted");
		}

		public static void GetNewsFeedList(Action<List<NewsFeed>, bool> _callback)
		{
			List<NewsFeed> news = JsonConvert.DeserializeObject<List<NewsFeed>>(GetFileData("NewsFeed/NewsFeedList.json") ?? "[]");
			SdkRunner.Later(() => _callback(news, news.Count > 0));
		}

		public static void DestroyNewsFeedListImages()
		{
			Debug.Log("ZalreLia: news feed images released");
		}
	}

	// A news item: its call to action as the game's JSON text; its images are blank (no image server).
	public class NewsFeed
	{
		public string CallOfAction;
		Texture2D m_preview, m_banner;

		[JsonIgnore] public Texture TexturePreview { get { return m_preview ?? (m_preview = new Texture2D(2, 2)); } }
		[JsonIgnore] public Texture TextureBanner { get { return m_banner ?? (m_banner = new Texture2D(2, 2)); } }
	}
}

public class iCDN
{
	// A CDN file read into the asked type (the game's CDN classes are XML-serialized); null when the file is missing.
	public object GetObject(string _path, Type _type)
	{
		string text = ZalreLia.PluginsManager.GetFileData(_path);
		if (string.IsNullOrEmpty(text))
		{
			return null;
		}
		using (StringReader reader = new StringReader(text))
		{
			return new XmlSerializer(_type).Deserialize(reader);
		}
	}
}

public class iResource
{
}
