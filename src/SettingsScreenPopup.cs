/*
 * Settings popup that shows the stored game settings as toggles, colors and a slider, and writes
 * the player's changes back to the shared game data at
 * SingletonManager<GlobalManager>.Get.m_gameData. Each time the popup is enabled, OnEnable reads
 * that data and repaints every control. The public Event* and On* handlers, wired to UI controls,
 * change the stored value first and then bring the control in line with it. Push notification
 * state is the exception: it is read from and written to the push notification helper, not the
 * game data. Game data is saved whenever the popup is disabled or destroyed, so changes persist
 * however the popup is closed.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using System;

public class SettingsScreenPopup : PopUp 
{
	/// <summary>
	/// Quality toggles map to QualitySetting values 1, 2 and 3 in CheckQualityForToggle and
	/// OnQualitySettingsChanged.
	/// </summary>
	public Toggle						m_lowQuality;
	public Toggle						m_mediumQuality;
	public Toggle						m_highQuality;
	/// <summary>
	/// The slider holds ResolutionScale times ten, so a stored scale of 0.8 shows as 8.
	/// </summary>
	public Slider						m_resolutionSlider;

	public Text							m_leftFireText;
	public Text							m_rightFireText;

	public Text							m_lowSensitivitytxt;
	public Text							m_medSensitivitytxt;
	public Text							m_highSensitivitytxt;

	public Text							m_lowQualitytxt;
	public Text							m_medQualitytxt;
	public Text							m_highQualitytxt;

	/// <summary>
	/// These on/off colors are also used to paint the quality toggles and their labels, not just
	/// the sensitivity ones.
	/// </summary>
	public Color						m_sensitivityOnColor;
	public Color						m_sensitivityOffColor;
	public Color						m_sensitivityTxtOnColor;
	public Color						m_sensitivityTxtOffColor;


	public Color						m_fireBtnOnColor;
	public Color						m_fireBtnOffColor;
	public Color						m_fireTxtOnColor;
	public Color						m_fireTxtOffColor;

	
	public Toggle						m_lowSensitivity;
	public Toggle						m_highSensitivity;
	public Toggle						m_medSensitivity;

	public float						m_creditsScrollOffset;

	public ToggleOnOffButton			m_musicToggleScript;
	public ToggleOnOffButton			m_fireToggleScript;
	public ToggleOnOffButton			m_videoShareToggleScript;

	public ToggleOnOffButton			m_sfxToggleScript;

	public ToggleOnOffButton			m_syncToggleScript;

	public ToggleOnOffButton			m_notificationToggleScript;

	public GameObject					m_syncObj;

	/// <summary>
	/// OnEnable hides this only when a multiplayer instance exists and its current player is not a
	/// guest; otherwise it is shown.
	/// </summary>
	public GameObject					m_EditUserNameObj;

	public override void Awake() 
	{
		base.Awake ();
	}

	public void EventHelpButtonClick()
	{
		AudioController.Instance.PlayUISound("popup");
        PopupController.Instance.ActivatePopup("HelpPopup",null);
	}

	public void HelpCancelClicked()
	{
		AudioController.Instance.PlayUISound("button_click");
		PopupController.Instance.DeactivatePopup();
	}

	public void EventSupportButtonClick()
	{
		AudioController.Instance.PlayUISound("button_click");
        PopupController.Instance.ActivatePopup("SupportButtonPopUp",null);
	}

	public void EventCreditsButtonClick()
	{
		AudioController.Instance.PlayUISound("button_click");
        PopupController.Instance.ActivatePopup("CreditsButtonPopUp",null);
	}
	
	public void EventDoneButtonClick()
	{
		AudioController.Instance.PlayUISound("button_click");
        PopupController.Instance.DeactivatePopup ();
	}
	
	/// <summary>
	/// ToggleMusic flips the stored flag first, so the branch below acts on the new value. When
	/// music is turned on, it resumes all music and restarts the level music. The level music
	/// coroutine is started on this popup, so Unity stops it if this GameObject is deactivated.
	/// </summary>
	public void EventMusicButtonToggle()
	{
		AudioController.Instance.PlayUISound("button_click");
        SingletonManager<GlobalManager>.Get.ToggleMusic();

        if(SingletonManager<GlobalManager>.Get.m_gameData.MusicEnabled)
        {
            m_musicToggleScript.isOn = true;
            // turn the music back on
            AudioController.Instance.ResumeAllMusic();
            StartCoroutine(AudioController.Instance.PlayLevelMusic());   
        }
        else
        {
            m_musicToggleScript.isOn = false;
            AudioController.Instance.StopAllMusic();
        }

        // Called only after isOn has been set in either branch, so it sees the new state.
        m_musicToggleScript.OnToggleValueChanged(true);
	}

	/// <summary>
	/// Same flip-then-read pattern as the music toggle. Only turning SFX off touches playback, by
	/// stopping all SFX. Turning it on just updates the toggle.
	/// </summary>
	public void EventSFXButtonToggle()
	{
		AudioController.Instance.PlayUISound("button_click");

		SingletonManager<GlobalManager>.Get.ToggleSound();
       

        if (!SingletonManager<GlobalManager>.Get.m_gameData.SfxEnabled)
        {
            m_sfxToggleScript.isOn = false;
            AudioController.Instance.StopAllSFX();
        }
        else
        {
            m_sfxToggleScript.isOn = true;
        }
        m_sfxToggleScript.OnToggleValueChanged(true);
	}
    /// <summary>
    /// Flips the toggle's own isOn instead of a game-data flag, then passes the result to the push
    /// notification helper. Correct behaviour relies on CheckPushNotificationForToggle having first
    /// synced isOn from the helper in OnEnable.
    /// </summary>
    public void EventNotificationButtonToggle()
    {
        
        AudioController.Instance.PlayUISound("button_click");
        
        if(m_notificationToggleScript.isOn)
        {
            m_notificationToggleScript.isOn = false;
        }
        else
        {
            m_notificationToggleScript.isOn = true;
        }
        
        m_notificationToggleScript.OnToggleValueChanged(true);

		ZalreLia.PushNotification.RGPushNotification.SetPushNotificationState(m_notificationToggleScript.isOn);
        
    }

	/// <summary>
	/// Saving here and in OnDestroy persists every change made in the popup even when it is closed
	/// without the Done button.
	/// </summary>
	private void OnDisable()
	{
		SingletonManager<GlobalManager>.Get.m_gameData.SaveData ();
	}

	private void OnDestroy()
	{
		SingletonManager<GlobalManager>.Get.m_gameData.SaveData ();
	}

	/// <summary>
	/// When sync is on, player game data is updated, the player is logged out of Facebook and the
	/// toggle is switched off. When it is off, the social login popup opens with
	/// CheckISSyncedToToggle as its callback. The toggle is set on straight away, and that callback
	/// later sets it from the real login result.
	/// </summary>
	public void EventSyncButtonToggle()
	{
		AudioController.Instance.PlayUISound("button_click");

		if(m_syncToggleScript.isOn)
		{
			AsyncController.Instance.UpdatePlayerGameData();
			FacebookController.Instance.Logout();
			m_syncToggleScript.isOn = false;
			m_syncToggleScript.OnToggleValueChanged(true);
		}
		else
		{
            if(!m_syncToggleScript.isOn)
            {
                // The cast assumes the popup registered as "SocialLoginNotificationPopup" is a
                // SocialLoginNotificationPopUp.
                SocialLoginNotificationPopUp socialLoginNotificationPopUp = (SocialLoginNotificationPopUp)PopupController.Instance.ActivatePopup("SocialLoginNotificationPopup",null);
                socialLoginNotificationPopUp.SetPopUpInfo(CheckISSyncedToToggle);
            }
			
			m_syncToggleScript.isOn = true;
            m_syncToggleScript.OnToggleValueChanged(true);
		}
	}

	/// <summary>
	/// Clears local and server data through AsyncController. ClaerResetGame does the same without
	/// the click sound.
	/// </summary>
	public void EventResetButtonClick()
	{
		AudioController.Instance.PlayUISound("button_click");
		AsyncController.Instance.Clear_LocalServer_Data ();
	}

	public void EventEditProfileButtonClick()
	{
		AudioController.Instance.PlayUISound("button_click");
		AsyncController.Instance.EditUserName ();
	}

	public override void Start() 
	{
		base.Start ();
	}

	/// <summary>
	/// Same flip-then-read pattern as music and SFX, with no playback side effect.
	/// </summary>
	public void EventVideoShareButtonToggle()
	{
		AudioController.Instance.PlayUISound("button_click");

		SingletonManager<GlobalManager>.Get.ToggleVideoShare();

		if (!SingletonManager<GlobalManager>.Get.m_gameData.VideoShare)
		{
			m_videoShareToggleScript.isOn = false;
		}
		else
		{
			m_videoShareToggleScript.isOn = true;
		}
		m_videoShareToggleScript.OnToggleValueChanged(true);
	}


	/// <summary>
	/// Sets the sync toggle from AsyncController.IsUserFBVaild. It is used both on enable and as
	/// the social login popup's callback, so after login the toggle reflects the actual result. It
	/// uses SetUIForOn/SetUIForOff rather than OnToggleValueChanged.
	/// </summary>
	void CheckISSyncedToToggle()
	{
		if(AsyncController.Instance.IsUserFBVaild)
		{
			m_syncToggleScript.SetUIForOn();
			m_syncToggleScript.isOn = true;;
		}
		else
		{
			m_syncToggleScript.SetUIForOff(true);;
			m_syncToggleScript.isOn = false;
		}
	}

	public void ClaerResetGame()
	{
		AsyncController.Instance.Clear_LocalServer_Data ();
	}

	/// <summary>
	/// _sensitivityValue is 1 for low, 2 for medium and 3 for high. A value is applied only when
	/// its toggle is on and it differs from the stored DragSensitivity. For example, if 2 is stored
	/// and low is picked with its toggle on, low is colored on, the others off, and 1 is stored.
	/// Calls while the toggle is off, repeat calls for the stored value and values outside 1–3
	/// write the old value back unchanged.
	/// </summary>
	public void OnSensitivityValueChanged(int _sensitivityValue)
	{
		AudioController.Instance.PlayUISound("button_click");

		// Starting from the stored value means every path that skips the switch cases ends by
		// rewriting the same number.
		int sensitivityToBeSet = SingletonManager<GlobalManager>.Get.m_gameData.DragSensitivity;

		switch (_sensitivityValue)
		{
			case 1:
			
			if(m_lowSensitivity.isOn && _sensitivityValue != SingletonManager<GlobalManager>.Get.m_gameData.DragSensitivity)
			{
				sensitivityToBeSet = _sensitivityValue;
				m_lowSensitivity.targetGraphic.color = m_sensitivityOnColor;
				m_medSensitivity.targetGraphic.color = m_sensitivityOffColor;
				m_highSensitivity.targetGraphic.color = m_sensitivityOffColor;

				m_lowSensitivitytxt.color = m_sensitivityTxtOnColor;
				m_medSensitivitytxt.color = m_sensitivityTxtOffColor;
				m_highSensitivitytxt.color = m_sensitivityTxtOffColor;
			}
			
			break;
			
			case 2:
			
			if(m_medSensitivity.isOn  && _sensitivityValue != SingletonManager<GlobalManager>.Get.m_gameData.DragSensitivity)
			{
				sensitivityToBeSet = _sensitivityValue;
				m_lowSensitivity.targetGraphic.color = m_sensitivityOffColor;
				m_medSensitivity.targetGraphic.color = m_sensitivityOnColor;
				m_highSensitivity.targetGraphic.color = m_sensitivityOffColor;

				m_lowSensitivitytxt.color = m_sensitivityTxtOffColor;
				m_medSensitivitytxt.color = m_sensitivityTxtOnColor;
				m_highSensitivitytxt.color = m_sensitivityTxtOffColor;
			}
			
			break;
			
			case 3:
			
			if(m_highSensitivity.isOn  && _sensitivityValue != SingletonManager<GlobalManager>.Get.m_gameData.DragSensitivity)
			{
				sensitivityToBeSet = _sensitivityValue;
				m_lowSensitivity.targetGraphic.color = m_sensitivityOffColor;
				m_medSensitivity.targetGraphic.color = m_sensitivityOffColor;
				m_highSensitivity.targetGraphic.color = m_sensitivityOnColor;


				m_lowSensitivitytxt.color = m_sensitivityTxtOffColor;
				m_medSensitivitytxt.color = m_sensitivityTxtOffColor;
				m_highSensitivitytxt.color = m_sensitivityTxtOnColor;
			}
			
			break;
		}
		
		SingletonManager<GlobalManager>.Get.m_gameData.DragSensitivity = sensitivityToBeSet;
	}

	private void SetToggleOnOff(Toggle _toggleBtn, bool _onOff)
	{
		_toggleBtn.isOn = _onOff;
	}

	/// <summary>
	/// FireBtnPlacement 1 shows the fire toggle as on and 2 shows it as off. Any other value leaves
	/// its visuals untouched.
	/// </summary>
	void CheckLeftRightFireForToggle()
	{
		switch(SingletonManager<GlobalManager>.Get.m_gameData.FireBtnPlacement)
		{
		case 1:
			m_fireToggleScript.SetUIForOn();
			break;
		case 2:
			m_fireToggleScript.SetUIForOff(false);
			break;
		}

	}


	/// <summary>
	/// Swaps FireBtnPlacement between 1 and 2, setting isOn to true for 1 and false for 2. Both
	/// fire labels receive m_fireTxtOnColor either way. If the stored value is neither 1 nor 2,
	/// nothing changes except the OnToggleValueChanged call at the end.
	/// </summary>
	public void OnFireToggleValueChanged()
	{
		Debug.LogWarning(" GlobalManager.Get.m_gameData.FireBtnPlacement " + SingletonManager<GlobalManager>.Get.m_gameData.FireBtnPlacement);

		AudioController.Instance.PlayUISound("button_click");

		switch(SingletonManager<GlobalManager>.Get.m_gameData.FireBtnPlacement)
		{
		case 1:
            Debug.LogWarning(" case 1");
			Debug.LogWarning(" case 1");
			SingletonManager<GlobalManager>.Get.m_gameData.FireBtnPlacement = 2;
			m_leftFireText.color = m_fireTxtOnColor;
			m_rightFireText.color = m_fireTxtOnColor;
            m_fireToggleScript.isOn = false;
			break;
		case 2:
            Debug.LogWarning(" case 2");
			Debug.LogWarning(" case 2");
			SingletonManager<GlobalManager>.Get.m_gameData.FireBtnPlacement = 1;
            m_fireToggleScript.isOn = true;
			m_leftFireText.color = m_fireTxtOnColor;
			m_rightFireText.color = m_fireTxtOnColor;
			break;
		}

        m_fireToggleScript.OnToggleValueChanged(false);
	}

	/// <summary>
	/// Paints all three quality controls off, then lights the one matching QualitySetting. The
	/// selected toggle's label and graphic both use m_sensitivityOnColor. A stored value outside
	/// 1–3 leaves all three looking off.
	/// </summary>
	private void CheckQualityForToggle()
	{
		m_lowQuality.targetGraphic.color = m_sensitivityOffColor;
		m_highQuality.targetGraphic.color = m_sensitivityOffColor;
		m_mediumQuality.targetGraphic.color = m_sensitivityOffColor;

		m_lowQualitytxt.color = m_sensitivityTxtOffColor;
		m_highQualitytxt.color = m_sensitivityTxtOffColor;
		m_medQualitytxt.color = m_sensitivityTxtOffColor;

		switch(SingletonManager<GlobalManager>.Get.m_gameData.QualitySetting)
		{
		case 1:
			// Only the selected toggle is set on here. Turning the others off is left to the
			// toggles themselves.
			SetToggleOnOff(m_lowQuality, true);
			m_lowQualitytxt.color = m_sensitivityOnColor;
			m_lowQuality.targetGraphic.color = m_sensitivityOnColor;
			break;
		case 2:
			SetToggleOnOff(m_mediumQuality, true);
			m_medQualitytxt.color = m_sensitivityOnColor;
			m_mediumQuality.targetGraphic.color = m_sensitivityOnColor;
			break;
		case 3:
			SetToggleOnOff(m_highQuality, true);
			m_highQualitytxt.color = m_sensitivityOnColor;
			m_highQuality.targetGraphic.color = m_sensitivityOnColor;
			break;
		}
	}

	/// <summary>
	/// Same reset-then-highlight pass as CheckQualityForToggle, driven by DragSensitivity.
	/// </summary>
	private void CheckSensitivityForToggle()
	{
		m_lowSensitivity.targetGraphic.color = m_sensitivityOffColor;
		m_highSensitivity.targetGraphic.color = m_sensitivityOffColor;
		m_medSensitivity.targetGraphic.color = m_sensitivityOffColor;

		m_lowSensitivitytxt.color = m_sensitivityTxtOffColor;
		m_highSensitivitytxt.color = m_sensitivityTxtOffColor;
		m_medSensitivitytxt.color = m_sensitivityTxtOffColor;

		switch(SingletonManager<GlobalManager>.Get.m_gameData.DragSensitivity)
		{
		case 1:
			SetToggleOnOff(m_lowSensitivity, true);
			m_lowSensitivitytxt.color = m_sensitivityOnColor;
			m_lowSensitivity.targetGraphic.color = m_sensitivityOnColor;
			break;
		case 2:
			SetToggleOnOff(m_medSensitivity, true);
			m_medSensitivitytxt.color = m_sensitivityOnColor;
			m_medSensitivity.targetGraphic.color = m_sensitivityOnColor;
			break;
		case 3:
			SetToggleOnOff(m_highSensitivity, true);
			m_highSensitivitytxt.color = m_sensitivityOnColor;
			m_highSensitivity.targetGraphic.color = m_sensitivityOnColor;
			break;
		}
	}

	/// <summary>
	/// Paints only the music and SFX toggles. Push notifications are handled by
	/// CheckPushNotificationForToggle.
	/// </summary>
	private void CheckSoundMusicNotificationForToggle()
	{
		if(SingletonManager<GlobalManager>.Get.m_gameData.MusicEnabled)
		{
			m_musicToggleScript.SetUIForOn();
		}
		else
		{
			m_musicToggleScript.SetUIForOff(true);
		}
		if(SingletonManager<GlobalManager>.Get.m_gameData.SfxEnabled)
		{
			m_sfxToggleScript.SetUIForOn();
		}
		else
		{
			m_sfxToggleScript.SetUIForOff(true);
		}
	}

	private void CheckVideoShareForToggle()
	{
		if(SingletonManager<GlobalManager>.Get.m_gameData.VideoShare)
		{
			m_videoShareToggleScript.SetUIForOn();
		}
		else
		{
			m_videoShareToggleScript.SetUIForOff(true);
		}
	}

    /// <summary>
    /// Reads the real enabled state from the push notification helper for both the visuals and
    /// isOn, so EventNotificationButtonToggle flips from the actual state.
    /// </summary>
    private void CheckPushNotificationForToggle()
    {
        if (ZalreLia.PushNotification.RGPushNotification.IsPushNotificationEnabled())
        {
            m_notificationToggleScript.SetUIForOn();
        }
        else
        {
            m_notificationToggleScript.SetUIForOff(true);
        }
        m_notificationToggleScript.isOn = ZalreLia.PushNotification.RGPushNotification.IsPushNotificationEnabled();
    }

    /// <summary>
    /// Runs every time the popup is shown, so each control is rebuilt from stored state rather than
    /// from what it showed last time.
    /// </summary>
    private void OnEnable()
    {
		if(RG_Async.RG_AsyncMultiplayer.Instance != null && !RG_Async.RG_AsyncMultiplayer.Instance.CurrentPlayer.bIsGuest)
			m_EditUserNameObj.SetActive (false);
		else
			m_EditUserNameObj.SetActive (true);

		CheckSoundMusicNotificationForToggle();
		CheckVideoShareForToggle();
        CheckPushNotificationForToggle();
		CheckISSyncedToToggle ();

		CheckSensitivityForToggle ();
		CheckLeftRightFireForToggle();
		CheckQualityForToggle();
        SetResolutionSlider();

	}

    /// <summary>
    /// A stored scale of 0.7 sets the slider to 7. OnResolutionChanged reverses this by dividing by
    /// ten.
    /// </summary>
    void SetResolutionSlider()
    {
        m_resolutionSlider.value = SingletonManager<GlobalManager>.Get.m_gameData.ResolutionScale * 10f;
    }


	/// <summary>
	/// Follows the same rules as OnSensitivityValueChanged, but also sets
	/// QualityCheck.CurrentQuality. For values outside 1–3, the default branch forces
	/// CurrentQuality to MEDIUM without touching the stored QualitySetting or any colors. When a
	/// 1–3 case is skipped, the existing CurrentQuality is reapplied.
	/// </summary>
	public void OnQualitySettingsChanged(int _qualitySettingValue)
	{
        Debug.LogWarning("_qualitySettingValue " + _qualitySettingValue);
        Debug.LogWarning("GlobalManager.Get.m_gameData.QualitySetting " + SingletonManager<GlobalManager>.Get.m_gameData.QualitySetting);

		switch (_qualitySettingValue)
		{
		case 1:
			
			if(m_lowQuality.isOn && _qualitySettingValue != SingletonManager<GlobalManager>.Get.m_gameData.QualitySetting)
			{
                Debug.LogWarning("quality changed");
				m_lowQuality.targetGraphic.color = m_sensitivityOnColor;
				m_mediumQuality.targetGraphic.color = m_sensitivityOffColor;
				m_highQuality.targetGraphic.color = m_sensitivityOffColor;

				m_lowQualitytxt.color = m_sensitivityTxtOnColor;
				m_medQualitytxt.color = m_sensitivityTxtOffColor;
				m_highQualitytxt.color = m_sensitivityTxtOffColor;


                QualityCheck.CurrentQuality = QualityCheck.QualitySpecs.LOW;
                // The stored value comes from casting the enum. CheckQualityForToggle reads back
                // 1–3, so LOW, MEDIUM and HIGH must cast to 1, 2 and 3 for the right toggle to
                // light up on reopen.
                SingletonManager<GlobalManager>.Get.m_gameData.QualitySetting = (int)QualityCheck.CurrentQuality; 
			}
			
			break;
			
			case 2:
			
			if(m_mediumQuality.isOn && _qualitySettingValue != SingletonManager<GlobalManager>.Get.m_gameData.QualitySetting)
			{
                Debug.LogWarning("quality changed");
                m_lowQuality.targetGraphic.color = m_sensitivityOffColor;
                m_mediumQuality.targetGraphic.color = m_sensitivityOnColor;
                m_highQuality.targetGraphic.color = m_sensitivityOffColor;

                m_lowQualitytxt.color = m_sensitivityTxtOffColor;
                m_medQualitytxt.color = m_sensitivityTxtOnColor;
                m_highQualitytxt.color = m_sensitivityTxtOffColor;

                QualityCheck.CurrentQuality = QualityCheck.QualitySpecs.MEDIUM;
                SingletonManager<GlobalManager>.Get.m_gameData.QualitySetting = (int)QualityCheck.CurrentQuality;
			}
			
			break;
			
			case 3:
			
			if(m_highQuality.isOn  && _qualitySettingValue != SingletonManager<GlobalManager>.Get.m_gameData.QualitySetting)
			{
                Debug.LogWarning("quality changed");
                m_lowQuality.targetGraphic.color = m_sensitivityOffColor;
                m_mediumQuality.targetGraphic.color = m_sensitivityOffColor;
                m_highQuality.targetGraphic.color = m_sensitivityOnColor;

                m_lowQualitytxt.color = m_sensitivityTxtOffColor;
                m_medQualitytxt.color = m_sensitivityTxtOffColor;
                m_highQualitytxt.color = m_sensitivityTxtOnColor;

                QualityCheck.CurrentQuality = QualityCheck.QualitySpecs.HIGH;
                SingletonManager<GlobalManager>.Get.m_gameData.QualitySetting = (int)QualityCheck.CurrentQuality;
            }
			
			break;
            default:
                QualityCheck.CurrentQuality = QualityCheck.QualitySpecs.MEDIUM;
                break;
		}

        // Applied on every call, including when nothing was changed above.
        QualityCheck.ChangeQualitySettings(QualityCheck.CurrentQuality);
	}

    public void OnResolutionChanged()
    {
        
        // Rounds the slider to one decimal, then divides by ten. For example, 7.46 rounds to 7.5
        // and gives a scale of 0.75. Math.Round returns a double, hence the cast to float.
        float Resolutionslidervalue = (float)(Math.Round((m_resolutionSlider.value), 1) / 10);
        
        // Resolution is reapplied only when the rounded value differs from the stored one, so
        // slider movement that rounds to the same value causes no SetResolution call.
        if (SingletonManager<GlobalManager>.Get.m_gameData.ResolutionScale != Resolutionslidervalue)
        {
            SingletonManager<GlobalManager>.Get.m_gameData.ResolutionScale = Resolutionslidervalue;
            ResolutionManager.SetResolution(Resolutionslidervalue);
            Debug.LogWarning("slider value set " + Resolutionslidervalue);
        }
    }
}
