// Stand-in for the studio's ads support: no ad is ever available, so the game takes its no-ad paths.
using System;
using UnityEngine;

public static class RGAdSupportManager
{
	public static string fightEndPlacementValue = "fight_end";

	public static bool IsDeviceCapableToShowAds()
	{
		return false;
	}

	public static bool CanShowAds()
	{
		return false;
	}

	// No interstitial is shown; the game goes on at once.
	public static void ShowInterstitialAd(string placement, Action onAdClosed = null)
	{
		Debug.Log("Ads: no interstitial for " + placement);
		if (onAdClosed != null)
		{
			onAdClosed();
		}
	}

	public static void OnMissionEndPVE(bool won)
	{
		Debug.Log("Ads: PVE mission ended, won " + won);
	}

	public static void OnMissionEndPVP(bool won)
	{
		Debug.Log("Ads: PVP fight ended, won " + won);
	}

	public static void ReleaseOfferWallRewardReward(string currency, int amount)
	{
		Debug.Log("Ads: offerwall credited " + amount + " " + currency);
	}
}
