using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

// An inbox message opened: its sender, time, text and reward icons, the claim button, and the way to the messages
// before and after it (InboxScreenController fills it).
public class RewardOpenScreenState : MonoBehaviour
{
	public Text m_sender;
	public Text m_sentTime;
	public Text m_rewardName;
	public Text m_itemDescription;
	public Text m_itemName;
	public Text m_itemThreat;
	public Text m_messageCount;
	public Text m_totMessageCount;
	public Text m_icon1Count;
	public GameObject m_itemIcon1;
	public GameObject m_itemIcon2;
	public GameObject m_itemIcon3;
	public Button m_claimButton;
	public Button m_prevMessageButton;
	public Button m_nextMessageButton;
	public DOTweenAnimation m_openCTA;

	[HideInInspector]
	public RewardsContainer m_rewardContainer;

	[HideInInspector]
	public InboxScreenController m_screenController;

	public void OnClaimButtonClicked()
	{
		AudioController.Instance.PlayUISound("button_click", false);
		m_screenController.OnClickClaimButton(m_rewardContainer);
		m_openCTA.DOPause();
		m_claimButton.interactable = false;
	}

	public void OnPrevMessageClicked()
	{
		m_screenController.OpenPrevMessage(m_rewardContainer);
	}

	public void OnNextMessageClicked()
	{
		m_screenController.OpenNextMessage(m_rewardContainer);
	}

	public void OnDoneClicked()
	{
		m_screenController.OnClickDoneButton();
	}
}
