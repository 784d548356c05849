/*
 * A PopUp with a title, subtitle, body and one OK button. SetPopUpInformation fills the texts and
 * stores the OK callback. SetWaitMethodInvoke clears the body while a delayed callback is pending.
 * SetPopUpButtonText later switches between the button and a text-plus-loading state and restores
 * the stored body text.
 */
using UnityEngine;
using System;
using I2.Loc;

public class OKPopup : PopUp
{
	public UnityEngine.UI.Text title;
	public UnityEngine.UI.Text subTitle;
	public UnityEngine.UI.Text bodyMessage;
	public UnityEngine.UI.Text OkayText;
	public UnityEngine.UI.Text textwithoutbutton;
	public UnityEngine.UI.Button OkayBtn;
	public GameObject loadingobj;
	
	
	System.Action OkResponse = null;
	
	string titleString;
	string subtitlestring;
	string bodyString;
	string okLabel;

	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// Despite its name this is the OK handler: it plays the click sound, then runs the stored
	/// callback if one was given.
	/// </summary>
	public void NoBtnClicked()
	{
		AudioController.Instance.PlayUISound("button_click", false);

		if(this.OkResponse != null)
			this.OkResponse();

	}
	
	public void SetPopUpInformation(string inTitle, string inBody, System.Action inOkResponse = null, string inOkLabel = "",string subtitlelabel="")
	{
		this.titleString = inTitle;
		this.bodyString = inBody;
		this.OkResponse = inOkResponse;
		this.okLabel = inOkLabel;
		this.subtitlestring = subtitlelabel;

		this.title.text = this.titleString;
		this.bodyMessage.text = this.bodyString;
		// A null or empty label falls back to the localized "key_ok" string.
		this.OkayText.text = string.IsNullOrEmpty(this.okLabel)?ScriptLocalization.Get ("key_ok"):this.okLabel;

		this.subTitle.text = this.subtitlestring;
	}

	System.Action invokecallBack=null;
	public void SetWaitMethodInvoke(System.Action waitmethod, float seconds)
	{
		bodyMessage.text = string.Empty;
		this.invokecallBack = waitmethod;
		// Invoke finds its target by method name, so renaming invoked stops the callback without
		// any compile error.
		Invoke ("invoked", seconds);
	}

	void invoked()
	{
		if (this.invokecallBack != null)
			this.invokecallBack ();
	}

	/// <summary>
	/// With interaction false the button is hidden, the text shows on its own and the loading
	/// object appears; true restores the button carrying the same text.
	/// </summary>
	public void SetPopUpButtonText(string text, bool interaction = true)
	{
		this.OkayBtn.interactable = interaction;
		this.OkayBtn.gameObject.SetActive (this.OkayBtn.interactable);

		this.textwithoutbutton.text = text;
		this.textwithoutbutton.gameObject.SetActive (!this.OkayBtn.interactable);

		this.OkayText.text = text;
		this.loadingobj.SetActive (!interaction);
		bodyMessage.text = this.bodyString;

	}

	public void SetLoading(bool active)
	{
		this.loadingobj.SetActive (active);	
	}

}
