using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

// Lets the player change the name shown to others; AsyncController sends the name to the server and, when the server
// finds it taken, says so here (SetExistPopupInformation).
public class EditUserNamePopUp : PopUp
{
	public Text m_TitleText;
	public Text m_BodyText;
	public InputField m_UsernameField;
	public GameObject m_errorImage;

	const int c_minimumCharacters = 3;
	Action<string> m_onNameEntered;

	public void SetPopUpInformation(string _currentName, Action<string> _onNameEntered)
	{
		m_onNameEntered = _onNameEntered;
		m_TitleText.text = ScriptLocalization.Get("key_editusername_title");
		m_BodyText.text = ScriptLocalization.Get("key_editusername_desc");
		m_UsernameField.text = _currentName;
		m_errorImage.SetActive(false);
	}

	public void SetExistPopupInformation(string _message)
	{
		m_BodyText.text = _message;
		m_errorImage.SetActive(true);
	}

	public void OkBtnClicked()
	{
		AudioController.Instance.PlayUISound("button_click", false);
		string _name = m_UsernameField.text.Trim();
		if (_name.Length < c_minimumCharacters)
		{
			SetExistPopupInformation(ScriptLocalization.Get("key_minimum") + c_minimumCharacters + ScriptLocalization.Get("key_CharactersRequired"));
		}
		else if (_name.Length > LoginPopup.maximumCharacters)
		{
			SetExistPopupInformation(ScriptLocalization.Get("key_Maximum") + LoginPopup.maximumCharacters + ScriptLocalization.Get("key_Charactersallowed"));
		}
		else
		{
			m_errorImage.SetActive(false);
			m_onNameEntered(_name);
		}
	}

	public void CloseBtnClicked()
	{
		PopupController.Instance.DeactivatePopup();
	}
}
