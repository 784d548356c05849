/*
 * Announces a finished upgrade with a localized message and an optional callback that runs when
 * the popup object is destroyed, not when its button is pressed.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using static TypeInfoScript;

public class PlayerBaseUpgradeCompletePopup : PopUp {
	
	
	public Text m_txtPopupHeader;
	public Text	m_txtPopupMsg;

	private Action CloseCallBack;


	// Use this for initialization
	void Start () {
		base.Start ();
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}
	
	private void ClosePop(GameObject _ob)
	{
		if (OnBackKey != null)
			OnBackKey ();
		Close();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		
		// The close callback fires on destruction, after the base cleanup.
		if (CloseCallBack != null)
			CloseCallBack();
	}
	
	public void CloseCurrentPopup(){
		AudioController.Instance.PlayUISound("button_click");
		PopupController.Instance.DeactivatePopup ();
		
	}

	public void SetPopupInfo(string upgradetype, string prop = "PLAYER BASE", Action action = null)
	{
		m_txtPopupHeader.text = I2.Loc.ScriptLocalization.Get("key_headerUpgradeComplete");
		string _popupmsg = I2.Loc.ScriptLocalization.Get("key_baseUpgradeCompleteMsg");
		Debug.LogError("Wupgradecompletemsg  " + _popupmsg);
		// %a becomes the upgrade type and %b becomes prop, which defaults to "PLAYER BASE", in
		// orange italics at size 50 on its own line.
		_popupmsg = _popupmsg.Replace("%a",upgradetype);
		_popupmsg = _popupmsg.Replace("%b","\n<i><size=50>"+SingletonManager<ColorManager>.Get.SetColor(SingletonManager<ColorManager>.Get.Orange_Color,prop)+" </size></i>\n");
		m_txtPopupMsg.text = _popupmsg;
		// An action passed here never replaces a callback already set, while SetCloseCallBack
		// always overwrites it.
		if (CloseCallBack == null)
			CloseCallBack = action;
	}
	
	public void SetCloseCallBack(Action closeAction)
	{
		CloseCallBack = closeAction;
	}

}
