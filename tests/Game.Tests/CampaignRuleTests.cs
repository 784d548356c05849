using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.ControlSystem;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// C10 waits for what only an ad network (a ready video) raises: its branches, in process.
	[Collection("engine")]
	public class CampaignRuleTests
	{
		sealed class CountedReward : IReward
		{
			public int m_claims;
			public string GetRewardType() { return "la_mgdamage_1"; }
			public float GetAmount() { return 1f; }
			public void Claim() { m_claims++; }
		}

		[Fact]
		public void C10_video_offer_without_an_ad_grants_nothing()
		{
			EngineHost.Reset();
			CountedReward reward = new CountedReward();
			GameObject map = new GameObject("map");
			map.AddComponent<MapScreenUIController>().consumableRewards = new List<IReward> { reward };
			GameObject rewarder = new GameObject("rewarder");
			rewarder.AddComponent<Rewarder>();
			ADRewardPopup offer = new GameObject("PVEADRewardPopUp").AddComponent<ADRewardPopup>();
			offer.rewarderObject = new ReferenceObject { UnityObject = rewarder };
			offer.mapScreenUIController = new ReferenceObject { UnityObject = map };
			offer.OnWatchVideo(true);
			Assert.Equal(0, reward.m_claims);
			Assert.False(rewarder.GetComponent<Rewarder>().enabled);
		}
	}
}
