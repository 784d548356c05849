using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Utils;
using I2.Loc;

/// <summary>
/// Tier unlocked pop up.
/// </summary>
public class TierUnlockedPopUp : PopUp {

	/// <summary>
	/// The tier info fade time.
	/// </summary>
	public float m_tierInfoFadeTime = 1f;
	/// <summary>
	/// The m_tap to close.
	/// </summary>
	public Button m_tapToClose;
	/// <summary>
	/// The m_tap to close dg.
	/// </summary>
	public DOTweenAnimation m_tapToCloseDG;
	//DOTween Anim
	/// <summary>
	/// The m_diable popup dg.
	/// </summary>
	public DOTweenAnimation m_diablePopUpDG;
	/// <summary>
	/// The m_tier info container canvas group.
	/// </summary>
	public CanvasGroup m_tierInfoContainerCanvasGrp;
	/// <summary>
	/// The no of char to split for tier name.
	/// </summary>
	public int m_noOfCharToSplitForTierName = 3;
	/// <summary>
	/// The m_tier name part1 color.
	/// </summary>
	public Color m_tierNamePart1Color;
	/// <summary>
	/// The m_tier name part2 color.
	/// </summary>
	public Color m_tierNamePart2Color;

	/// <summary>
	/// The m_tier image.
	/// </summary>
	public Image m_tierImage;
	/// <summary>
	/// The m_tier name.
	/// </summary>
	public Text m_tierName;
	/// <summary>
	/// The m_tier info.
	/// </summary>
	public Text m_tierInfo;
	/// <summary>
	/// The m_info lerp time.
	/// </summary>
	private float m_infoLerpTime = 0f; // Progress of the info fade from alpha(0) to alpha (1)
	/// <summary>
	/// The m_info start.
	/// </summary>
	private bool m_infoStart = false;
	/// <summary>
	/// The m_is tier complete pop up.
	/// </summary>
	public bool m_isTierCompletePopUp = true;

	/// <summary>
	/// Two modes. The complete popup shows the previous tier (current minus one), and only when the
	/// current tier is above 1; at tier 1 nothing is filled in. The unlocked popup shows the
	/// current tier.
	/// </summary>
	void Start () {
		AudioController.Instance.PlayUISound ("tier_levelup", false);
		if (m_isTierCompletePopUp) {
			if (GlobalManager.Get.m_currentSeledtedTier > 1) {
				SetPopUpInfo (GlobalManager.Get.m_currentSeledtedTier - 1);
				SetTierInfoText ("key_tierCompleteInfo_" + (GlobalManager.Get.m_currentSeledtedTier - 1));
				// Enum.Parse throws if no VOEvent member is named "TierOutro_" plus that index,
				// and nothing here catches it.
				StartCoroutine(AudioController.Instance.NotifyVOEventCoroutine((MissionVOManager.VOEvent)System.Enum.Parse(typeof(MissionVOManager.VOEvent), ("TierOutro_" + (GlobalManager.Get.m_currentSeledtedTier -1)))));
			}
		} else {
			SetPopUpInfo (GlobalManager.Get.m_currentSeledtedTier);
			SetTierInfoText ("key_tierUnlockedInfo_" + GlobalManager.Get.m_currentSeledtedTier);
			Debug.LogError("Event : "+(MissionVOManager.VOEvent)System.Enum.Parse(typeof(MissionVOManager.VOEvent), ("TierIntro_" + GlobalManager.Get.m_currentSeledtedTier)));
			StartCoroutine(AudioController.Instance.NotifyVOEventCoroutine((MissionVOManager.VOEvent)System.Enum.Parse(typeof(MissionVOManager.VOEvent), ("TierIntro_" + GlobalManager.Get.m_currentSeledtedTier))));
		}

	}

	void Update () {
		// The fade runs only after StartInfoFadeIn and stops once alpha reaches 1. With a 1 s fade
		// at 60 fps, t grows about 0.0167 per frame. A zero fade time makes the step infinite, and
		// Lerp clamps it, so alpha jumps straight to 1.
		if (m_infoStart && m_tierInfoContainerCanvasGrp.alpha < 1f) {
			m_infoLerpTime += Time.deltaTime / m_tierInfoFadeTime;
			m_tierInfoContainerCanvasGrp.alpha = Mathf.Lerp (0f, 1f, m_infoLerpTime);
		}
	}

