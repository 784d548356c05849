/*
 * Two-button confirmation popup. A caller sets the title, body and button labels and passes Yes
 * and No actions. Clicking either button runs its action, then clears both.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class SimpleYesNoPopup : PopUp 
{
	public Text title;
	public Image TitleImg;
	public Text bodyMessage;
	public Text noResponseTxt;
	public Text yesResponseTxt;

	private System.Action yesResponse;
	private System.Action noResponse;

	private string titleString;
	private string bodyString;
	private string noLabel;
	private string yesLabel;

	private bool isbackbuttonNoResponse = false;

	public void YesBtnClicked()
	{
		if (yesResponse != null)
		{
			yesResponse.Invoke ();
		}

		Reset ();
	}

	public void NoBtnClicked()
	{
		if (noResponse != null)
		{
			noResponse.Invoke ();
		}

		Reset ();
	}

	/// <summary>
	/// Each string is looked up with ScriptLocalization.Get, so callers pass localization terms.
	/// The title image is shown only when the resolved title is empty.
	/// </summary>
	public void SetPopUpInformation(string inTitle, string inBody, System.Action inYesResponse, System.Action inNoResponse = null, string inNoLabel = "", string inYesLabel = "")
	{
		title.text = ScriptLocalization.Get(inTitle);
		if(title.text == string.Empty)
			TitleImg.gameObject.SetActive(true);
		else
			TitleImg.gameObject.SetActive(false);
		bodyMessage.text = ScriptLocalization.Get(inBody);
		yesResponse = inYesResponse;
		noResponse = inNoResponse;
		noResponseTxt.text = ScriptLocalization.Get(inNoLabel);
		yesResponseTxt.text = ScriptLocalization.Get(inYesLabel);
	}

	/// <summary>
	/// Uses the text as given and arms OnDestroy. If the popup is destroyed while a No action is
	/// still set, that action runs.
	/// </summary>
	public void SetPopUpInformationwithoutlocalize(string inTitle, string inBody, System.Action inYesResponse, System.Action inNoResponse = null, string inNoLabel = "", string inYesLabel = "")
	{
		title.text = inTitle;

		if(title.text == string.Empty)
			TitleImg.gameObject.SetActive(true);
		else
			TitleImg.gameObject.SetActive(false);
		
		bodyMessage.text =inBody;
		yesResponse = inYesResponse;
		noResponse = inNoResponse;
		noResponseTxt.text = inNoLabel;
		yesResponseTxt.text = inYesLabel;
		isbackbuttonNoResponse = true;
	}

	/// <summary>
	/// Clearing both actions after a click keeps OnDestroy from running the No action a second
	/// time.
	/// </summary>
	public void Reset()
	{
		yesResponse = null;
		noResponse = null;
	}

	private void OnDestroy()
	{
		if(isbackbuttonNoResponse)
		{
			if (noResponse != null)
			{
				noResponse.Invoke ();
			}
		}
	}
}
