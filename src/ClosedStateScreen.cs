/*
 * Handles clicks in this UI state: a message click switches the parent manager to the inbox-open
 * state.
 */
using UnityEngine;

public class ClosedStateScreen : BaseUIController {

	public void OnClickButton() {
		Debug.Log ("CLAIM BUTTON CLICKED");

	}

	public void OnMessageClicked() {
		Debug.Log ("MESSAGE CLICKED, OPEN REWARD SCREEN STATE");
		this.ParentManager.SwitchState("InboxOpenStateScreen");
	}


}
