// Stand-in for the RG game-update checker and currency utility: the version data comes from the GameUpdateData key/value file; opening the store is a log line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZalreLia
{
	public class GameUpdateConfigData
	{
		public string NewVersion, StoreURL;
		public bool IsForceUpdate, IsVersionChanged;
	}

	public static class RGGameUpdateManager
	{
		public static GameUpdateConfigData CheckForGameUpdate()
		{
			Dictionary<string, string> data = SdkData.KeyValues("GameUpdateData");
			string value;
			GameUpdateConfigData update = new GameUpdateConfigData();
			update.NewVersion = data.TryGetValue("NewVersion", out value) ? value : Application.version;
			update.StoreURL = data.TryGetValue("StoreURL", out value) ? value : string.Empty;
			update.IsForceUpdate = data.TryGetValue("IsForceUpdate", out value) && value == "1";
			Version current, latest;
			update.IsVersionChanged = Version.TryParse(update.NewVersion, out latest) && Version.TryParse(Application.version, out current) ? latest > current : update.NewVersion != Application.version;
			return update;
		}

		public static void OpenAppStore()
		{
			Debug.Log("Open app store: " + CheckForGameUpdate().StoreURL);
		}
	}
}

namespace ZalreLia.IAP
{
	public static class RGCurrencyUtil
	{
		static readonly Dictionary<string, double> s_usdRates = new Dictionary<string, double> { { "USD", 1 }, { "EUR", 1.08 }, { "GBP", 1.27 }, { "INR", 0.012 }, { "JPY", 0.0067 } };

		// A price in the store's currency, in US dollars (unknown currencies are taken as dollars).
		public static double GetPriceInUSD(double _amount, string _currencyCode)
		{
			double rate;
			return s_usdRates.TryGetValue((_currencyCode ?? string.Empty).ToUpperInvariant(), out rate) ? _amount * rate : _amount;
		}
	}
}
