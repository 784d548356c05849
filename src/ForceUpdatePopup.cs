/*
 * Shows an update prompt in one of two layouts: the forced layout with quit and update buttons, or
 * the optional layout with a toggle. Buttons call PopupBtnsClicked with their own string, which
 * passes it together with the toggle state to the callback stored by SetPopUpInformation, so that
 * method must run first. Escape only shows a toast.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ForceUpdatePopup : PopUp
{

	public Text title;
	public Image TitleImg;
	public Text bodyMessage;

	public GameObject m_forceUpdate;
	public GameObject m_btnQuit;
	public GameObject m_btnUpdate;

	public GameObject m_forceUpdateOptional;
	public Toggle m_ToggleBtn;
	private Vector3 m_upPosition;

	private Action<string, bool> OnPopupBtnPress;

	private string m_str =string.Empty;


	public void SetPopUpInformation (string inTitle, string inBody, bool isForceUpdate , Action<string,bool> callfunc)
	{
		if (isForceUpdate)
		{
			m_forceUpdate.SetActive (true);
			m_forceUpdateOptional.SetActive (false);
			m_upPosition =new Vector3(0,m_btnUpdate.transform.localPosition.y,m_btnUpdate.transform.localPosition.z);
			m_str = "key_quit";
		} else
		{
			m_forceUpdate.SetActive (false);
			m_forceUpdateOptional.SetActive (true);
			m_str = "key_skip";
		}
		title.text = I2.Loc.ScriptLocalization.Get (inTitle);
		// When the title key localizes to an empty string, the title image is shown in place of
		// the text.
		if (title.text == string.Empty)
			TitleImg.gameObject.SetActive (true);
		else
			TitleImg.gameObject.SetActive (false);

		bodyMessage.text = I2.Loc.ScriptLocalization.Get (inBody);
		OnPopupBtnPress = callfunc;
	}

	public void PopupBtnsClicked (string str)
	{
		OnPopupBtnPress (str, m_ToggleBtn.isOn);
	}

	void OnDestroy ()
	{
		// Clears the stored callback when the popup is destroyed.
		OnPopupBtnPress = null;
	}

	void Update () {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			UnityEngine.Debug.LogError ("#### trying to start google native popup");
			ZalreLia.Utilities.AndroidUtil.ShowToast (I2.Loc.ScriptLocalization.Get ("key_backkey_block"), ZalreLia.Utilities.ToastDuration.SHORT, ZalreLia.Utilities.ToastPosition.BOTTOM);
		}
	}
}
