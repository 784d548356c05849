// Stand-in for the ZalreLia utilities and analytics: logs, toasts and analytics events all go to the log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZalreLia.Utilities
{
	public enum ToastDuration { SHORT, Short = SHORT }
	public enum ToastPosition { BOTTOM, Bottom = BOTTOM }

	public static class ZalreLiaLogs
	{
		public static void Log(object _message)
		{
			Debug.Log(_message);
		}

		public static void LogError(string _message)
		{
			Debug.LogError(_message);
		}
	}

	public static class AndroidUtil
	{
		public static void ShowToast(string _message, ToastDuration _duration = ToastDuration.SHORT, ToastPosition _position = ToastPosition.BOTTOM)
		{
			Debug.Log("Toast: " + _message);
		}
	}

	public static class DeviceInfoManager
	{
		public static string GetApplicationName()
		{
			return System.AppDomain.CurrentDomain.FriendlyName;
		}
	}

	public static class RGFirebaseManager
	{
		public static void LogFirebaseCampaignEvent(Dictionary<string, string> _parameters)
		{
			Debug.Log("Firebase campaign event: " + string.Join(", ", _parameters.Select(kv => kv.Key + "=" + kv.Value)));
		}
	}

	// No image server: images are blank textures.
	public static class RGImageUtil
	{
		public static Texture2D GetImageFromUrl(string _url, bool _fromCache, bool _readable)
		{
			return new Texture2D(2, 2);
		}

		public static void DownloadImagesFromUrl(string _url, System.Action<int> _onDone)
		{
			SdkRunner.Later(() => _onDone(1));
		}
	}
}

namespace ZalreLia
{
	public static class ZalreLiaManager
	{
		public static void SendAnalyticsEvent(string _event, string _subEvent, string _currencyID, string _currencyAmount, string _accountBalance)
		{
			Debug.Log("Analytics event: " + _event + " [" + _subEvent + "] currency=" + _currencyID + " amount=" + _currencyAmount + " balance=" + _accountBalance);
		}
	}

	public static class SDKController
	{
		public static void Initialize()
		{
			Debug.Log("ZalreLia: SDK initialized");
		}
	}
}

namespace RGA
{
	public class RGAEvent
	{
		public string EventName, Param_0, Param_1;

		public void SendEvent()
		{
			ZalreLia.ZalreLiaManager.SendAnalyticsEvent(EventName, Param_0 + "|" + Param_1, string.Empty, string.Empty, string.Empty);
		}
	}
}

namespace Dot
{
	public class Debug
	{
	}
}
