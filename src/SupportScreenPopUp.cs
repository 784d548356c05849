/*
 * Support popup whose buttons play the click sound and open the privacy, terms, support or forum
 * pages with Application.OpenURL. Only the forum button also deactivates the popup before opening
 * its page.
 */
using UnityEngine;

public class SupportScreenPopUp : DoneButtonPopup
{
    public void EventPrivacyPolicyBtnClicked()
    {
        AudioController.Instance.PlayUISound("button_click");
        Application.OpenURL("https://game.example/shadowstrike/policy.php");
    }

    public void EventTermsAndConsitionBtnClicked()
    {
        AudioController.Instance.PlayUISound("button_click");
        Application.OpenURL("https://game.example/shadowstrike/tandc.php");
    }

    public void EventTechSupportBtnClicked()
    {
        AudioController.Instance.PlayUISound("button_click");
        Application.OpenURL("https://game.example/shadowstrike/support.php");
    }
    
    public void EventForumBtnClicked()
    {
        AudioController.Instance.PlayUISound("button_click");
        PopupController.Instance.DeactivatePopup();
        Application.OpenURL("https://forum.example/#!forum/vcow5");
    }
}