	/// <summary>
	/// Starts the info fade in.
	/// </summary>
	public void StartInfoFadeIn(){
		m_infoStart = true;
		StartCoroutine (StartTextAnim ());
	}

	/// <summary>
	/// Starts the text animation.
	/// </summary>
	/// <returns>The text animation.</returns>
	IEnumerator StartTextAnim(){
		// Tap-to-close becomes usable only after the same duration as the fade, so the text is
		// fully shown first.
		yield return new WaitForSeconds (m_tierInfoFadeTime);
		m_tapToCloseDG.DOPlay ();
		m_tapToClose.interactable = true;
	}

	/// <summary>
	/// Sets the pop up info.
	/// </summary>
	/// <param name="_tierIndex">Tier index.</param>
	private void SetPopUpInfo(int _tierIndex){
		try{
			m_tierImage.sprite = UtilityClass.Load<Sprite>("TierInfoRelatedImages/Tier"+_tierIndex+"_Image");
		}
		catch(System.Exception ){
			Debug.LogError("Image with name Tier"+_tierIndex+"_Image not found in \\Assets\\Resources\\TierInfoRelatedImages");

		}
		try {
			string _tempTierName = ScriptLocalization.Get (GlobalManager.Get.m_dataWarehouse.MissionDataManager.GetTierForIndex (_tierIndex).TierName);
			// Splits the localized name into two colored parts: with 3, "ABCDEF" becomes "ABC" and
			// "DEF". A name shorter than the split length makes Substring throw, which lands in
			// the catch below with a "not found" message.
			string _tierNamePart1 = _tempTierName.Substring (0, m_noOfCharToSplitForTierName);
			string _tierNamePart2 = _tempTierName.Substring (m_noOfCharToSplitForTierName);
			m_tierName.text = SingletonManager<ColorManager>.Get.SetColor (m_tierNamePart1Color, _tierNamePart1) + SingletonManager<ColorManager>.Get.SetColor (m_tierNamePart2Color, _tierNamePart2);
		} catch (System.Exception ) {
			Debug.LogError ("Tier data for tier index " + _tierIndex + " not found");
		}
	}

	/// <summary>
	/// Sets the tier info text.
	/// </summary>
	/// <param name="_localisationKey">Localisation key.</param>
	private void SetTierInfoText(string _localisationKey){
		m_tierInfo.text = ScriptLocalization.Get(_localisationKey);
	}

	/// <summary>
	/// Gos to next pop up mode.
	/// </summary>
	public void GoToNextPopUpMode(){
		// Closes the current popup before the follow-up popup is opened.
		CloseCurrentPopup ();
		Debug.LogWarning ("called check "+GlobalManager.Get.m_gameData.FinalTierBossCompleted);
		if (!GlobalManager.Get.m_gameData.FinalTierBossCompleted) {
			Debug.LogWarning ("called");
			PopupController.Instance.ActivatePopup ("TierUnlockedPopUp_2",null,SlideFrom.RIGHTSIDE);
		}
		// The flag is consumed here: while it is set, the second popup is skipped and the flag is
		// cleared, so the next call opens it.
		if (GlobalManager.Get.m_gameData.FinalTierBossCompleted) {
			Debug.LogError ("FinalTierBossCompleted false");
			GlobalManager.Get.m_gameData.FinalTierBossCompleted = false;
		}
	}



	/// <summary>
	/// Closes the current popup.
	/// </summary>
	public void CloseCurrentPopup(){
		PopupController.Instance.DeactivatePopup ();
		AudioController.Instance.StopVO ();
	}
	/// <summary>
	/// Enables the disable pop up DG.
	/// </summary>
	public void EnableDisablePopUpDG()
	{
		m_diablePopUpDG.DOPlayById("MoveOut");
	}

	/// <summary>
	/// Called when [tier intro complete].
	/// </summary>
	public void OnTierIntroComplete(){
		CloseCurrentPopup ();
	}

	public void UnlockContentClicked(){
		// Map-screen refreshes run only when no popup is left in history and the map screen is
		// showing.
		if (PopupController.Instance.popUpHistory.Count <= 0 
			&& MapScreenUIController.m_isMapScreen) {
			MessageManagerScript.CheckAllMissionIconAnim ();
			MessageManagerScript.OnNewTierIntroComplete ();
		}
		OnTierIntroComplete ();
	}
}
