using UnityEngine;
using UnityEngine.UI;

// One message in the inbox list: who sent it, when, its text and what it holds; its button claims the rewards (once: the
// button is then off) or opens the message (InboxScreenController fills it).
public class RewardPanelData : MonoBehaviour
{
	public Text m_leftText;
	public Text m_time;
	public Text m_rewardNameText;
	public Text m_centreText;
	public Button m_claimButton;

	[HideInInspector]
	public RewardsContainer m_rewardContainer;

	[HideInInspector]
	public InboxScreenController m_screenController;

	public void OnClaimButtonClicked()
	{
		AudioController.Instance.PlayUISound("button_click", false);
		m_screenController.OnClickOpenClaimButton(m_rewardContainer, this);
		m_claimButton.interactable = m_rewardContainer.m_rewardItemList[0].ItemType == TypeInfoScript.eItemType.Message;
	}
}
