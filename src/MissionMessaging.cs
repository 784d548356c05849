/*
 * Shows HUD messages from MessageManagerScript on a FadeingOut object, subscribing in Start and
 * unsubscribing in OnDestroy so a destroyed instance gets no callbacks.
 */
using UnityEngine;
using I2.Loc;

public class MissionMessaging : MonoBehaviour {

	public FadeingOut m_MissionMessagingObj;
	// Use this for initialization
	void Start () {
		MessageManagerScript.SendHUDMessage += HudMsgRecieved;
	
	}

	void OnDestroy() {
		MessageManagerScript.SendHUDMessage -= HudMsgRecieved;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void HudMsgRecieved(string msg, float priority)
	{
		// Only a strictly higher priority than the object's m_priorityofMsg is shown; an equal
		// priority is dropped.
		if(m_MissionMessagingObj.m_priorityofMsg < priority)
		{
			m_MissionMessagingObj.gameObject.SetActive(true);
			m_MissionMessagingObj.ShowMessage(msg, priority);

		}
	}

}
