using UnityEngine;

// A button of the store's bottom bar (BottomBarController): the pressed one is marked selected, the others reset; a
// "coming soon" filler (m_isdummyButton) is not pressed. Its sale tag shows offers on what it stands for.
public class ItemContainer : MonoBehaviour
{
	public GameObject m_selectedFrame;
	public OffertagHandler m_offertag;

	[HideInInspector]
	public bool m_isdummyButton;

	public virtual void SetToSelectState()
	{
		m_selectedFrame.SetActive(true);
	}

	public virtual void ResetButtonState()
	{
		m_selectedFrame.SetActive(false);
	}
}
