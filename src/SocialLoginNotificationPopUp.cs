/*
 * Offers Facebook account linking and reports closing through one stored callback. SetPopUpInfo
 * stores the callback, and both ClosePopUp and OnDisable invoke it and then clear it, so it fires
 * at most once per SetPopUpInfo. A Facebook press shows the loading object until the success
 * callback hides it and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using ZalreLia;

public class SocialLoginNotificationPopUp : PopUp
{
    public GameObject m_btnFB;
    public GameObject m_btngplus;
    public GameObject loading;

    System.Action closeCallback;
    public override void OnEnable()
    {
        base.OnEnable();
        loading.SetActive(false);
        // Subscribed here and removed in OnDisable, so the handler is attached only while the
        // popup is enabled.
        AsyncController.OnNetworkEventTrigger += NetworkIssueHandler;
    }

    void NetworkIssueHandler(NETWORK_SERVER_STATUS status)
    {
    }

    public void SetPopUpInfo(System.Action closeCallback)
    {
        this.closeCallback = closeCallback;
    }
    //this should only be a proceed calback with no info on google plus or facebook login failure or success
    public void ClosePopUp()
    {
        PopupController.Instance.DeactivatePopup();
        if (closeCallback != null)
        {
            closeCallback();
            // Clearing it after the call stops OnDisable from running it a second time.
            closeCallback = null;
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        AsyncController.OnNetworkEventTrigger -= NetworkIssueHandler;
        if (closeCallback != null)
        {
            closeCallback();
            closeCallback = null;
        }
    }

    public void ButtonClickGooglePlus()
    {
    }

    public void ButtonClickFaceBook()
    {
        AsyncController.Instance.TryLinkFBAccount(FacebookLinkSuccessCallback);
        loading.SetActive(true);
    }

    void GooglePlusCallback()
    {
        loading.SetActive(false);
    }

    void FacebookLinkSuccessCallback()
    {
        loading.SetActive(false);
        ClosePopUp();
    }
    
}
