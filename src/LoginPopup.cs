/*
 * Collects a username for a new account, or submits a Facebook display name, and hands the chosen
 * name to the `OkResponse` callback. `SetPopUpInformation` stores the title, body and callback
 * that `Start` puts on screen. `changeTextListener` checks each edit for special characters.
 * `CreateBtnClicked` checks the name's length and submits it. The `isloginCreating` flag marks a
 * submission in progress: it blocks `AutoCreateLogin`, and it makes a return to ONLINE resubmit
 * the name. Error paths go through `SetExistPopupInformation`, which clears the flag and returns
 * the popup to editable username mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using I2.Loc;

public class LoginPopup : PopUp
{
    public GameObject orText;
    public Text m_TitleText;
    public Text m_BodyText;
    public Text m_OkText;
    public InputField m_UsernameField;
    public GameObject errorimage;
    public Button m_BtnOK;
    public GameObject loadingImage;
    public GameObject btnFacebook;
    public GameObject btngoogle;

    private Action<string> OkResponse;
    private string titleString;
    private string bodyString;
    private string okLabel;
    /// <summary>
    /// Usernames must be 3 to 16 characters long, counted by `string.Length`.
    /// </summary>
    private const int minimumCharacters = 3;
    public const int maximumCharacters = 16;
    /// <summary>
    /// True from a submission until an error or a reset through one of the setters. While it is
    /// true, `AutoCreateLogin` does nothing.
    /// </summary>
    private bool isloginCreating = false;
    RG_Async.RG_AsyncMultiplayer.RG_Login_Type logintype = RG_Async.RG_AsyncMultiplayer.RG_Login_Type.UserName;

    // Use this for initialization
    void Start()
    {
        isloginCreating = false;
        // Reads the strings stored by `SetPopUpInformation`, so that method has to run before
        // `Start` for the title and body to show.
        m_TitleText.text = titleString;
        m_BodyText.text = bodyString;
        m_OkText.text = ScriptLocalization.Get("key_Create");
        InteractingButtonState(m_BtnOK,true);
        loadingImage.SetActive(false);
    }

    void OnEnable()
    {
        // Subscribes while the popup is enabled and unsubscribes in `OnDisable`, so re-enabling
        // never adds a second handler.
        AsyncController.OnNetworkEventTrigger += NetworkIssueHandler;
    }

    void NetworkIssueHandler(NETWORK_SERVER_STATUS status)
    {
        // Relies on the enum's order: any status after ONLINE returns the popup to username mode,
        // unless a submission is running.
        if (status > NETWORK_SERVER_STATUS.ONLINE)
        {
            AutoCreateLogin(RG_Async.RG_AsyncMultiplayer.RG_Login_Type.UserName);
        }
        else if (status == NETWORK_SERVER_STATUS.ONLINE && isloginCreating == true)
        {
            // Reconnecting during a submission sends the same name again.
            CreateBtnClicked();
        }
    }

    void OnDisable()
    {
        AsyncController.OnNetworkEventTrigger -= NetworkIssueHandler;
    }

    public void ClosePopUp()
    {
        PopupController.Instance.DeactivatePopup();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CreateBtnClicked()
    {
        // The FTUE analytics event is sent only while a `TutorialManager` exists.
        if (SingletonManager<TutorialManager>.Get != null)
        {
            RGAEvent eventBean = new RGAEvent();
            eventBean.EventName = "FTUE_PVP";
            eventBean.Param_0 = "Login_Screen";
            eventBean.Param_1 = "Custom";
            eventBean.SendEvent();
        }

        AudioController.Instance.PlayUISound("button_click", false);
        if (logintype == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.UserName)
        {
            // Checks run in the order empty, too short, too long. For example, "ab" has length 2,
            // below 3, and gets the "minimum 3 characters required" message.
            if (string.IsNullOrEmpty(m_UsernameField.text))
            {
                SetExistPopupInformation(m_UsernameField.text, ScriptLocalization.Get("key_tryProperUsername"));
            }
            else if (m_UsernameField.text.Length < minimumCharacters)
            {
                SetExistPopupInformation(m_UsernameField.text, ScriptLocalization.Get("key_minimum") + minimumCharacters + ScriptLocalization.Get("key_CharactersRequired"));
            }
            else if (m_UsernameField.text.Length > maximumCharacters)
            {
                SetExistPopupInformation(m_UsernameField.text, ScriptLocalization.Get("key_Maximum") + maximumCharacters + ScriptLocalization.Get("key_Charactersallowed"));
            }
            else if (OkResponse != null)
            {
                AsyncController.Instance.SetFirstLastName(null, null, null);
                OkResponse(m_UsernameField.text);
                loadingImage.SetActive(true);
                // Set after the callback runs, so later `AutoCreateLogin` calls are ignored until
                // an error or a setter clears the flag.
                isloginCreating = true;
            }
        }
        else if (logintype == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Google)
        {
        }
        else if (logintype == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
        {
            AsyncController.Instance.SetFirstLastName(FacebookController.Instance.m_FirstName, FacebookController.Instance.m_LastName, FacebookController.Instance.DisplayName());
            OkResponse(FacebookController.Instance.DisplayName());
            loadingImage.SetActive(true);
            isloginCreating = true;
        }
    }

    public void SetPopUpInformation(string inTitle, string inBody, Action<string> inOkResponse = null, string inOkLabel = "")
    {
        titleString = inTitle;
        bodyString = inBody;
        OkResponse = inOkResponse;
        okLabel = inOkLabel;
        isloginCreating = false;
        loadingImage.SetActive(false);
        // Every new setup starts in editable username mode.
        AutoCreateLogin(RG_Async.RG_AsyncMultiplayer.RG_Login_Type.UserName);
    } 

    public void AutoCreateLogin(RG_Async.RG_AsyncMultiplayer.RG_Login_Type plogintype)
    {
        if (isloginCreating == true)
        {
            return;
        }

        if (plogintype == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
        {
            m_UsernameField.text = FacebookController.Instance.DisplayName();
            // `CreateBtnClicked` is passed as the callback for the account link.
            AsyncController.Instance.TryLinkFBAccount(CreateBtnClicked);
            loadingImage.SetActive(true);
        }
        else if (plogintype == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Google)
        {
        }
        else if (plogintype == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.UserName)
        {
            m_UsernameField.interactable = true;
            loadingImage.SetActive(false);
        }
        // The mode is stored even for Google, which changes nothing else on screen.
        logintype = plogintype;
    }

    public void SetLoginUserInfo(bool iseditable, string username)
    {
        m_UsernameField.interactable = iseditable;
        m_UsernameField.text = username;
    }

    public void SetSocialLoginUserInfo(bool iseditable,string username)
    {
        m_UsernameField.interactable = iseditable;
        m_UsernameField.text = username;
        isloginCreating = false;
        loadingImage.SetActive(true);
    }

    public void changeTextListener()
    {
        // Facebook and Google names are not validated while typing.
        if (logintype != RG_Async.RG_AsyncMultiplayer.RG_Login_Type.UserName)
        {
            return;
        }

		if ( !IsSpecialCharacterExists(m_UsernameField.text) )
		{
			m_UsernameField.textComponent.color = UnityEngine.Color.white;
			m_BodyText.text = bodyString;
			errorimage.SetActive(false);
            InteractingButtonState(m_BtnOK, true);
            // The special-character check comes first. A clean name over 16 characters still shows
            // the maximum-length error, and passing `false` disables the OK button.
            if (m_UsernameField.text.Length > maximumCharacters)
            {
                SetExistPopupInformation(m_UsernameField.text, ScriptLocalization.Get("key_Maximum") + maximumCharacters + ScriptLocalization.Get("key_Charactersallowed"), false);
            }
		} else {
			m_UsernameField.textComponent.color = UnityEngine.Color.red;
			errorimage.SetActive(true);
            m_BodyText.text = ScriptLocalization.Get("key_Specialcharacter");
            InteractingButtonState(m_BtnOK, false);
        }
		
    }

    public void SetExistPopupInformation(string errorText, string bodytext,bool interaction = true)
    {
        loadingImage.SetActive(false);
        m_UsernameField.textComponent.color = UnityEngine.Color.red;
        m_BodyText.text = bodytext;
        errorimage.SetActive(true);
        m_OkText.text = "CREATE";
        InteractingButtonState(m_BtnOK, interaction);
        // The flag is cleared before `AutoCreateLogin` is called, because that method returns
        // early while it is still true and the field would then stay locked.
        isloginCreating = false;
        AutoCreateLogin(RG_Async.RG_AsyncMultiplayer.RG_Login_Type.UserName);
    }

    /// <summary>
    /// In Facebook mode the Facebook display name replaces the name passed in; otherwise the
    /// argument is returned unchanged.
    /// </summary>
    string GetDisplayName(string displayname)
    {
        if (logintype == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
        {
            return FacebookController.Instance.DisplayName();
        }
        return displayname;
    }

    private bool IsSpecialCharacterExists(string username)
    {
        // A space is in the set too, so any name containing a space counts as invalid.
        char[] specialCharacters = "~`!@#$%^&*()-+=][{};:\"\\|?/>< ".ToCharArray();
		foreach(var item in specialCharacters)
		{
			if ( username.Contains(string.Empty + item))
			{
				return true;
			}
		}
		return false;
    }

    public void ButtonClickGooglePlus()
    {
        if (SingletonManager<TutorialManager>.Get != null)
        {
            RGAEvent eventBean = new RGAEvent();
            eventBean.EventName = "FTUE_PVP";
            eventBean.Param_0 = "Login_Screen";
            eventBean.Param_1 = "Gplus";
            eventBean.SendEvent();
        }
    }
    public void ButtonClickFaceBook()
    {
        if (SingletonManager<TutorialManager>.Get != null)
        {
            RGAEvent eventBean = new RGAEvent();
            eventBean.EventName = "FTUE_PVP";
            eventBean.Param_0 = "Login_Screen";
            eventBean.Param_1 = "Facebook";
            eventBean.SendEvent();
        }
        AsyncController.Instance.TryLinkFBAccount(CreateBtnClicked);
    }

    void GooglePlusCallback(bool success)
    {

    }

    void FacebookCallback(bool success)
    {
        // Switches to Facebook mode only when the call succeeded and a user is logged in.
        if (success == true && FacebookController.Instance.IsUserLoggedIn())
        {
            AutoCreateLogin(RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook);
        }
    }
    public void SetAlreadylinedLoginType(RG_Async.RG_AsyncMultiplayer.RG_Login_Type type)
    {
        // Sets the mode directly, so the `isloginCreating` guard in `AutoCreateLogin` does not
        // apply here.
        logintype = type;
        if (logintype == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Google)
        {
        }
        else if (logintype == RG_Async.RG_AsyncMultiplayer.RG_Login_Type.Facebook)
        {
            m_UsernameField.text = FacebookController.Instance.DisplayName();
            loadingImage.SetActive(true);
            // For Facebook the name is submitted at once, with no user input.
            CreateBtnClicked();
        }
       
    }

    public void InteractingButtonState(Button btn, bool interactable)
    {
        btn.interactable = interactable;
        // Expects the button's label as a `Text` on its first child. A button with no children
        // would make `GetChild(0)` throw.
        Text text = btn.gameObject.transform.GetChild(0).GetComponent<Text>();
        if (text != null)
        {
            Color color = text.color;
            // A disabled button's label is drawn at half opacity; an enabled one at full opacity.
            color.a = interactable ? 1f : 0.5f;
            text.color = color;
        }
    }
}
