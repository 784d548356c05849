/*
 * Holds the widgets of one HUD consumable slot and animates its circular reload bar from the three
 * hidden fields: m_ReloadingTime sets the length, m_startTime holds the elapsed time and
 * m_showReloading turns it on.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDConsumableContainer : MonoBehaviour 
{
	public GameObject m_ActiveCont;
	public Button m_ActiveSelBtn;
	public GameObject m_CirularProgressCont;
	public Image m_CirProgressbar;

	public Text m_CountValue;
	public Image m_CountInfinite;

	public Image m_ConsumableIcon;

	public Image m_bgimg;
	public Image m_bgcircle;

	[HideInInspector]
	public float m_startTime;
	[HideInInspector]
	public bool m_showReloading;
	[HideInInspector]
	public float m_ReloadingTime;


	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (m_showReloading)
		{
			m_startTime += Time.deltaTime;

			// Example: a 2 second reload at 0.5 seconds elapsed fills 0.25; once the elapsed time
			// reaches the reload time the flag clears and the bar keeps its last fill, just under
			// 1.
			if (m_startTime >= m_ReloadingTime)
			{
				m_showReloading = false;
				return;
			}

			m_CirProgressbar.fillAmount = m_startTime / m_ReloadingTime;
		}
	}
}
