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
		[JsonIgnore] public bool IsRewardCollected { get { return SdkData.LoadState().claimedInbox.Contains(Id); } }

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
		static List<Reward> Messages()
		{
			return SdkData.Json<List<Reward>>("InboxMessages.json");
		}

		// The messages whose reward is not claimed yet, on a later frame.
		public static void GetRewards(Action<List<Reward>> _onDone)
		{
			List<Reward> rewards = Messages().Where(r => !r.IsRewardCollected).ToList();
			SdkRunner.Later(() => _onDone(rewards));
		}

		public static int GetNewRewardCount()
		{
			return Messages().Count(r => !r.IsRewardCollected);
		}
	}
}
