using System.Collections.Generic;

// A reward message (inbox or redeem code): who sent it, its text, the items it gives and whether they were claimed.
// m_reward is the inbox system's message it came from.
[System.Serializable]
public class RewardsContainer
{
	public string m_Sender;
	public string m_rewardMessage;
	public string m_rewardDescription;
	public string m_sentTime;
	public bool m_isClaimed;
	public List<RewardItem> m_rewardItemList = new List<RewardItem>();
	public ZalreLia.InboxSystem.Reward m_reward;
}
