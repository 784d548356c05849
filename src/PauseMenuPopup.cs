/*
 * Pause menu shown during a mission: it resumes, restarts or quits the mission and toggles music
 * and sound effects. Start first lays out the buttons from the tutorial state and match type, then
 * paints the audio indicators from the saved settings. ToggleSound flips a setting through
 * GlobalManager, applies it to the audio that is playing, and repaints the indicators, so the
 * icons match the game data after each toggle.
 */
using UnityEngine;
using static TypeInfoScript;
using UnityEngine.UI;

public class PauseMenuPopup: PopUp {

	/// <summary>
	/// Sprite sources only: RefreshAudioSettings copies their sprites onto the two indicators.
	/// </summary>
	public Image Icon_ON;
	public Image Icon_OFF;

	public Image Sfx_indicator;
	public Image Music_indicator;
	//Key positions,have to check in inspector which object is for what.XD
	public GameObject m_BtnResume;
	public GameObject m_BtnRestart;
	public GameObject m_BtnQuit;
	public GameObject m_SndContainer;
	public GameObject m_PauseContainer;
	public GameObject m_PVPPosition;


	public override void  Awake()
	{
		base.Awake();

	}

	// Use this for initialization
	public override void Start(){
		base.Start();
		RefreshBtns();


		RefreshAudioSettings();
	}

	public void UnpauseGame()
	{
		// The unpause event is raised before the popup is deactivated.
		MessageManagerScript.UnPauseGameEvent();
		PopupController.Instance.DeactivatePopup();
	}

	public void QuitClicked()
	{
		AudioController.Instance.ResumeAudio();
		
		// A fresh objective carrying only the quit lose-description key is stored as the last
		// completed objective.
		MissionObjectiveBase _base = new MissionObjectiveBase();
		_base.LoseDescKey = "key_ResultScreen_PlayerQuit";
		SingletonManager<GlobalManager>.Get.LastCompleteObjective = _base;
		
		// Quitting ends the mission in the Invalid state, forces the result screen panel and
		// queues the main UI as the next level, then marks the mission lost, hides the menu and
		// reports the result.
		MissionManagerScript.SetMissionState(MissionManagerScript.MissionState.Invalid);
		MessageManagerScript.MissionEndEvent (MissionManagerScript.MissionState.Invalid);
		RawDataHandler.Instance.ForceState = "UGUIResultScreenPanel";
		PlayerPrefs.SetString("NextLevelToLoad","MainUI");
		SingletonManager<GlobalManager>.Get.m_isPVEMissionWon = false; // mission lost.
		gameObject.SetActive(false);
		SingletonManager<GlobalManager>.Get.SendRGAOnResult(false, true);
	}

	
	public void ResetGame()
	{
		AudioController.Instance.ResumeAudio();
		// Stores the current scene name as the next level, then loads the loading scene.
		PlayerPrefs.SetString("NextLevelToLoad",Application.loadedLevelName);
		Application.LoadLevel("loading");
	}

	void OnDestroy()
	{
	}



	public void ToggleSound(string parameters)
	{
		switch(parameters){
			case "Music":
							SingletonManager<GlobalManager>.Get.ToggleMusic();
							// Checked after the toggle, so this is the new value: when music turns
							// on it resumes and restarts level music, with PVP picking the high-
							// or low-altitude track by the player's vehicle type.
							if(SingletonManager<GlobalManager>.Get.m_gameData.MusicEnabled)
							{
								AudioController.Instance.ResumeAllMusic();

								if(SingletonManager<GlobalManager>.Get.IsPVP){

									if(SingletonManager<GlobalManager>.Get.m_inGamePlayerVehicle.MyType == eVehicleType.HIGHALTITUDE){
										StartCoroutine(AudioController.Instance.PlayPVPLevelMusicHA());
									}else{
										StartCoroutine(AudioController.Instance.PlayPVPLevelMusicLA());
									}

								}else{
									StartCoroutine(AudioController.Instance.PlayLevelMusic());
								}
							}else{
								AudioController.Instance.StopAllMusic();
							}
							break;
					case "Sound":
							SingletonManager<GlobalManager>.Get.ToggleSound();
							// Only turning sound off acts on audio right away; turning it on just
							// updates the setting.
							if(!SingletonManager<GlobalManager>.Get.m_gameData.SfxEnabled)
							{
								AudioController.Instance.StopAllSFX();
							}
							break;
		}//switch

		// Runs for any parameter, so an unknown string changes nothing but still repaints the
		// indicators.
		RefreshAudioSettings();
	}

