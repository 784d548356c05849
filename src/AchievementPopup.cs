/*
 * Shows a popup whose title and body come either from localization keys or from raw strings. Each
 * close path closes the popup. CloseCurrentPopup plays the close sound and asks PopupController to
 * deactivate it, while ClosePop runs the OnBackKey callback first and then Close.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class AchievementPopup : PopUp
{
    
    public Text m_titleForPopup;
    public Text m_contentForPopup;

    /// <summary>
    /// Both arguments are localization keys, looked up through ScriptLocalization; use
    /// SetPopupInfoWithString for text that is already final.
    /// </summary>
    public void SetPopupInfo(string _titleTextKey, string _contentTextKey)
    { 
        m_titleForPopup.text = ScriptLocalization.Get(_titleTextKey);
        m_contentForPopup.text = ScriptLocalization.Get(_contentTextKey);
    }

    public void SetPopupInfoWithString(string _titleText, string _contentText)
    {
        m_titleForPopup.text = _titleText;
        m_contentForPopup.text = _contentText;
    }
   
    public void CloseCurrentPopup()
    {
        AudioController.Instance.PlayUISound("close");
        PopupController.Instance.DeactivatePopup();
    }

    /// <summary>
    /// The _ob argument is not used. A registered back-key handler runs before Close.
    /// </summary>
    public void ClosePop(GameObject _ob)
    {
        if (OnBackKey != null)
        {
            OnBackKey();
        }
        Close();
    }

    public void ShowAchievements()
    {

    }
    /// <summary>
    /// Only closes the popup, with the close sound, through CloseCurrentPopup.
    /// </summary>
    public void LogoutFromPlay()
    {
        CloseCurrentPopup();
    }
    void OnApplicationFocus(bool _focus)
    {

    }
	void Update () {
	
	}
}
