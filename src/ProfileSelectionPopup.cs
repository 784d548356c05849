/*
 * Lists saved login profiles as buttons and loads the one chosen by user name through
 * AsyncController. SetPopUpInformation must run before Start, because Start reads the stored
 * title, body and items. Start builds one scroll entry per login.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using RG_Async;

public class ProfileSelectionPopup : PopUp
{
	public Text title;
	public Text bodyMessage;
	public Text OkayText;
	public CreateScrollList scrollList;
	System.Action OkResponse;
	string titleString;
	string bodyString;
	string okLabel;
	List<RG_Login> items;

	void Start () 
	{
		title.text = titleString;
		bodyMessage.text = bodyString;
		// The list is replaced on each Start; every entry shows a login's user name and uses
		// ProfileSelected as its click handler.
		scrollList.itemList = new List<TemplateBtnDynamicElements>();

        for (int i = 0; i < items.Count; i++)
        {
			TemplateBtnDynamicElements dynamicObject = new TemplateBtnDynamicElements();
			dynamicObject.m_btnChildText = items[i].userName;
            dynamicObject.buttonClickMethod+=ProfileSelected;
			scrollList.itemList.Add(dynamicObject);
        }
	}

    void ProfileSelected(string username)
    {
        AudioController.Instance.PlayUISound("button_click", false);

        AsyncController.Instance.LoadProfile(RG_Async.RG_AsyncMultiplayer.RG_Login_Type.UserName, username);
    }

	void Update ()
	{
	
	}

	/// <summary>
	/// Invokes the optional OkResponse callback; with none set, it only plays the click sound.
	/// </summary>
	public void NoBtnClicked()
	{
		AudioController.Instance.PlayUISound("button_click", false);
		if(OkResponse!= null)
		{
			OkResponse();
		}
	}

	public void SetPopUpInformation(string inTitle, string inBody, List<RG_Login> itemList, System.Action inOkResponse = null, string inOkLabel = "")
	{
		titleString 	= inTitle;
		bodyString 		= inBody;
		OkResponse 		= inOkResponse;
		okLabel 		= inOkLabel;
        items           = itemList;
	}
}
