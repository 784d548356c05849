// Stand-in for the ZalreLia inbox server: messages with rewards from the InboxMessages.json data file; each reward is claimed once (claims kept under persistentDataPath).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZalreLia.InboxSystem
{
	// One inbox message. DeveloperData is its reward as the game's RewardsContainer JSON.
	public class Reward
	{
		public string Id, Sender, Message, Description;
		[JsonProperty("Reward")] JToken m_reward;

		[JsonIgnore] public string DeveloperData { get { return m_reward != null ? m_reward.ToString(Formatting.None) : null; } }

		public void SetIsRewardCollected(bool _collected)
		{
			SdkData.State state = SdkData.LoadState();
			state.claimedInbox.Remove(Id);
			if (_collected)
			{
				state.claimedInbox.Add(Id);
			}
			SdkData.SaveState(state);
		}
	}

	public static class InboxSystem
	{
		// The messages whose reward is not claimed yet.
		static List<Reward> Unclaimed()
		{
			List<string> claimed = SdkData.LoadState().claimedInbox;
			return SdkData.Json<List<Reward>>("InboxMessages.json").Where(r => !claimed.Contains(r.Id)).ToList();
		}

		public static void GetRewards(Action<List<Reward>> _onDone)
		{
			List<Reward> rewards = Unclaimed();
			SdkRunner.Later(() => _onDone(rewards));
		}

		public static int GetNewRewardCount()
		{
			return Unclaimed().Count;
		}
	}
}
