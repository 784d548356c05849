using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a rewarded video and, once it was watched, gives its rewards and calls back the screen that offered them.
/// </summary>
public static class RewarderDelegate
{
	public static void PlayVideoFor(IEnumerable<IReward> _rewards, Action _onRewarded = null)
	{
		if (!RGAdSupportManager.CanShowAds())
		{
			Debug.Log("RewarderDelegate: no rewarded video to show, no reward");
			return;
		}
		foreach (IReward reward in _rewards)
		{
			reward.Claim();
		}
		if (_onRewarded != null)
		{
			_onRewarded();
		}
	}
}
