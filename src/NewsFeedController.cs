/*
 * Builds a scrollable set of two-sided news cards and routes their call-to-action buttons to game
 * screens. NewsFeedManager passes downloaded entries to Initialize, which keeps the list and
 * clones the NewsFeedUIItem template once per entry, parsing each entry's CallOfAction JSON string
 * into a CallToActionNewsFeed. Each card starts front side up; while it rotates, the card calls
 * RightSideUp or FlipSideUp at its edge-on angles, and those swap which images, button and text
 * are visible and show or hide the page pips. The m_isRightSideUp flag is shared by all cards and
 * records the last face shown on any of them.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using ZalreLia;

/// <summary>
/// Target type that each news entry's CallOfAction string is parsed into; m_callType picks the
/// branch in OnClickCallToActionBtn, and m_linkURL is read only for URLLink.
/// </summary>
public class CallToActionNewsFeed
{
	public string m_callToActionText;
	public TypeInfoScript.eCallType m_callType;
	public string m_linkURL;
}

public class NewsFeedController : MonoBehaviour {

	List<NewsFeed> m_newsList;
	public NewsFeedUIItem m_newsUIItem;
	public GameObject m_parentContentPanel;
	public PipController m_pipController;
	public bool m_isRightSideUp;

	// Use this for initialization
	void Start () {
		m_isRightSideUp = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Initialize (List<NewsFeed> a_newsList){
		//Computation of call to action json
		CallToActionNewsFeed m_testCallOfAction = new CallToActionNewsFeed();
		m_testCallOfAction.m_callToActionText = "Hey ajsdhasgcgchjbc";
		m_testCallOfAction.m_callType = TypeInfoScript.eCallType.Campaign;
		m_testCallOfAction.m_linkURL = "https://www.game.example";
		Debug.Log (DataSaveUtility.Instance.ToJson (m_testCallOfAction));

		m_newsList = new List<NewsFeed> ();
		// Keeps the caller's list by reference; PopulateNewsFeed and RightSideUp read its Count.
		m_newsList = a_newsList;
		PopulateNewsFeed ();
	}

	/// <summary>
	/// Never removes earlier cards, so each Initialize call adds another full set under the content
	/// panel.
	/// </summary>
	void PopulateNewsFeed (){
		for (int i = 0; i < m_newsList.Count; i++) {
			NewsFeedUIItem m_item = new NewsFeedUIItem ();
			m_item = Instantiate (m_newsUIItem) as NewsFeedUIItem;
			// The clone copies the template's scale and local position, and SetParent with
			// worldPositionStays false then keeps those local values under the content panel.
			m_item.gameObject.GetComponent<RectTransform> ().localScale = m_newsUIItem.gameObject.GetComponent<RectTransform> ().localScale;
			m_item.gameObject.GetComponent<RectTransform> ().localPosition = m_newsUIItem.gameObject.GetComponent<RectTransform> ().localPosition;
			m_item.transform.SetParent (m_parentContentPanel.transform, false);
			m_item.gameObject.SetActive (true);

			//Check and apply call to action

			Debug.Log (m_newsList [i].CallOfAction);
			// The parsed object is used straight away for the button label and is stored on the
			// card so OnClickBtn can pass it back later.
			CallToActionNewsFeed m_callToActionItem = SetupCallToAction (m_newsList [i].CallOfAction);
			m_item.m_callToAction = m_callToActionItem;
			m_item.m_callToActionText.text = m_callToActionItem.m_callToActionText;
			m_item.m_firstImage.texture = m_newsList [i].TexturePreview;
			m_item.m_flipImage.texture = m_newsList [i].TextureBanner;
			m_item.m_controller = this;
			// Close cards relabel the Text inside their button as "Done".
			if (m_callToActionItem.m_callType == TypeInfoScript.eCallType.Close) {
				m_item.m_button.GetComponentInChildren<UnityEngine.UI.Text> ().text = "Done";
			}
			// Runs once per card, so the pips are rebuilt with the same count each time; for three
			// entries SetUpPips(3) is called three times.
			RightSideUp	(m_item);
		}
	}

	CallToActionNewsFeed SetupCallToAction (string a_callToAction){
		// Parse the call to action
		return DataSaveUtility.Instance.Create<CallToActionNewsFeed> (a_callToAction);
	}

	/// <summary>
	/// Front face: shows the preview texture and hides the banner, button and call-to-action text,
	/// then turns the pips back on; scrolling on the RolloutGroup is enabled only when there are
	/// two or more entries.
	/// </summary>
	public void RightSideUp (NewsFeedUIItem a_uiItem){
		m_isRightSideUp = true;
		Debug.Log (a_uiItem.m_callToActionText.text);
		a_uiItem.m_firstImage.gameObject.SetActive (true);
		a_uiItem.m_flipImage.gameObject.SetActive (false);
		a_uiItem.m_button.gameObject.SetActive (false);
		a_uiItem.m_callToActionText.gameObject.SetActive (false);
		m_pipController.gameObject.SetActive (true);
		m_pipController.SetUpPips (m_newsList.Count);
		m_parentContentPanel.GetComponent<RolloutGroup> ().scroll = (m_newsList.Count > 1) ? true : false;
	}

	/// <summary>
	/// Back face: shows the banner with its button and text and hides the pips, leaving the scroll
	/// setting as it was.
	/// </summary>
	public void FlipSideUp (NewsFeedUIItem a_uiItem){
		m_isRightSideUp = false;
		Debug.Log (a_uiItem.m_callToActionText.text);
		a_uiItem.m_firstImage.gameObject.SetActive (false);
		a_uiItem.m_button.gameObject.SetActive (true);
		a_uiItem.m_flipImage.gameObject.SetActive (true);
		a_uiItem.m_callToActionText.gameObject.SetActive (true);
		m_pipController.gameObject.SetActive (false);
	}

	public void OnFocus (GameObject _gameObj){
		
	}

	/// <summary>
	/// When a card leaves focus while the last face shown is the back, OnClick starts its rotation
	/// so it turns back to the front.
	/// </summary>
	public void SpecificOutOfFocus (GameObject _gameObj){
		Debug.Log (_gameObj.GetComponent<NewsFeedUIItem> ().m_callToActionText.text);
		if (!m_isRightSideUp) {
			_gameObj.GetComponent<NewsFeedUIItem> ().OnClick ();
		}
	}

	public void ImageRoller (){

	}

	public void CallToAction (){

	}

	/// <summary>
	/// Dispatches on the parsed call type. Screen changes go through the Mainscript on the
	/// GameObject named "Canvas", so that object and component have to exist when the button is
	/// pressed.
	/// </summary>
	public void OnClickCallToActionBtn (CallToActionNewsFeed a_callToAction, NewsFeedUIItem a_uiItem)
	{
		Debug.Log ("In controller c2a btn function");
		Mainscript m_mainScript = GameObject.Find ("Canvas").GetComponent<Mainscript> ();
		Debug.Log (m_mainScript.name);
		switch (a_callToAction.m_callType) {
		case TypeInfoScript.eCallType.Campaign:
			m_mainScript.SwitchState ("UGUIMapScreen", true, true, false);
			Debug.Log ("0");
			DestructionMayhemAndMadness ();
			break;
		case TypeInfoScript.eCallType.CampaignWithPvp:
			m_mainScript.SwitchState ("UGUIMapScreen", true, true, false);
			// The PvP panel opens on top of the map only if the player is level 3 or higher and
			// IsPvpFtueVisited is set, and either no TutorialManager exists or its state is at or
			// past PVE_ENDS; otherwise the player stays on the map.
			if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level >= 3 && SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsPvpFtueVisited) {
				if (SingletonManager<TutorialManager>.Get == null || (SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState () >= TutorialManager.TutorialState.PVE_ENDS)) {
					GameObject.Find ("UGUIMapScreen").GetComponent<MapScreen> ().SwitchState ("UGUIPVPScreenPanel", true, true, false);
				}
			}
			Debug.Log ("1");
			break;
		case TypeInfoScript.eCallType.Store:
			m_mainScript.SwitchState ("UIGUIStoreScreen", true, true, false);
			Debug.Log ("2");
			break;
		case TypeInfoScript.eCallType.Base:
			m_mainScript.SwitchState ("UGUIPlayerBase(New)", true, true, false);
			Debug.Log ("3");
			break;
		case TypeInfoScript.eCallType.Inbox:
			PopupController.Instance.ActivatePopup("InboxClosedPopup", null, SlideFrom.RIGHTSIDE);
			Debug.Log ("4");
			break;
		case TypeInfoScript.eCallType.Settings:
			PopupController.Instance.ActivatePopup("SettingsPopup", null, SlideFrom.RIGHTSIDE);
			Debug.Log ("5");
			break;
		case TypeInfoScript.eCallType.Weapons:
			m_mainScript.SwitchState ("UIGUIStoreScreen", true, true, false);
			// Store tabs are chosen by index before navigating: Vehicles 0, Weapons 1, Consumables
			// 2, Packs 3, Gacha 4.
			GameObject.Find("UIGUIStoreScreen").GetComponent<StoreScreen>().m_uiManagerRef.m_selectedIndex  = 1;
			GameObject.Find("UIGUIStoreScreen").GetComponent<StoreScreen>().SwitchState("StoreNavigationScreen", true);
			break;
		case TypeInfoScript.eCallType.Vehicles:
			m_mainScript.SwitchState ("UIGUIStoreScreen", true, true, false);
			GameObject.Find("UIGUIStoreScreen").GetComponent<StoreScreen>().m_uiManagerRef.m_selectedIndex = 0;
			GameObject.Find("UIGUIStoreScreen").GetComponent<StoreScreen>().SwitchState("StoreNavigationScreen", true);
			break;
		case TypeInfoScript.eCallType.Consumables:
			m_mainScript.SwitchState ("UIGUIStoreScreen", true, true, false);
			GameObject.Find("UIGUIStoreScreen").GetComponent<StoreScreen>().m_uiManagerRef.m_selectedIndex = 2;
			GameObject.Find("UIGUIStoreScreen").GetComponent<StoreScreen>().SwitchState("StoreNavigationScreen", true);
			break;
		case TypeInfoScript.eCallType.Gacha:
			m_mainScript.SwitchState ("UIGUIStoreScreen", true, true, false);
			GameObject.Find("UIGUIStoreScreen").GetComponent<StoreScreen>().m_uiManagerRef.m_selectedIndex = 4;
			GameObject.Find("UIGUIStoreScreen").GetComponent<StoreScreen>().SwitchState("StoreNavigationScreen", true);
			break;
		case TypeInfoScript.eCallType.Packs:
			m_mainScript.SwitchState ("UIGUIStoreScreen", true, true, false);
			GameObject.Find("UIGUIStoreScreen").GetComponent<StoreScreen>().m_uiManagerRef.m_selectedIndex = 3;
			GameObject.Find("UIGUIStoreScreen").GetComponent<StoreScreen>().SwitchState("StoreNavigationScreen", true);
			break;
		case TypeInfoScript.eCallType.URLLink:
			Application.OpenURL (a_callToAction.m_linkURL);
			break;
		//Same as close
		case TypeInfoScript.eCallType.Home:
			a_uiItem.m_shouldFlip = true;
			break;
		case TypeInfoScript.eCallType.Close:
			a_uiItem.m_shouldFlip = true;
			break;
		// Any call type not listed above ends here with log output only.
		default:
			Debug.Log ("Incorrect JSON");
			Debug.Log ("14");
			break;
		}
	}

	public void DestructionMayhemAndMadness() {
	}
}
