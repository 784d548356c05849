using System.Collections.Generic;

/// <summary>
/// The player's inbox: reward messages sent to the player (kept in the prefs until claimed), handed to the inbox screen.
/// </summary>
public class InboxSystemManager
{
	private const string SaveKey = "InboxRewards";

	public List<RewardsContainer> m_rewardsContainerList;

	public void Initialize()
	{
		string json = DataSaveUtility.Instance.GetString(SaveKey);
		m_rewardsContainerList = string.IsNullOrEmpty(json) ? new List<RewardsContainer>() : DataSaveUtility.Instance.Create<List<RewardsContainer>>(json);
	}

	/// <summary>
	/// Drops the claimed messages, saves the rest and tells the inbox screen they are ready.
	/// </summary>
	public void GetRewards()
	{
		if (m_rewardsContainerList == null)
		{
			Initialize();
		}
		m_rewardsContainerList.RemoveAll(r => r.m_isClaimed);
		DataSaveUtility.Instance.SetString(SaveKey, DataSaveUtility.Instance.ToJson(m_rewardsContainerList));
		MessageManagerScript.InboxInitialisedEvent();
	}
}
