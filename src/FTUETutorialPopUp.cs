/*
 * Shows tutorial speech popups: a character image on the left or right with an optional help
 * image, an information box anchored and sized on screen, and a message typed out by a DOTween
 * text animation with a typing sound. Both SetPopupInfo overloads localize the text, lay out the
 * box and end in PlayText, which restarts the text tween and hands it the completion callback. The
 * explicit overload takes its layout from parameters, while the section overload reads pivots from
 * the TutorialSection and position, size and tap-to-continue from TutorialManager's current step.
 * OnEnable caches the box's RectTransform, so it must run before either overload.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class FTUETutorialPopUp : PopUp
{
	public DOTweenAnimation m_textAnim;
	public Image m_PowerRatingArrow;
	public Image rightCharacterImage;
	public Image rightCharacterHelpImage;
	public Image leftCharacterImage;
	public Image leftCharacterHelpImage;
	public Text MessageText;
	public Text TapToContinueText;
	public Text DownloadMessageText;
	public GameObject m_InformationContainer;
	public GameObject m_InformationContainer1;
	public GameObject m_InformationContainer2;
	public GameObject m_TapToSkipIntro;
	public RectTransform RectanglehighlightObj;
	public RectTransform CirclehighlightObj;
	public DOTweenAnimation animationtweenImage;
	public DOTweenAnimation animationtweenText;
	public GameObject DeviceHoldInformation;

	public AudioSource m_typeTextClip;

	/// <summary>
	/// Set by the section overload and read by TypeText to decide on auto-hide.
	/// </summary>
	private TutorialManager.TutorialSection currentSelected;
	/// <summary>
	/// Looked up by tag on the first SetPopupInfo call and kept afterwards.
	/// </summary>
	private GameObject m_CanvasRef;
	private RectTransform m_InfoContainerRect;
	char[] characters;
	public override void Start ()
	{
		base.Start ();
		TapToContinueText.text = I2.Loc.ScriptLocalization.Get ("key_tap_to_continue");
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
		m_InfoContainerRect = m_InformationContainer.GetComponent<RectTransform> ();
	}

	public override void OnDisable ()
	{
		base.OnDisable ();
	}

	public override void OnDestroy ()
	{
		base.OnDestroy ();
	}

	public void SetPopupInfo (string text, TweenCallback CompleteCallBack = null, bool isTapToContinue = false, TutorialManager.TutorialSection.XPivot m_InfoBoxPivotX = TutorialManager.TutorialSection.XPivot.CENTER,
		TutorialManager.TutorialSection.YPivot m_InfoBoxPivotY = TutorialManager.TutorialSection.YPivot.MIDDLE, Vector2 position = new Vector2 (), Vector2 size = new Vector2 (), bool showCharacterOnRight = true)
	{
		if (m_CanvasRef == null) {
			m_CanvasRef = GameObject.FindGameObjectWithTag ("Canvas");
		}


		string tempText = string.Empty;
		tempText = I2.Loc.ScriptLocalization.Get (text);

		// Reparents the rectangle highlight under this popup on every call, wherever it was
		// attached before.
		RectanglehighlightObj.parent = this.transform;

		if (showCharacterOnRight) {
			rightCharacterImage.gameObject.SetActive (true);
			leftCharacterImage.gameObject.SetActive (false);

			ImageFadeEffect (rightCharacterImage);

			// Even in this overload, help image visibility comes from TutorialManager's current
			// step, not from a parameter.
			if (SingletonManager<TutorialManager>.Get.GetCurrentStep ().helpImage != null)
				rightCharacterHelpImage.gameObject.SetActive (true);
			else
				rightCharacterHelpImage.gameObject.SetActive (false);
		} else {
			rightCharacterImage.gameObject.SetActive (false);
			leftCharacterImage.gameObject.SetActive (true);

			ImageFadeEffect (leftCharacterImage);

			if (SingletonManager<TutorialManager>.Get.GetCurrentStep ().helpImage != null)
				leftCharacterHelpImage.gameObject.SetActive (true);
			else
				leftCharacterHelpImage.gameObject.SetActive (false);
		}	

		// Cancels any coroutine this component has running before the new message is laid out.
		StopAllCoroutines ();
		// Empty localized text hides the box, but PlayText still runs below, so the callback is
		// invoked at once.
		if (string.IsNullOrEmpty (tempText)) {
			m_InformationContainer.SetActive (false);
		} else {
			TapToContinueText.gameObject.SetActive (isTapToContinue);
			RectTransform infotransform = m_InfoContainerRect;
			// Each pivot's enum value times 0.5 becomes the anchor, so values 0, 1 and 2 give 0,
			// 0.5 and 1; both anchors get the same point, so anchoredPosition is an offset from it
			// and sizeDelta is the full box size.
			Vector2 tempvector =  new Vector2 ((int)m_InfoBoxPivotX * 0.5f, (int)m_InfoBoxPivotY * 0.5f);
			m_InfoContainerRect.anchorMin=tempvector;
			infotransform.anchorMax=tempvector;

			m_InfoContainerRect.anchoredPosition = position;
			m_InfoContainerRect.sizeDelta = size;

			m_InformationContainer.SetActive (true);
		}
			
		PlayText (MessageText, tempText, SingletonManager<TutorialManager>.Get.GetCurrentStep ().textPlayDuration, CompleteCallBack);
	}

	public void SetPopupInfo (TutorialManager.TutorialSection tutorialsection, TweenCallback CompleteCallBack = null)
	{
		if (m_CanvasRef == null) {
			m_CanvasRef = GameObject.FindGameObjectWithTag ("Canvas");
		}

		currentSelected = tutorialsection;

		string tempText = string.Empty;
		tempText = I2.Loc.ScriptLocalization.Get (currentSelected.tutorialText);

		RectanglehighlightObj.parent = this.transform;

		// The character is only switched when the current step has a character image; otherwise
		// both images keep their previous state.
		if (SingletonManager<TutorialManager>.Get.GetCurrentStep ().characterImage != null) {
			if (SingletonManager<TutorialManager>.Get.GetCurrentStep ().showCharacterOnRight) {
				rightCharacterImage.gameObject.SetActive (true);
				leftCharacterImage.gameObject.SetActive (false);

				ImageFadeEffect (rightCharacterImage);

				if (SingletonManager<TutorialManager>.Get.GetCurrentStep ().helpImage != null)
					rightCharacterHelpImage.gameObject.SetActive (true);
				else
					rightCharacterHelpImage.gameObject.SetActive (false);
			} else {
				rightCharacterImage.gameObject.SetActive (false);
				leftCharacterImage.gameObject.SetActive (true);

				ImageFadeEffect (leftCharacterImage);

				if (SingletonManager<TutorialManager>.Get.GetCurrentStep ().helpImage != null)
					leftCharacterHelpImage.gameObject.SetActive (true);
				else
					leftCharacterHelpImage.gameObject.SetActive (false);
			}
		}

		Debug.LogError ("tutorialsection.m_CTAList.Length = " + tutorialsection.m_CTAList.Length);

		StopAllCoroutines ();
		if (string.IsNullOrEmpty (tempText)) {
			m_InformationContainer.SetActive (false);
		} else {
			TapToContinueText.gameObject.SetActive (SingletonManager<TutorialManager>.Get.GetCurrentStep ().isTapToContinue);
			RectTransform infotransform = m_InfoContainerRect;
			Vector2 tempvector=	new Vector2 ((int)currentSelected.m_InfoBoxPivotX * 0.5f, (int)currentSelected.m_InfoBoxPivotY * 0.5f);
			m_InfoContainerRect.anchorMin=tempvector;
			infotransform.anchorMax=tempvector;
			

			m_InfoContainerRect.anchoredPosition = SingletonManager<TutorialManager>.Get.GetCurrentStep ().position;
			m_InfoContainerRect.sizeDelta = SingletonManager<TutorialManager>.Get.GetCurrentStep ().size;

			m_InformationContainer.SetActive (true);
		
		}

		PlayText (MessageText, tempText, SingletonManager<TutorialManager>.Get.GetCurrentStep ().textPlayDuration, CompleteCallBack);
	}

	/// <summary>
	/// Shows the power rating arrow at S5_LOADOUT_ARROW and hides it at S5_PURCHASE_MSG; other
	/// states leave it unchanged.
	/// </summary>
	public void ArrowIndicators ()
	{
		switch (SingletonManager<TutorialManager>.Get.CurrentState ()) {
		case TutorialManager.TutorialState.S5_LOADOUT_ARROW:
			m_PowerRatingArrow.gameObject.SetActive (true);
			break;
		case TutorialManager.TutorialState.S5_PURCHASE_MSG:
			m_PowerRatingArrow.gameObject.SetActive (false);
			break;
		}

	}

	/// <summary>
	/// Builds a tween to an empty string, then rebuilds it to the full text and replays it from the
	/// start. Any callback runs right after playback starts, not when typing ends, and with
	/// autoHide set the box is hidden 1.5 seconds later.
	/// </summary>
	IEnumerator TypeText (Text textcomponent, string totalstring, TweenCallback typingcompletedCallback = null)
	{
		m_textAnim.DOPause ();
		m_textAnim.endValueString = string.Empty;
		m_textAnim.CreateTween ();
		textcomponent.text = string.Empty;

		m_textAnim.endValueString = totalstring;
		m_textAnim.CreateTween ();

		m_textAnim.DOPause ();
		m_textAnim.DORewind ();
		m_textAnim.DOPlay ();
		m_typeTextClip.Play ();

		if (typingcompletedCallback != null) {
			typingcompletedCallback ();
			if (currentSelected.autoHide) {
				yield return new WaitForSeconds (1.5f);
				m_InformationContainer.SetActive (false);
			}
		}

	}

	/// <summary>
	/// Raises alpha by 0.01 per frame from 0 to 1, so the fade takes about 100 frames, roughly 1.7
	/// seconds at 60 fps; the colour is forced to white.
	/// </summary>
	IEnumerator ImageFadeIn (Image imagecomponent)
	{
		float alpha = 0;
		while (alpha < 1) {
			imagecomponent.color = new Color (1, 1, 1, alpha);
			yield return null;
			alpha += 0.01f;
		}
	}

	/// <summary>
	/// Fades the image's alpha to 1 over one second with DOTween.
	/// </summary>
	public void ImageFadeEffect (Image character)
	{
		if (character != null) {
			character.DOFade (1f, 1f);
		} else {
			character.color = new Color (1, 1, 1, 0);
		}	
	}

	/// <summary>
	/// Clearing the text and building a tween to an empty string first, then rebuilding to the new
	/// text and pausing, rewinding and playing, makes each message restart typing from the
	/// beginning over the given duration.
	/// </summary>
	public void PlayText (Text textcomponent, string text, float duration, TweenCallback callback = null)
	{
		m_textAnim.duration = duration;
		m_textAnim.DOPause ();
		m_textAnim.endValueString = string.Empty;
		m_textAnim.CreateTween ();
		textcomponent.text = string.Empty;
		m_textAnim.endValueString = text;
		m_textAnim.CreateTween ();
		m_textAnim.DOPause ();
		m_textAnim.DORewind ();
		m_textAnim.DOPlay ();

		// The callback is attached to the completion of the newly created tween, so it runs when
		// typing finishes; with no text there is nothing to type and it is called immediately.
		if (!string.IsNullOrEmpty (text)) {
			m_typeTextClip.Play ();
			m_textAnim.tween.OnComplete (callback);
		} else if (callback != null)
			callback ();

	}

}
