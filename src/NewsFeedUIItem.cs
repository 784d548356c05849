/*
 * Drives the flip of one news card: OnClick sets m_shouldFlip, and Update then turns the card
 * about the vertical axis each frame, swaps faces through the controller at the edge-on angles,
 * and snaps to 0 or 180 degrees to stop.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Assertions.Must;
using UnityEngine.UI;

public class NewsFeedUIItem : MonoBehaviour {

	public RawImage m_firstImage;
	public RawImage m_flipImage;
	public CallToActionNewsFeed m_callToAction;
	public Text m_callToActionText;

	public bool m_shouldFlip;
	public float m_fSpeed;
	public float m_fAngle;

	private int m_flipPos;

	public Button m_button;

	public NewsFeedController m_controller;

	// Use this for initialization
	void Start () {
		m_shouldFlip = false;
		m_flipPos = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (m_shouldFlip) {
			Flip ();
		}
		CheckForFlipHandler ();
		FlipStopper ();

	}

	/// <summary>
	/// The step is stored in m_fAngle and reused as the tolerance of every angle check; with
	/// m_fSpeed 3 at 0.02 s per frame it is 6 degrees, so the stop at 180 accepts 173 to 187.
	/// </summary>
	public void Flip (){
		m_fAngle = Time.deltaTime * m_fSpeed * 100;
		this.transform.Rotate(Vector3.down, m_fAngle);
	}

	public void FlipStopper (){
		if (this.transform.eulerAngles.y > 179 - m_fAngle) {
			// m_flipPos returns to 0 only after crossing 90 or 270, so each half turn stops once:
			// from 0 the card passes 270 (back shown) and snaps at 180, and from 180 it passes 90
			// (front shown) and snaps at 0.
			if (this.transform.eulerAngles.y <= 181 + m_fAngle && m_flipPos == 0) {
				m_flipPos = 1;
				m_shouldFlip = false;
				Snapper (180);
			}
		}
		if (this.transform.eulerAngles.y > 359 - m_fAngle || this.transform.eulerAngles.y <= 1 + m_fAngle) {
			if (m_flipPos == 0) {
				m_flipPos = 1;
				m_shouldFlip = false;
				Snapper (0);
			}
		}
	}

	public void CheckForFlipHandler (){
		if (this.transform.eulerAngles.y >= 89 - m_fAngle) {
			if (this.transform.eulerAngles.y <= 91 + m_fAngle) {
				m_flipPos = 0;
				m_controller.RightSideUp (this);
			}
		}
		if (this.transform.eulerAngles.y >= 269 - m_fAngle) {
			if (this.transform.eulerAngles.y <= 271 + m_fAngle) {
				m_flipPos = 0;
				m_controller.FlipSideUp (this);
			}
		}
	}

	public void Snapper (float _degree){
		this.transform.eulerAngles = new Vector3 (0, _degree, 0);
	}

	public void FlipSideUp (){
		
	}

	public void RightSideUp (){
		
	}

	public void OnClick (){
		m_shouldFlip = true;
	}

	public void OnClickBtn (){
		Debug.Log ("C2a button clicked");
		m_controller.OnClickCallToActionBtn (m_callToAction, this);
	}

}
