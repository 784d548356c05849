/*
 * Popup whose okay button closes the active popup through PopupController.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GrindAndTBBUnlockedPopup : PopUp {


	public void OkayBtnClicked()
	{
		PopupController.Instance.DeactivatePopup ();
	}

}
