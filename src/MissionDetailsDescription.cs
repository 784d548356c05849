/*
 * Fills a mission details panel with the localized name, brief and type image of the globally
 * selected mission each time it is enabled, after resetting the animation flags and timer, and can
 * later deactivate the panel once a fade delay passes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using I2.Loc;

[System.Serializable]
public class MissionIconsData
{
	public eMissionType m_MissionType;
	public Sprite m_MissionImage;
}

public class MissionDetailsDescription : MonoBehaviour {

	public Text m_missionType;
	public float m_delayInAnimStart=1.0f;
	private float m_infoLerpTime = 0.0f;
	public CanvasGroup m_prefabCanvasGrp;
	public float m_fadeDuration=1.0f;
	public Sprite m_defaultNPCImage;
	public Text m_missionBrief;
	public Text m_missionName;
	public Text m_missionDescription;
	public Image m_missionImage;
	public List<MissionIconsData> m_MissionIconData=new List<MissionIconsData>();
	bool m_infoStart = false;
	bool m_endAnimStart= false;

	// Use this for initialization
	void OnEnable ()
	{
		m_endAnimStart = false;
		m_infoStart = false;
		m_infoLerpTime = 0.0f;

		m_missionBrief.text = ScriptLocalization.Get (GlobalManager.Get.m_CurrentSelectedMission.Name);
		m_missionImage.enabled = true;
		m_missionDescription.text = ScriptLocalization.Get (GlobalManager.Get.m_CurrentSelectedMission.MissionBrief);


		// Find returns the first entry whose type matches, or null, so with no match the image
		// keeps whatever sprite it already had.
		MissionIconsData m_icon= m_MissionIconData.Find (x => x.m_MissionType == GlobalManager.Get.m_CurrentSelectedMission.MissionType);
		if (m_icon != null) {
			m_missionImage.sprite=m_icon.m_MissionImage;
		
		}
		// Resizes the image to its sprite's own pixel size, so the layout follows each icon.
		m_missionImage.SetNativeSize();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	IEnumerator StartFadeAnim()
	{
		yield return new WaitForSeconds(m_delayInAnimStart);
		m_endAnimStart = false;
		m_infoStart = true;

	}

	/// <summary>
	/// Run through StartCoroutine; the panel stays fully opaque and is deactivated only after
	/// m_fadeDuration seconds.
	/// </summary>
	public IEnumerator StartEndFadeAnim()
	{
		m_infoStart = false;
		m_infoLerpTime = 0.0f;
		m_prefabCanvasGrp.alpha=1.0f;
		m_endAnimStart=true;
		yield return new WaitForSeconds(m_fadeDuration);
		gameObject.SetActive (false);
		
	}
}
