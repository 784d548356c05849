using UnityEngine;
using UnityEngine.UI;

// The start, the account's part: the login, user-name, social-login, server-error and profile-selection popups'
// buttons, and the permission scene that a game reset goes through.
public static partial class Program
{
	// The phone build's permission scene: the permission plug-in (it asks for nothing on this host) goes on to the boot scene
	// once the legal terms are accepted; until then the terms are shown, and their accept hands on to the plug-in.
	static void BuildAndroidPermission()
	{
		GameObject canvas = BuildCanvas();
		EngineHost.Place<PopupController>(canvas, p => p.m_Popups = PopupTemplates());
		RGPermissionPlugin plugin = Add<RGPermissionPlugin>(new GameObject("RGPermissionPlugin"));
		if (PlayerPrefs.GetInt("LegalInfoPopUpAccepted") == 1)
		{
			plugin.StartToLoadScene();
		}
		else
		{
			PopupController.Instance.ActivatePopup("LegalInfoPopUp");
		}
	}

	// What the account's popup prefabs hold beyond the wiring's blanks: their buttons with their calls.
	static void DressAccountPopups()
	{
		LoginPopup login = Template<LoginPopup>("LoginPopup");
		login.m_OkText.transform.SetParent(Btn(login.m_BtnOK.gameObject, login, "CreateBtnClicked").transform, false);
		Btn(login.btnFacebook, login, "ButtonClickFaceBook");
		Btn(login.btngoogle, login, "ButtonClickGooglePlus");

		SocialLoginNotificationPopUp social = Template<SocialLoginNotificationPopUp>("SocialLoginNotificationPopup");
		Btn(social.m_btnFB, social, "ButtonClickFaceBook");
		Btn(social.m_btngplus, social, "ButtonClickGooglePlus");
		Btn(Child(social.gameObject, "m_btnProceed"), social, "ClosePopUp");

		EditUserNamePopUp edit = Template<EditUserNamePopUp>("EditUserNamePopup");
		Btn(Child(edit.gameObject, "m_btnOk"), edit, "OkBtnClicked");
		Btn(Child(edit.gameObject, "m_btnClose"), edit, "CloseBtnClicked");

		ServerErrorPopup error = Template<ServerErrorPopup>("ServerErrorPopUp");
		error.loadingObj.SetActive(false);
		Btn(Child(error.gameObject, "m_btnRetry"), error, "RetryBtnClick");
		Btn(Child(error.gameObject, "m_btnQuit"), error, "QuitBtnClick");

		ProfileSelectionPopup profiles = Template<ProfileSelectionPopup>("ProfileSelectionPopup");
		Add<Text>(Child(profiles.scrollList.m_buttonTemplate.gameObject, "m_txtUserName"));
		profiles.OkayText.transform.SetParent(Btn(Child(profiles.gameObject, "m_btnOk"), profiles, "NoBtnClicked").transform, false);
	}
}
