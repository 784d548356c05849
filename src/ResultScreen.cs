/*
 * Shows the end-of-mission result and then returns to the main UI through the "loading" scene.
 * SetPlayEndAnimation unpauses post-processing, restores time scale and schedules
 * InvokeResultScreen after a win or loss delay. InvokeResultScreen activates this object, pauses
 * post-processing and sets the victory, defeat or aborted text. One second later, InvokeText or
 * InvokeFailedText records the end state and either starts a four-second return to the main UI or,
 * for a failed PVE mission, shows retry buttons whose clicks load the main UI on a chosen panel.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using I2.Loc;
using ZalreLia.Utilities;

public class ResultScreen : MonoBehaviour
{
    public UnityEngine.UI.Text missionStateWinText, missionText, failedText, failedTextInfo;
    public GameObject          missionFailedbuttoncontainer;
	
	PostProcessingScriptable   m_postProcessingScriptable;
	/// <summary>
	/// Seconds between the mission ending and the result screen appearing, one value for a win and
	/// one for a loss.
	/// </summary>
	public float 		       ingameToresultdelay_win = 1.0f,ingameToresultdelay_lost=20.0f;
    MissionManagerScript.MissionState localstoreendstate;
	
	/// <summary>
	/// Turns the stored session value into elapsed time, so a stored 100 with Time.time at 160
	/// becomes 60.
	/// </summary>
	void OnEnable()
    {
        float pvpmatchsessiontime = Time.time;
		pvpmatchsessiontime -= SingletonManager<GlobalManager>.Get.currentPvpmatchsessiontime;
		SingletonManager<GlobalManager>.Get.currentPvpmatchsessiontime = pvpmatchsessiontime;
	}
	
	/// <summary>
	/// Clears the pause flag so post-processing does not stay paused after this screen is gone.
	/// </summary>
	void OnDestroy()
	{
		if(m_postProcessingScriptable)
			m_postProcessingScriptable.m_bIsPaused = false;
	}

    /// <summary>
    /// Shows the defeat explanation after delay seconds; its text is set in InvokeResultScreen.
    /// </summary>
    public void ShowReasonToLose(float delay)
    {
        Invoke("EnableReasonToLose", delay);
    }

    void EnableReasonToLose()
    {
        failedTextInfo.gameObject.SetActive(true);
    }
	/// <summary>
	/// Looks for PostProcessingScriptable on the "GameController"-tagged object, or on the
	/// "MainCamera"-tagged object when there is no GameController.
	/// </summary>
	void GetPostProcess()
	{
		GameObject gameControler_go;
		gameControler_go = GameObject.FindGameObjectWithTag("GameController");
		
		if(gameControler_go == null)
		{
			gameControler_go = GameObject.FindGameObjectWithTag("MainCamera");
		}
		
		m_postProcessingScriptable = gameControler_go.GetComponent<PostProcessingScriptable>();
		
		Debug.LogError("Main Camera name "+ gameControler_go.name);
	}
	
    public void SetPlayEndAnimation(MissionManagerScript.MissionState endState)
    {
		GetPostProcess();
		m_postProcessingScriptable.m_bIsPaused = false;
		// Invoke runs on scaled time, so a time scale left at zero would stop the result screen
		// from ever appearing.
		Time.timeScale = 1;
		localstoreendstate = endState;
		if(SingletonManager<GlobalManager>.Get.m_isPVEMissionWon)
		   Invoke("InvokeResultScreen",ingameToresultdelay_win);
		else
		   Invoke("InvokeResultScreen",ingameToresultdelay_lost);
    }

    void InvokeResultScreen()
    {
        this.gameObject.SetActive(true);
		if(m_postProcessingScriptable)
			m_postProcessingScriptable.m_bIsPaused = true;
		
		string missionText = SingletonManager<GlobalManager>.Get.m_isPVEMissionWon ? ScriptLocalization.Get("key_victory") : ScriptLocalization.Get("key_defeat");
		// An aborted mission shows the aborted text instead of victory or defeat.
		if(localstoreendstate == MissionManagerScript.MissionState.Aborted)
		{
			missionText = ScriptLocalization.Get("key_Aborted");
		}
		
        if (SingletonManager<GlobalManager>.Get.m_isPVEMissionWon)
        {
            missionStateWinText.text = missionText;
            Invoke("InvokeText", 1);
        }
        else
        {
            failedText.text = missionText;
            
			Invoke("InvokeFailedText", 1);

            if (SingletonManager<GlobalManager>.Get.LastCompleteObjective)
            {
                failedTextInfo.text = ScriptLocalization.Get(SingletonManager<GlobalManager>.Get.LastCompleteObjective.LoseDescKey);
            }
        }
    }

    /// <summary>
    /// Fades the victory text's tween target to full opacity over 2.5 seconds, records the end
    /// state and starts the four-second return to the main UI. Both tutorial branches start the
    /// same coroutine.
    /// </summary>
    void InvokeText()
    {
		DOTweenAnimation vClip = missionStateWinText.gameObject.GetComponent<DOTweenAnimation>();

		((UnityEngine.UI.Text)vClip.target).DOFade(1,2.5f);
		SingletonManager<GlobalManager>.Get.lastmissionState = localstoreendstate;
		if (SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState() < TutorialManager.TutorialState.MISSION_RESULT_SELECT_NEXT)
		{
			StartCoroutine(PlayEndingAnimation());
		}
		else {
			StartCoroutine(PlayEndingAnimation());
		}
    }
	
	/// <summary>
	/// Records the end state and plays the defeat text tween. PVP results return to the main UI
	/// after four seconds. PVE results branch on the end state, and m_IsAbortedMission ends up true
	/// only for an aborted mission.
	/// </summary>
	void InvokeFailedText()
	{
		DOTweenAnimation vClip = missionText.gameObject.GetComponent<DOTweenAnimation>();
		SingletonManager<GlobalManager>.Get.lastmissionState = localstoreendstate;
		if(SingletonManager<GlobalManager>.Get.IsPVP)
		{
			vClip.DOPlay();
			if(SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Aborted)
			{
				StartCoroutine(PlayEndingAnimation());
			}
			else
			{
				StartCoroutine(PlayEndingAnimation());
			}
		}
		else
		{
			SingletonManager<GlobalManager>.Get.m_IsAbortedMission = false;
			if(SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Aborted)
			{
				vClip.DOPlay();
				StartCoroutine(PlayEndingAnimation());
				SingletonManager<GlobalManager>.Get.m_IsAbortedMission = true;
			}
			else if(MissionManagerScript.MissionState.Failed <= SingletonManager<GlobalManager>.Get.lastmissionState)
			{
				// For states whose enum value is Failed or later, ButtonsActivate is hooked to the
				// tween's completion before the tween plays. The retry buttons therefore appear
				// only after the text animation, and no scene load starts here.
				vClip.tween.OnComplete(ButtonsActivate);
				vClip.DOPlay();
			}
			else if( SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed ||
			        SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed_Survival ) 
			{
				// A completed mission becomes the suggested mission, with its repeat count reset
				// to zero.
				SingletonManager<GlobalManager>.Get.m_SuggestiveMissionName = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.Key;
				SingletonManager<GlobalManager>.Get.m_SuggestiveMissionRepeatCnt = 0;
			}
		}
	}
	
	/// <summary>
	/// Shows the retry buttons and counts consecutive failures of one mission. Failing mission A
	/// twice leaves A with count 2; failing B next sets B with count 1.
	/// </summary>
	public void ButtonsActivate()
	{
				missionFailedbuttoncontainer.SetActive(true);
				if(SingletonManager<GlobalManager>.Get.m_SuggestiveMissionName == SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.Key)
				{
					SingletonManager<GlobalManager>.Get.m_SuggestiveMissionRepeatCnt++;
				}
				else
				{
					SingletonManager<GlobalManager>.Get.m_SuggestiveMissionName = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.Key;
					SingletonManager<GlobalManager>.Get.m_SuggestiveMissionRepeatCnt = 1;
				}
	}
	
	/// <summary>
	/// Sends the replay analytics event, then loads the main UI on the "UGUIConsumables" state.
	/// </summary>
	public void ButtonReplayClick()
	{
        SendRGApveReplay();
		StartCoroutine(ButtonClickCoroutines("UGUIConsumables",0.0f));
	}
	
	public void ButtonProceedClick()
	{
        StartCoroutine(ButtonClickCoroutines("UGUIResultScreenPanel",0.0f));
	}
	
	/// <summary>
	/// Sets the state the main UI should open in and the scene to load after "loading", then loads
	/// the "loading" scene.
	/// </summary>
	IEnumerator ButtonClickCoroutines(string mainUiState,float waitsec)
	{
		//load the next level
		yield return new WaitForSeconds(0.0f);
		RawDataHandler.Instance.ForceState = mainUiState;
		PlayerPrefs.SetString("NextLevelToLoad", "MainUI");
		Application.LoadLevel("loading");
	}
	
	/// <summary>
	/// Network status handler: it ignores any status but ONLINE, then starts the return to the main
	/// UI and unsubscribes so it runs only once.
	/// </summary>
	public void GotoMenu(NETWORK_SERVER_STATUS status)
	{
		if(status != NETWORK_SERVER_STATUS.ONLINE)
		{
			return;
		}
		StartCoroutine(PlayEndingAnimation());
		AsyncController.OnNetworkEventTrigger -= GotoMenu;
	}
	
	/// <summary>
	/// Appends one character every 0.1 seconds, so an eight-letter string takes 0.8 seconds, then
	/// starts the ending coroutine.
	/// </summary>
	IEnumerator TypeText(UnityEngine.UI.Text textcomponent,string totalstring, MissionManagerScript.MissionState endState)
	{
		foreach (char letter in totalstring.ToCharArray())
		{
			textcomponent.text += letter;
			yield return new WaitForSeconds(0.1f);
		}
		StartCoroutine(PlayEndingAnimation(endState));
	}
	
	IEnumerator PlayEndingAnimation()
	{
		yield return new WaitForSeconds(4.0f);
		RawDataHandler.Instance.ForceState = "UGUIResultScreenPanel";
		
		PlayerPrefs.SetString("NextLevelToLoad", "MainUI");
		Application.LoadLevel("loading");
	}
	
	IEnumerator PlayEndingAnimation(MissionManagerScript.MissionState endState)
	{
		yield return new WaitForSeconds(4.0f);
		RawDataHandler.Instance.ForceState = "UGUIResultScreenPanel";
		
		PlayerPrefs.SetString("NextLevelToLoad", "MainUI");
		Application.LoadLevel("loading");
	}

    /// <summary>
    /// Sends "PVE_Mission_Replay" with the mission's "category.key" and the "key.threatRating" of
    /// the vehicle and of each weapon, plus the mission's required threat rating and the player
    /// level. The first two weapons must exist; a missing third sends an empty string.
    /// </summary>
    void SendRGApveReplay()
    {
        RGAEvent rgaEvent = new RGAEvent();
        rgaEvent.EventName = "PVE_Mission_Replay";

        rgaEvent.Param_0 = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionCategory.ToString() + "." + SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.Key;
        rgaEvent.Param_1 = SingletonManager<GlobalManager>.Get.m_currentEquippedVehicle.Key + "." + SingletonManager<GlobalManager>.Get.m_currentEquippedVehicle.ThreatRating;

        // Send weapons key separately
        rgaEvent.Param_2 = SingletonManager<GlobalManager>.Get.m_currentVehicleEquippedWeaponsData[0].Key + "." + SingletonManager<GlobalManager>.Get.m_currentVehicleEquippedWeaponsData[0].ThreatRating;
        rgaEvent.Param_3 = SingletonManager<GlobalManager>.Get.m_currentVehicleEquippedWeaponsData[1].Key + "." + SingletonManager<GlobalManager>.Get.m_currentVehicleEquippedWeaponsData[1].ThreatRating;

        if (SingletonManager<GlobalManager>.Get.m_currentVehicleEquippedWeaponsData.Count > 2)
            rgaEvent.Param_4 = SingletonManager<GlobalManager>.Get.m_currentVehicleEquippedWeaponsData[2].Key + "." + SingletonManager<GlobalManager>.Get.m_currentVehicleEquippedWeaponsData[2].ThreatRating;
        else
            rgaEvent.Param_4 = string.Empty;

        rgaEvent.Param_5 = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.RequiredThreatRating.ToString();
        rgaEvent.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level.ToString();

        rgaEvent.SendEvent();
    }
}
