// Stand-in for the ZalreLia push notifications: the player's push setting is kept in PlayerPrefs; local notifications are kept in memory and none is delivered.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZalreLia.PushNotification
{
	public static class RGPushNotification
	{
		const string c_stateKey = "RG_PUSH_NOTIFICATION_ENABLED";

		// Never raised: there is no push service to give a device token.
		public static event Action<string> onPushNotificationRegistration;

		public static bool IsPushNotificationEnabled()
		{
			return PlayerPrefs.GetInt(c_stateKey, 1) == 1;
		}

		public static void SetPushNotificationState(bool _enabled)
		{
			PlayerPrefs.SetInt(c_stateKey, _enabled ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
}

public class LocalPushNotificationManager
{
	public enum Type { Weapon, Base, GrindHA, GrindLA, IntelGeneration }

	static LocalPushNotificationManager s_instance;
	readonly List<string> m_scheduled = new List<string>();

	public static LocalPushNotificationManager Instance { get { return s_instance ?? (s_instance = new LocalPushNotificationManager()); } }

	public bool isLPNEnable { get { return ZalreLia.PushNotification.RGPushNotification.IsPushNotificationEnabled(); } }

	public void Init()
	{
		Debug.Log("Local notifications ready");
	}

	public void SetFirstLaunchLocalPushNotification()
	{
		Schedule("FirstLaunch");
	}

	public void SetReturnDaysLocalPushNotification()
	{
		Schedule("ReturnDays");
	}

	public void CancelReturnDayLocalPushNotification()
	{
		m_scheduled.Remove("ReturnDays");
	}

	internal void CancelAll()
	{
		m_scheduled.Clear();
	}

	// A timer key is "<Type>|<key>": the key without its notification type.
	public string GetKeyRemovingLPNtype(string _key)
	{
		int split = _key.IndexOf('|');
		return split >= 0 ? _key.Substring(split + 1) : _key;
	}

	void Schedule(string _notification)
	{
		if (!m_scheduled.Contains(_notification))
		{
			m_scheduled.Add(_notification);
		}
		Debug.Log("Local notification scheduled (not delivered): " + _notification);
	}
}
