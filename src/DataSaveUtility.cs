using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Saves and reads the game's keys and objects (as JSON) in the player prefs.
/// </summary>
public class DataSaveUtility
{
	private const string GameVersionKey = "SavedGameVersion";

	private static DataSaveUtility m_instance;

	public static DataSaveUtility Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new DataSaveUtility();
			}
			return m_instance;
		}
	}

	public bool HasKey(string _key)
	{
		return PlayerPrefs.HasKey(_key);
	}

	public void SetInt(string _key, int _value)
	{
		PlayerPrefs.SetInt(_key, _value);
	}

	public int GetInt(string _key, int _default = 0)
	{
		return PlayerPrefs.GetInt(_key, _default);
	}

	public void SetFloat(string _key, float _value)
	{
		PlayerPrefs.SetFloat(_key, _value);
	}

	public float GetFloat(string _key, float _default = 0f)
	{
		return PlayerPrefs.GetFloat(_key, _default);
	}

	public void SetString(string _key, string _value)
	{
		PlayerPrefs.SetString(_key, _value ?? string.Empty);
	}

	public string GetString(string _key, string _default = "")
	{
		return PlayerPrefs.HasKey(_key) ? PlayerPrefs.GetString(_key) : _default;
	}

	public void SetBool(string _key, bool _value)
	{
		PlayerPrefs.SetInt(_key, _value ? 1 : 0);
	}

	public bool GetBool(string _key, bool _default = false)
	{
		return PlayerPrefs.GetInt(_key, _default ? 1 : 0) == 1;
	}

	public void SaveAllPrefs()
	{
		PlayerPrefs.Save();
	}

	public string GetSavedGameVersion()
	{
		return GetString(GameVersionKey);
	}

	public void SaveCurrentGameVersion(string _version)
	{
		SetString(GameVersionKey, _version);
		SaveAllPrefs();
	}

	public string ToJson(object _object)
	{
		return JsonConvert.SerializeObject(_object, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
	}

	public T Create<T>(string _json)
	{
		return JsonConvert.DeserializeObject<T>(_json);
	}
}
