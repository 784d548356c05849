/*
 * Holds the widgets of the redeemed-reward popup, which RedeemController fills in; Done closes it
 * through PopupController.
 */
using UnityEngine;
using Utils;
using I2.Loc;
using UnityEngine.UI;

public class RedeemedPopupController : PopUp
{
    public GameObject m_reward;
    public Text m_centreText;
    public Text m_count;
    public Text m_name;
    public Text m_threat;
    public Button m_doneButton;

    public void OnDoneButtonClicked()
    {
        PopupController.Instance.DeactivatePopup();
    }

}