	private void RefreshAudioSettings()
	{
	
		// For each setting, off shows the off sprite in orange and on shows the on sprite in
		// green.
		if(!SingletonManager<GlobalManager>.Get.m_gameData.SfxEnabled)
		{
			//X button in sound panel.
			Sfx_indicator.sprite = Icon_OFF.sprite;
			Sfx_indicator.color = SingletonManager<ColorManager>.Get.Orange_Color;
		}
		else
		{
			Sfx_indicator.sprite = Icon_ON.sprite;
			Sfx_indicator.color = SingletonManager<ColorManager>.Get.Green_Color;
		}
		
		if(!SingletonManager<GlobalManager>.Get.m_gameData.MusicEnabled)
		{
			//X button in sound panel.
			Music_indicator.sprite = Icon_OFF.sprite;
			Music_indicator.color = SingletonManager<ColorManager>.Get.Orange_Color;
		}
		else
		{
			
			Music_indicator.sprite = Icon_ON.sprite;
			Music_indicator.color = SingletonManager<ColorManager>.Get.Green_Color;
		}
		
	}

	//Keep Resume and Remove Others

	private void RefreshBtns()
	{
		UnityEngine.Debug.LogError ("Refreshing buttons in pause menu "+ SingletonManager<GlobalManager>.Get.IsPVP);
		if(SingletonManager<TutorialManager>.Get!=null)
		{
			// Tutorial states are compared by their enum order: before MISSION_5, or inside the
			// S5_STRIKER_1 to S5_STRIKER_6 range, Resume takes Restart's slot and the sound
			// controls take Quit's slot, and both Restart and Quit are hidden.
			if((SingletonManager<TutorialManager>.Get.CurrentState() < TutorialManager.TutorialState.MISSION_5) || (SingletonManager<TutorialManager>.Get.CurrentState() >= TutorialManager.TutorialState.S5_STRIKER_1 &&SingletonManager<TutorialManager>.Get.CurrentState() <= TutorialManager.TutorialState.S5_STRIKER_6) )
			{
				m_BtnResume.transform.localPosition = m_BtnRestart.transform.localPosition;
				m_BtnRestart.gameObject.SetActive(false);
				m_SndContainer.transform.localPosition = m_BtnQuit.transform.localPosition;
				m_BtnQuit.gameObject.SetActive(false);
			}

			if(SingletonManager<GlobalManager>.Get.IsPVP)
			{
				// In PVP, at S5_REWARDS_5 or PVE_ENDS, Restart is hidden, Resume takes its slot
				// and the whole pause container moves to the PVP position.
				if(SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S5_REWARDS_5
				||
				SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.PVE_ENDS){
						m_BtnResume.transform.localPosition = m_BtnRestart.transform.localPosition;
						m_BtnRestart.gameObject.SetActive(false);
						m_PauseContainer.transform.localPosition = m_PVPPosition.transform.localPosition;
				}
			}
		}else{
			
			// With no tutorial manager, every PVP match gets that same layout without Restart.
			if(SingletonManager<GlobalManager>.Get.IsPVP)
			{

						m_BtnResume.transform.localPosition = m_BtnRestart.transform.localPosition;
						m_BtnRestart.gameObject.SetActive(false);
						m_PauseContainer.transform.localPosition = m_PVPPosition.transform.localPosition;
				
			}
		}

	}



	private void ClosePop(GameObject _ob)
	{
		// Runs the back-key handler, if one is set, before closing.
		if (OnBackKey != null)
			OnBackKey ();
		Close();
	}

}
