using UnityEngine.UI;

// A popup with a title, a text and a Done button that closes it.
public class DoneButtonPopup : PopUp
{
	public Text m_titleForPopup;
	public Text m_contentForPopup;

	public void CloseCurrentPopup()
	{
		AudioController.Instance.PlayUISound("button_click", false);
		PopupController.Instance.DeactivatePopup();
	}
}
