using System.Collections.Generic;
using ZalreLia.InboxSystem;

/// <summary>
/// The player's inbox: the reward messages that the inbox server holds for the player, handed to the inbox screen.
/// </summary>
public class InboxSystemManager
{
	public List<RewardsContainer> m_rewardsContainerList;

	public void Initialize()
	{
		m_rewardsContainerList = new List<RewardsContainer>();
	}

	/// <summary>
	/// Asks the inbox server for the player's unclaimed messages; when they come, tells the inbox screen they are ready.
	/// </summary>
	public void GetRewards()
	{
		InboxSystem.GetRewards(OnRewardsReceived);
	}

	void OnRewardsReceived(List<Reward> _rewards)
	{
		m_rewardsContainerList = new List<RewardsContainer>();
		foreach (Reward reward in _rewards)
		{
			RewardsContainer container = DataSaveUtility.Instance.Create<RewardsContainer>(reward.DeveloperData);
			container.m_Sender = reward.Sender;
			container.m_rewardMessage = reward.Message;
			container.m_rewardDescription = reward.Description;
			container.m_reward = reward;
			m_rewardsContainerList.Add(container);
		}
		MessageManagerScript.InboxInitialisedEvent();
	}
}
