/*
 * Steps a scrollbar through a tutorial view in quarter steps between 0 and 1, and hides the whole
 * object when Done is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class FTUEScrollhandler : MonoBehaviour {

	public ScrollRect m_scroll;
	public GameObject  m_gridObject;

	public Scrollbar  m_scrollbar;
	// Use this for initialization
	void Start () {
		m_scrollbar.value = 0.0f;
	}
	
	
	void OnEnable()
	{

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnSliderChange(Vector2 _sliderVal)
	{

	}

	public void OnNext()
	{
		if(m_scrollbar.value < 1.0f)
		{
			m_scrollbar.value += 0.25f;
		}
	}

	public void OnPrevious()
	{
		if(m_scrollbar.value > 0.0f)
		{
			m_scrollbar.value -= 0.25f;
		}
	}

	public void OnDone()
	{
		gameObject.SetActive(false);
	}
}
