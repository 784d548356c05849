/*
 * Drives the post-mission results screen. OnEnable shows the wallet, picks the PVP or PVE panel
 * from GlobalManager.IsPVP, and sets the PVE win, fail or abort text, colour and reward amounts
 * from lastmissionState and the selected mission's currency reward. It then rebuilds the objective
 * rows, which depend on the colour and fightWon set just before. Public entry points such as
 * CurrencyAnimtion, XPAnimtion and CheckForMissionObjectivesAnimation run frame-by-frame counting
 * coroutines, and countAudioPoll tracks how many are running so the looping "counter" sound stops
 * when the last one ends. Continuing (GoToPVP, or Escape when the back key is not overridden)
 * credits the reward through GiveReward, saves tutorial progress and switches to the map screen;
 * Start advances the tutorial and may queue a rate-us or like-us popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using I2.Loc;
using ZalreLia;
using System;
using System.Extension;
using System.Linq;
using System.Collections.Generic;
using ZalreLia.Utilities;

public class RewardScreenController : BaseUIController
{
	#region Refrences

    /// <summary>
    /// Label of the video-share button, recoloured together with the button graphic by
    /// RecordButtonEnableDisable.
    /// </summary>
    public Text videoshareBtnText;
    public Color videoshareBtnDisableColor, videoshareBtnEnableColor;
    public GameObject PVP_Container;
    public PVPRewardScreen     m_PVPRewardScreen;
    public GameObject PVE_Container;
    public Text m_WonorLoseText;
    /// <summary>
    /// Assigned only in EnablePVEUI and read by SetColorsforWinLose and SetMissionObjectives, so
    /// those must run after EnablePVEUI.
    /// </summary>
    Color m_colorWonorLose;
    public Text intelValueTxt, VPValueTxt;
    public Text PVECurrencyValueTxt, XPValueTxt;

    [HideInInspector]
    public int rewardIntelvalue;
    /// <summary>
    /// Holds the amount of whichever currency the mission awards, not just grind; GiveReward routes
    /// it to grind, intel or premium by the reward's type, and HudCurrencyAnimation may lower it to
    /// fit the intel vault.
    /// </summary>
    [HideInInspector]
    public int rewardVPvalue;
    [HideInInspector]
    public int rewardGrindValue;
    [HideInInspector]
    public int rewardXPValue;

    public Image m_currencyGrindIcon;
    public Image m_currencyPremiumIcon;
    public Image m_currencyIntellIcon;

    public GameObject replayBtn;
    public GameObject videoAdBtn;
    public GameObject continueBtn;
    public DOTweenAnimation m_continueBtnWhiteCTA;


    public GameObject videoshareBtn;
    public Text videoshareBtnTextPVP;
    public Text m_playerGrindCurrency;
    public Text m_playerPremiunCurrency;
    public Text m_playerIntel;
	public Text m_lblMaxedForVault;

	public ResultScreenObjectiveTemplate m_ObjectiveTemplate;
	/// <summary>
	/// Rows built by SetMissionObjectives; destroyed and rebuilt on every enable, then faded in by
	/// CheckForMissionObjectivesAnimation.
	/// </summary>
	public List<GameObject> m_lstObjectives = new List<GameObject>();
	public Transform m_ObjectiveGrid;

	public DOTweenAnimation m_pveRewardsEarnedDT;
	public DOTweenAnimation m_pveUnitsDestroyedDT;
	public Text m_PVEInfantryValue;
	public Text m_PVESamValue;
	public Text m_PVEVehcilesValue;
	public Text m_PVEAirCraftValue;

	/// <summary>
	/// Fired when the reward currency count finishes (CurrencyAnimtion); PVEevent2 fires when the
	/// XP count finishes (XPAnimtion).
	/// </summary>
	public AnimationClassEvents PVEevent1;
	public AnimationClassEvents PVEevent2;
	/// <summary>
	/// Invoked with "won" or "lost" by EnablePVEUI; nothing is invoked for an aborted mission.
	/// </summary>
	public UnityEngine.UI.InputField.SubmitEvent Result;

    #endregion

    /// <summary>
    /// Set by OnVideoRewardAvaliable and cleared when the player starts the video in OnVideoClick.
    /// </summary>
    public bool videoRewardAvaliable;
    public bool enableRewarder;
    /// <summary>
    /// Reset on each enable and set true by EnablePVEUI only for Completed or Completed_Survival;
    /// it picks the tick or cross sprite in SetMissionObjectives. GoToPVP uses its own local of the
    /// same name instead.
    /// </summary>
    public bool fightWon = false;
    /// <summary>
    /// Every element is cast to MultiplierReward in OnVideoReward and MultiplyReward.
    /// </summary>
    public IEnumerable<IReward> multiplierRewards = new List<IReward>();

	TutorialManager.TutorialState m_Tutstate;
     bool m_isRecordingBtnOn = false;
     bool sfxStarted = false;
     /// <summary>
     /// Number of counting coroutines still running; StopCountAudio polls it and stops the looping
     /// "counter" sound once it returns to zero, then clears sfxStarted so the sound can start
     /// again.
     /// </summary>
     int countAudioPoll = 0;
	/// <summary>
	/// DataSaveUtility key under which CheckRatingorLikeusPopups persists the boss-win counter.
	/// </summary>
	private const string BOSSCNT ="BOSSCNT";
    
    /// <summary>
    /// Hides the share button and clears m_isRecordingBtnOn on every enable.
    /// </summary>
    void CheckForRecordedVideoShare()
    {

        m_isRecordingBtnOn = false;
        videoshareBtn.SetActive(false);

    }

	private void OnEnable()
	{
        // VideoShareButtonClicked leaves the share button non-interactable, so it is re-enabled
        // each time the screen opens.
        var videobtn = videoshareBtn.GetComponent<Button>();
        videobtn.interactable = true;

        CheckForRecordedVideoShare();
        fightWon = false;

        if (m_isRecordingBtnOn)
        {
        }
        
        // Wallet values are read before any reward is credited; HudCurrencyAnimation later counts
        // from these same values up to value plus reward.
        m_playerGrindCurrency.text = GetPlayerGrindCurrency().ToUnit();
        m_playerPremiunCurrency.text = GetPlayerPremiumCurrency().ToUnit();
        m_playerIntel.text = GetPlayerIntel().ToUnit();
        CheckIntelMaxed();

		// While true, Update ignores Escape; it is cleared again for tutorial states before
		// PVP_ENDS and in OnDisable.
		Mainscript.OverrideBackKey = true;

		if (SingletonManager<GlobalManager>.Get.IsPVP)
		{
			EnablePVPUI ();
		} else {
			EnablePVEUI ();
		}

		if (SingletonManager<TutorialManager>.Get != null)
		{
			m_Tutstate = SingletonManager<TutorialManager>.Get.CurrentState ();
			if (SingletonManager<TutorialManager>.Get.CurrentState () < TutorialManager.TutorialState.PVP_ENDS) {
				Mainscript.OverrideBackKey = false;
			}
		}
		
		// Starts the white CTA tween on the continue button for every tutorial state up to and
		// including TUTORIAL_COMPLETED.
		if (SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState() <= TutorialManager.TutorialState.TUTORIAL_COMPLETED)
		{
			SingletonManager<GlobalManager> .Get.StartStopTweenAnimation (m_continueBtnWhiteCTA, true, true);
		}

		if (!SingletonManager<GlobalManager>.Get.IsPVP)
		{
			// fightWon has already been set by EnablePVEUI at this point, so the ad manager gets
			// the real PVE outcome.
			RGAdSupportManager.OnMissionEndPVE(fightWon);
		}
        // Both calls depend on m_colorWonorLose and fightWon, so they must stay after EnablePVEUI.
        SetColorsforWinLose(); 
        SetMissionObjectives();

    }

    /// <summary>
    /// Both branches recolour the share button's label and target graphic; only the chosen colour
    /// differs.
    /// </summary>
    void RecordButtonEnableDisable(bool _enableDisable)
    {
        Color color;
        if (_enableDisable)
        {
            var graph = videoshareBtn.GetComponent<Button>().targetGraphic;
            color = videoshareBtnEnableColor;
            videoshareBtnText.color = color;
            graph.color = color;
        }
        else
        {
            var graph = videoshareBtn.GetComponent<Button>().targetGraphic;
            color = videoshareBtnDisableColor;
            videoshareBtnText.color = color;
            graph.color = color;
        }
    }

	/// <summary>
	/// Shows the vault-maxed label exactly when the UI manager reports the intel limit reached, and
	/// hides it otherwise.
	/// </summary>
	public void CheckIntelMaxed()
	{
		if (m_uiManagerRef.IsPlayerMaxIntelLimitReached ())
			m_lblMaxedForVault.enabled = true;
		else
			m_lblMaxedForVault.enabled = false;
	}

      

	int GetPlayerGrindCurrency()
	{
        return SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency;
	}

	int GetPlayerPremiumCurrency()
	{
        return SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny;
    }

    int GetPlayerIntel()
    {
        return SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
    }

	/// <summary>
	/// Deactivating the GameObject stops this component's coroutines, so StopCountAudio may never
	/// reach its own stop call; the looping sound is stopped here instead, and the back-key
	/// override is released.
	/// </summary>
	private void OnDisable()
	{
        AudioController.Instance.StopUISound("counter");
		Mainscript.OverrideBackKey = false;
	}

	public void VideoShareButtonClicked()
    {
        RecordButtonEnableDisable(true);
        var recordingButton = videoshareBtn.GetComponent<Button>();
        recordingButton.interactable = false;
    }

	/// <summary>
	/// Hides obj when showobj is false. Otherwise, on obj and every descendant, a Button gets its
	/// interactable flag set, or else an Image or Text gets alpha 1 when interactable and 0.5 when
	/// not. Button takes precedence over Image, and Image over Text. Direct children are handled in
	/// the loop and again by the recursive call, which gives the same result because each setting
	/// is absolute.
	/// </summary>
	private void FadeinAnimation4AllChild(Transform obj, bool interactable, bool showobj = true)
	{
		obj.gameObject.SetActive (showobj);
		if (!showobj)
			return;
		
		var objimg = obj.GetComponent<Image>();
		var objtext = obj.GetComponent<Text>();
		var objbtn = obj.GetComponent<Button>();
		
		if (objbtn)
		{
			objbtn.interactable = interactable;
		}
		else if (objimg)
		{
			var color = objimg.color;
			color.a = interactable ? 1f : 0.5f;
			objimg.color = color;
		}
		else if (objtext)
		{
			var color = objtext.color;
			color.a = interactable ? 1f : 0.5f;
			objtext.color = color;
		}
		
		foreach (Transform o in obj)
		{
			objimg = o.GetComponent<Image>();
			objtext = o.GetComponent<Text>();
			objbtn = o.GetComponent<Button>();
			
			if (objbtn)
			{
				objbtn.interactable = interactable;
			}
			else if (objimg)
			{
				var color = objimg.color;
				color.a = interactable ? 1f : 0.5f;
				objimg.color = color;
			}
			else if (objtext)
			{
				var color = objtext.color;
				color.a = interactable ? 1f : 0.5f;
				objtext.color = color;
			}

			if (o.childCount > 0)
			{
				FadeinAnimation4AllChild(o, interactable, true);
			}
		}
	}

	/// <summary>
	/// All three icons are hidden first, so at most the one matching the type from
	/// GetNonZeroCurrency ends up visible. A type outside the three cases leaves all of them
	/// hidden.
	/// </summary>
	void CheckForPVECurrencyReward()
	{
        m_currencyGrindIcon.enabled = false;
        m_currencyPremiumIcon.enabled = false;
        m_currencyIntellIcon.enabled = false;

        CurrencyHolder _currencyReward = new CurrencyHolder();
        CurrencyItem _currencyItem = new CurrencyItem();
        _currencyReward.GrindCurrency = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.GrindCurrency;
        _currencyReward.PremiumCurrecny = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.PremiumCurrecny;
        _currencyReward.IntelCurrency = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.IntelCurrency;

        _currencyItem = _currencyReward.GetNonZeroCurrency();

        switch (_currencyItem.type)
        {
            case eCurrencyType.GRIND:
                m_currencyGrindIcon.enabled = true;
                break;
            case eCurrencyType.INTEL:
                m_currencyIntellIcon.enabled = true;
                break;
            case eCurrencyType.PREMIUM:
                m_currencyPremiumIcon.enabled = true;
                break;
        }
	}

    public void OnVideoRewardAvaliable(bool state)
    {
        videoRewardAvaliable = state;
    }

    /// <summary>
    /// Keeps the offered rewards and sets each one's baseGrind to the mission's non-zero currency
    /// value, which MultiplyReward multiplies. An element that is not a MultiplierReward throws at
    /// the cast.
    /// </summary>
    public void OnVideoReward(IEnumerable<IReward> rewards)
    {
        multiplierRewards = rewards;
        foreach (var r in multiplierRewards)
        {
            var mr = (MultiplierReward)r;
            mr.baseGrind = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.GetNonZeroCurrency().value;
        }
    }

    /// <summary>
    /// Continue is disabled while the video plays; MultiplyReward is the completion callback that
    /// re-enables it.
    /// </summary>
    public void OnVideoClick()
    {
        videoRewardAvaliable = fightWon = false;
        continueBtn.GetComponent<Button>().interactable = false;
        RewarderDelegate.PlayVideoFor(multiplierRewards, MultiplyReward);
    }

    /// <summary>
    /// If the app is paused while continue is disabled, for example while the rewarded video runs,
    /// continue is re-enabled so the player cannot be left without a way forward.
    /// </summary>
    void OnApplicationPause(bool _isPaused)
    {
        if(_isPaused && !continueBtn.GetComponent<Button>().IsInteractable())
        {
            continueBtn.GetComponent<Button>().interactable = true;
            ActivateContineBtn();
        }
    }

    /// <summary>
    /// Uses only the first multiplier. With baseGrind 100 and amount 2, rewardGrindValue becomes
    /// 200 and the label counts from 100 to 200; the wallet HUD counts up by the new 200, which
    /// GiveReward later credits.
    /// </summary>
    public void MultiplyReward() 
    {
        Debug.Log("########  Call Back recieved");
        MultiplierReward reward = (MultiplierReward)multiplierRewards.FirstOrDefault();
       
        int addition = (int)(reward.baseGrind * (reward.amount - 1));
        rewardGrindValue = (int)(reward.baseGrind * reward.amount);
        StartCoroutine(NumberAnimation(PVECurrencyValueTxt, rewardGrindValue, 1f, ActivateContineBtn, (int)reward.baseGrind)); 
        HudCurrencyAnimation (1f);
        StartTextSFX ();                             
        continueBtn.GetComponent<Button>().interactable = true;
        ActivateContineBtn();
    }

    /// <summary>
    /// Shows the continue button.
    /// </summary>
    void ActivateContineBtn() {
        continueBtn.SetActive(true);
        bool b1 = !(SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState() < TutorialManager.TutorialState.TUTORIAL_COMPLETED || replayBtn.activeSelf);
        bool b2 = SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed || SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed_Survival;
    }

	/// <summary>
	/// Picks one of three outcomes from lastmissionState: Completed or Completed_Survival is a win,
	/// any state ordered at or after Failed is a loss, and None is an abort. It sets the text,
	/// colour, reward amounts and icons for that outcome.
	/// </summary>
	void EnablePVEUI()
	{
		EnableGO (PVE_Container);
		if (SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed || SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed_Survival)
		{
			Result.Invoke ("won");
            fightWon = true;
            m_colorWonorLose = SingletonManager<ColorManager>.Get.Green_Color;
            m_WonorLoseText.text = I2.Loc.ScriptLocalization.Get("key_missionComplete");


            CheckForPVECurrencyReward();
            rewardXPValue = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.PlayerXPReward;

            // Try_Before_Buy missions take their currency amount from the UI manager by mission
            // key instead of from the mission reward.
            if (SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionCategory == eMissionCategory.Try_Before_Buy)
            {
                Debug.LogError("tbb mission reward");
                rewardGrindValue = m_uiManagerRef.GetTBBMissionRewardValue(SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.Key);
            }
            else
            {
                Debug.LogError("NON tbb mission reward");
                rewardGrindValue = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.GetNonZeroCurrency().value;
            }

			// In these four tutorial states the reward is fixed at 250 grind and 5 XP regardless
			// of the mission data, and lastmissionState is forced to Completed.
			if (SingletonManager<TutorialManager>.Get != null) {

				if (SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.VICTORY_1 ||
				    SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.REWARD_2 ||
				    SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.VICTORY_2 ||
				    SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.REWARDS_CURRENCY_INFO) {
					m_currencyGrindIcon.enabled = true;
					m_currencyPremiumIcon.enabled = false;
					rewardXPValue = 5;
					rewardGrindValue=250;
					SingletonManager<GlobalManager>.Get.lastmissionState = MissionManagerScript.MissionState.Completed;
					// Only VICTORY_1 and VICTORY_2 send an analytics event; it carries the fixed
					// 250 and the wallet's grind before crediting.
					switch  (SingletonManager<TutorialManager>.Get.CurrentState ()) {
					case TutorialManager.TutorialState.VICTORY_1:
							SingletonManager<TutorialManager>.Get.SendRGA("FTUE_1", "Mission_1_End", "Source", "1", rewardGrindValue.ToString(), SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency.ToString());
							break;
					case TutorialManager.TutorialState.VICTORY_2:
							SingletonManager<TutorialManager>.Get.SendRGA("FTUE_2", "Mission_2_End", "Source", "1", rewardGrindValue.ToString(), SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency.ToString());
							break;
					}
				}
			}

		}
        else if (SingletonManager<GlobalManager>.Get.lastmissionState >= MissionManagerScript.MissionState.Failed)
		{
            Debug.LogError("disabled");
            Result.Invoke ("lost");

            m_colorWonorLose = SingletonManager<ColorManager>.Get.Orange_Color;

            m_WonorLoseText.text = I2.Loc.ScriptLocalization.Get("key_missionFailed");
            // Rewards and labels are zeroed only when LastCompleteObjective is set; otherwise the
            // reward fields keep whatever they already held.
            if (SingletonManager<GlobalManager>.Get.LastCompleteObjective)
            {
                rewardXPValue = 0;
                rewardGrindValue = 0;
                m_currencyGrindIcon.enabled = true;
                XPValueTxt.text = "0";
                PVECurrencyValueTxt.text = "0";
            }
		}
        else if (SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.None)
        { // abort
            Debug.LogError("disabled");
            rewardXPValue = 0;
            rewardGrindValue = 0;

            m_colorWonorLose = SingletonManager<ColorManager>.Get.Orange_Color;

            m_WonorLoseText.text = I2.Loc.ScriptLocalization.Get("key_Aborted");
            
                m_currencyGrindIcon.enabled = true;
                XPValueTxt.text = "0";
                PVECurrencyValueTxt.text = "0";
          
        }


    }

    /// <summary>
    /// Invoke looks the method up by name, so renaming ActivateButtons silently breaks this delay.
    /// </summary>
    public void ActivateButtonsWithDelay(float delay) {
        Invoke("ActivateButtons", delay);
    }

    /// <summary>
    /// Every outcome ends by showing continue. Replay is hidden for a failure with
    /// LastCompleteObjective and shown for an abort; for a win it is left as it is.
    /// </summary>
    public void ActivateButtons() {
        if (SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed || SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed_Survival)
        {
            ActivateContineBtn();
        }
        else if (SingletonManager<GlobalManager>.Get.lastmissionState >= MissionManagerScript.MissionState.Failed)
        {
            if (SingletonManager<GlobalManager>.Get.LastCompleteObjective)
            {
                replayBtn.SetActive(false);
            }
            ActivateContineBtn();
        }
        else if (SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.None)
        {
            replayBtn.SetActive(true);
            ActivateContineBtn();
        }
    }

    void CheckForLossCnt()
    {
        
    }

    /// <summary>
    /// Counts the reward label from 0 to rewardGrindValue over about one second and then fires
    /// PVEevent1, while the wallet HUD counts up alongside.
    /// </summary>
    public void CurrencyAnimtion()
    {
        StartCoroutine(NumberAnimation(PVECurrencyValueTxt, rewardGrindValue, 1f, Event1Invoke));            
        HudCurrencyAnimation (1f);
    }

    /// <summary>
    /// Counts XP over about two seconds, then fires PVEevent2, and starts the unit-kill counters at
    /// the same time.
    /// </summary>
    public void XPAnimtion()
    {
        StartCoroutine(NumberAnimation(XPValueTxt, rewardXPValue, 2f, Event2Invoke));
        UnitsDestroyedAnimation();
    }

	private void Event1Invoke()
	{
		if (PVEevent1!=null) {
			PVEevent1.Invoke();
		}
	}

	private void Event2Invoke()
	{
		if (PVEevent2!=null) {
			PVEevent2.Invoke();
		}
	}

    /// <summary>
    /// The only place in this class that credits the wallet, and it does so only after a win.
    /// rewardGrindValue goes into the slot of the reward's currency type (grind in the fixed
    /// tutorial states), and rewardXPValue is added as player XP.
    /// </summary>
    void GiveReward()
    {
        if (SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed || SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed_Survival)
        {
            CurrencyItem itemReward = new CurrencyItem();
            itemReward = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.GetNonZeroCurrency();
            CurrencyHolder _currencyReward = new CurrencyHolder();
            if (SingletonManager<TutorialManager>.Get != null)
            {
                
                if (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.VICTORY_1 ||
                    SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.REWARD_2 ||
                    SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.VICTORY_2 ||
                    SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.REWARDS_CURRENCY_INFO)
                {
                    itemReward.type = eCurrencyType.GRIND;
                }
            }

            switch (itemReward.type)
            {
                case eCurrencyType.GRIND:
                    _currencyReward.GrindCurrency = rewardGrindValue;
                    break;
                case eCurrencyType.INTEL:
                    _currencyReward.IntelCurrency = rewardGrindValue;
                    break;
                case eCurrencyType.PREMIUM:
                    _currencyReward.PremiumCurrecny = rewardGrindValue;
                    break;
            }
            SingletonManager<GlobalManager>.Get.AddCurrency(_currencyReward);
            SingletonManager<GlobalManager>.Get.AddPlayerXp(rewardXPValue);
        }


    }




    /// <summary>
    /// Does nothing when the reward is zero or negative. Otherwise it picks the same currency type
    /// that GiveReward uses and counts that wallet label from its current value up to value plus
    /// reward.
    /// </summary>
    private void HudCurrencyAnimation(float animationspeed){

        if (rewardGrindValue <= 0)
            return;

        CurrencyHolder _currencyReward = new CurrencyHolder();
        CurrencyItem _currencyItem = new CurrencyItem();
        _currencyReward.GrindCurrency = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.GrindCurrency;
        _currencyReward.PremiumCurrecny = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.PremiumCurrecny;
        _currencyReward.IntelCurrency = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.IntelCurrency;

        _currencyItem = _currencyReward.GetNonZeroCurrency();
        if (SingletonManager<TutorialManager>.Get != null)
        {

            if (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.VICTORY_1 ||
                SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.REWARD_2 ||
                SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.VICTORY_2 ||
                SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.REWARDS_CURRENCY_INFO)
            {
                _currencyItem.type = eCurrencyType.GRIND;
            }
        }

        switch (_currencyItem.type)
        {
            case eCurrencyType.GRIND:
                StartCoroutine(NumberAnimation(m_playerGrindCurrency, GetPlayerGrindCurrency(), GetPlayerGrindCurrency() + rewardGrindValue, rewardGrindValue, animationspeed));
                break;
            case eCurrencyType.INTEL:
                // Intel is capped by vault capacity. With capacity 1000, wallet 900 and reward
                // 250, the sum 1150 reaches the cap, so rewardGrindValue becomes 100; because the
                // field itself changes, GiveReward later grants the capped 100.
                if ((rewardGrindValue + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency) >= SingletonManager<GlobalManager>.Get.m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(SingletonManager<GlobalManager>.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).VaultCapacity)
                    rewardGrindValue = SingletonManager<GlobalManager>.Get.m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(SingletonManager<GlobalManager>.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).VaultCapacity - SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
                StartCoroutine(NumberAnimation(m_playerIntel, GetPlayerIntel(), GetPlayerIntel() + rewardGrindValue, rewardGrindValue, animationspeed));
  
                break;
            case eCurrencyType.PREMIUM:
                StartCoroutine(NumberAnimation(m_playerPremiunCurrency, GetPlayerPremiumCurrency(), GetPlayerPremiumCurrency() + rewardGrindValue, rewardGrindValue, animationspeed));
                break;
        }
    }
	void EnablePVPUI(){
		EnableGO(PVP_Container);
	}


	/// <summary>
	/// Runs once per component lifetime after the first OnEnable, so the tutorial advance,
	/// analytics and popup check below do not repeat on later enables.
	/// </summary>
	void Start()
	{
        StartTextSFX ();	
		if(SingletonManager<TutorialManager>.Get !=null)
		{
			String assetName = null;
			String assetCount = null;

			CurrencyHolder _currencyReward = new CurrencyHolder();
			CurrencyItem _currencyItem = new CurrencyItem();
			_currencyReward.GrindCurrency = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.GrindCurrency;
			_currencyReward.PremiumCurrecny = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.PremiumCurrecny;
			_currencyReward.IntelCurrency = SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionReward.CurrencyReward.IntelCurrency;

			_currencyItem = _currencyReward.GetNonZeroCurrency();

			switch (_currencyItem.type)
			{
			case eCurrencyType.GRIND:
				assetName = "1";
				assetCount = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency.ToString();
				break;
			case eCurrencyType.INTEL:
				assetName = "2";
				assetCount = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency.ToString();
				break;
			case eCurrencyType.PREMIUM:
				assetName = "3";
				assetCount = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny.ToString();
				break;
			}

			switch  (SingletonManager<TutorialManager>.Get.CurrentState ()) {
			case TutorialManager.TutorialState.S3_GO_TO_MISSION:
				SingletonManager<TutorialManager>.Get.SendRGA("FTUE_3", "Mission_3_End", null,null,null,null);
				break;
			case TutorialManager.TutorialState.S4_GO_TO_MISSION:
				SingletonManager<TutorialManager>.Get.SendRGA("FTUE_4", "Mission_4_End", null,null,null,null);
				break;
			case TutorialManager.TutorialState.S5_GO_TO_MISSION:
				SingletonManager<TutorialManager>.Get.SendRGA("FTUE_5", "Mission_5_End", null,null,null,null);
				break;
			}

			// Advances the tutorial one step, except at PVE_ENDS and S6_REWARD_6, which GoToPVP
			// moves on from.
			if (!((SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.PVE_ENDS) || (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S6_REWARD_6)))
			{
				SingletonManager<TutorialManager>.Get.SetNextState ();
			}
		}


        
        // Same check as StartTextSFX: the counter sound starts only if a counting coroutine is
        // already running and the sound is not yet playing.
        if (countAudioPoll > 0 && !sfxStarted)
        {
            sfxStarted = true;

            AudioController.Instance.PlayUISound("counter", true);
            StartCoroutine(StopCountAudio());
        }

		CheckRatingorLikeusPopups ();

	}

    /// <summary>
    /// Starts the looping counter sound when at least one counting coroutine is active and the
    /// sound has not yet started; StopCountAudio then stops it once the count of running coroutines
    /// drops to zero.
    /// </summary>
    private void StartTextSFX()
    {
        if (countAudioPoll > 0 && !sfxStarted)
        {
            sfxStarted = true;

            AudioController.Instance.PlayUISound("counter", true);
            StartCoroutine(StopCountAudio());
        }
    }

    /// <summary>
    /// Shows 1, 2, … value, one number per delay seconds, and registers itself in countAudioPoll
    /// for its whole run. A value below 1 shows nothing.
    /// </summary>
    IEnumerator TextAnimation(Text textcomp, int value, float delay)
    {
        countAudioPoll++;
        for (int i = 1; i <= value; i++)
        {
            textcomp.text = i.ToString();
            yield return new WaitForSeconds(delay);

        }
        countAudioPoll--;
    }
    /// <summary>
    /// Polls every 0.1 s until no counting coroutine remains, then stops the sound and allows
    /// StartTextSFX to start it again.
    /// </summary>
    IEnumerator StopCountAudio()
    {
        while (countAudioPoll > 0)
            yield return new WaitForSeconds(0.1f);
        AudioController.Instance.StopUISound("counter");
        sfxStarted = false;
    }
    /// <summary>
    /// Shows start through end inclusive, one number per delay seconds.
    /// </summary>
    IEnumerator TextAnimation(Text textcomp, int start, int end, float delay)
    {
        countAudioPoll++;
        for (int i = start; i <= end; i++)
        {
            textcomp.text = i.ToString();
            yield return new WaitForSeconds(delay);

        }
        countAudioPoll--;
    }

    /// <summary>
    /// Counts from value toward amount, adding one step per frame. The step is amount divided by
    /// the estimated frame count, using integer division, with a minimum of 1. For 250 over 1 s at
    /// 60 fps: 250/60 gives 4, so the count takes about 63 frames. The final line replaces any
    /// overshoot with the exact amount. If value already reaches amount, it sets the label and
    /// fires the callback at once.
    /// </summary>
    IEnumerator NumberAnimation(Text textcomp, int amount, float duration, System.Action completeCallback = null, int value = 0)
    {
        Debug.Log("########  Number animation started"); 
        countAudioPoll++;
        AudioController.Instance.PlayUISound("counter", true);
        while (value < amount)
        {
            int numberofupdates = Mathf.RoundToInt(duration / Time.deltaTime);
            int incrementdelta = (Mathf.RoundToInt(amount / numberofupdates)) <= 0 ? 1 : Mathf.RoundToInt(amount / numberofupdates);
            value += incrementdelta;
            textcomp.text = value.ToString();

            yield return null;
        }
        // StopCountAudio is started while this coroutine still counts itself, so its first check
        // waits at least one poll and stops the sound only after every other counter has finished.
        StartCoroutine(StopCountAudio());
        textcomp.text = amount.ToString();
        countAudioPoll--;
        if (completeCallback != null)
            completeCallback.Invoke();
    }

    /// <summary>
    /// Counts the label from startAmt to amount, sizing the step from difference spread over
    /// duration. Unlike the other overload, it neither plays the sound nor touches countAudioPoll.
    /// </summary>
    IEnumerator NumberAnimation(Text textcomp, int startAmt, int amount, int difference, float duration, System.Action completeCallback = null)
    {
        while (startAmt < amount)
        {
            int numberofupdates = Mathf.RoundToInt(duration / Time.deltaTime);
            int incrementdelta = (Mathf.RoundToInt(difference / numberofupdates)) <= 0 ? 1 : Mathf.RoundToInt(difference / numberofupdates);
            startAmt += incrementdelta;
            textcomp.text = startAmt.ToString();

            yield return null;
        }
        textcomp.text = amount.ToString();
        if (completeCallback != null)
            completeCallback.Invoke();
    }

    /// <summary>
    /// Each frame it moves the running score toward amount by the elapsed fraction of duration,
    /// then sets the exact amount when time runs out.
    /// </summary>
    IEnumerator TextAnimation1(Text textcomp, int amount, float duration)
    {
        int score = 0;
        for (float timer = 0; timer < duration; timer += Time.deltaTime)
        {
            float progress = timer / duration;
            score = (int)Mathf.Lerp(score, amount, progress);
            textcomp.text = score.ToString();
            yield return null;
        }
        textcomp.text = amount.ToString();
    }

    public void ButtonClickReplay() {
        ReplayFunctionality();
    }

    private void ReplayFunctionality()
    {
        // Replay returns to the consumables screen.
        ParentManager.SwitchState("UGUIConsumables", true, false, false);
    }

    /// <summary>
    /// Continue handler for the PVE result; Update also calls it on Escape when not in PVP. It
    /// shows an interstitial, and fightWon here comes from MissionManagerScript.GetMissionState
    /// rather than lastmissionState.
    /// </summary>
    public void GoToPVP() {
		RGAdSupportManager.ShowInterstitialAd (RGAdSupportManager.fightEndPlacementValue);
        bool fightWon;
        fightWon = (MissionManagerScript.GetMissionState() == MissionManagerScript.MissionState.Completed || MissionManagerScript.GetMissionState() == MissionManagerScript.MissionState.Completed_Survival);
        
        if (SingletonManager<TutorialManager>.Get != null)
		{
			if (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S5_REWARDS_5)
			{
				SingletonManager<TutorialManager>.Get.ClearCTAs ();
			}

			// Every tutorial state from S3_INTRO_3 through TUTORIAL_COMPLETED ends the mission and
			// credits the reward here, before the state-specific handling below.
			if ((SingletonManager<TutorialManager>.Get.CurrentState() >= TutorialManager.TutorialState.S3_INTRO_3) && 
			    (SingletonManager<TutorialManager>.Get.CurrentState() <= TutorialManager.TutorialState.TUTORIAL_COMPLETED)) 
			{
				SingletonManager<GlobalManager>.Get.OnMissionEnd(fightWon);
				GiveReward();
			}		

			if(SingletonManager<GlobalManager>.Get.IsPVP) {
                SingletonManager<TutorialManager>.Get.SendRGA("FTUE_PVP", "PVP_Mission_End", "Source", "2", rewardIntelvalue.ToString(), SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency.ToString());
			}
			
			// Each tutorial state saves its checkpoint, syncs game data and picks the next screen.
			// The map is opened only when IncrementAndcheckTutorialSceneToLoad returns false,
			// apart from the unconditional cases.
			switch (SingletonManager<TutorialManager>.Get.CurrentState())
			{
                case TutorialManager.TutorialState.REWARDS_CURRENCY_INFO:
				SingletonManager<TutorialManager>.Get.SaveNextCheckPoint ();
				GiveReward();
				AsyncController.Instance.UpdatePlayerGameData();

				// Marks local data as changed before any screen switch.
				PlayerPrefs.SetInt("SS2GA.HAS_LOCAL_MODIFICATIONS", 1);
				if(!SingletonManager<TutorialManager>.Get.IncrementAndcheckTutorialSceneToLoad())
				{		
						ParentManager.SwitchState("UGUIMapScreen", true, true);				
				}
					break;
					
				case TutorialManager.TutorialState.S4_REWARD_4:
				case TutorialManager.TutorialState.S5_REWARDS_5:
					{
						SingletonManager<TutorialManager>.Get.SaveNextCheckPoint();
						AsyncController.Instance.UpdatePlayerGameData();

						PlayerPrefs.SetInt("SS2GA.HAS_LOCAL_MODIFICATIONS", 1);
						if(!SingletonManager<TutorialManager>.Get.IncrementAndcheckTutorialSceneToLoad())
						{
							SingletonManager<GlobalManager>.Get.m_gameData.Tier1UnlockedPopUp=true;
							ParentManager.SwitchState("UGUIMapScreen", true, true);
						}
					}
					break;
					
				case TutorialManager.TutorialState.S6_REWARD_6:
					{
						SingletonManager<GlobalManager>.Get.GiveDefaultConsumable();
						
						SingletonManager<TutorialManager>.Get.SaveNextCheckPoint ();
						AsyncController.Instance.UpdatePlayerGameData();
						if(!SingletonManager<TutorialManager>.Get.IncrementAndcheckTutorialSceneToLoad())
						{
							
							ParentManager.SwitchState("UGUIMapScreen", true, true);
						}
						
						// The state is moved to PVE_ENDS and the PVP tutorial marked visited only
						// after the scene check, and the FTUE state is then saved.
						SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.PVE_ENDS, false);					
						SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.IsPvpFtueVisited = true;
						SingletonManager<GlobalManager>.Get.m_playerProfile.SavePlayerFTUEState();
					}
					break;
					
				case TutorialManager.TutorialState.S3_REWARD_3:
					{
						// Passes through the consumable state to S4_GO_TO_MAPSCREEN, credits the
						// reward, grants one missile strike consumable, syncs, and then opens the
						// map unconditionally.
						SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S3_REWARD_3_CONSUMABLE, false, true);
						GiveReward();
						SingletonManager<GlobalManager>.Get.OnMissionEnd(fightWon);
						SingletonManager<TutorialManager>.Get.SaveNextCheckPoint ();
						SingletonManager<TutorialManager>.Get.GoToState(TutorialManager.TutorialState.S4_GO_TO_MAPSCREEN,false);
						SingletonManager<GlobalManager>.Get.m_playerProfile.AddConsumables(TypeInfoScript.ConsumableType.LA_MISSILESTRIKE, 1);
						AsyncController.Instance.UpdatePlayerGameData();
						
						if (SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S4_GO_TO_MAPSCREEN) {
							SingletonManager<TutorialManager>.Get.SendRGA("FTUE_3", "Collect_Airstrike", null,null,null,null);
						}
						
						ParentManager.SwitchState("UGUIMapScreen", true, true);
					}
					break;
				case TutorialManager.TutorialState.REWARD_2:
					{
						// Does not leave the screen; it opens the tutorial reward popup under the
						// object tagged "Canvas" and moves the tutorial popup to the front.
						GameObject temp = GameObject.FindGameObjectWithTag("Canvas");
						PopupController.Instance.ActivatePopup("FTUERewardScreen(New)", temp, SlideFrom.RIGHTSIDE);
						SingletonManager<TutorialManager>.Get.FTUEPOpUp.GetComponent<RectTransform>().SetAsLastSibling();
					}
						break;
						
					case TutorialManager.TutorialState.PVE_ENDS:
						ParentManager.SwitchState ("UGUIMapScreen", true, true);
						AsyncController.Instance.UpdatePlayerGameData();
					break;
                case TutorialManager.TutorialState.TUTORIAL_COMPLETED:
                    {
                        ParentManager.SwitchState("UGUIMapScreen", true, true);
                        AsyncController.Instance.UpdatePlayerGameData();
                    }
                    break;
                }
		}
		else
		{
			// Outside any tutorial: end the mission, credit the reward, open the map and sync.
			SingletonManager<GlobalManager>.Get.OnMissionEnd(fightWon);
			GiveReward();
			ParentManager.SwitchState("UGUIMapScreen", true, true);
			AsyncController.Instance.UpdatePlayerGameData();

		}
    }

    public override void Update()
	{


		// Escape is handled only while OverrideBackKey is false. In order: S5_REWARDS_5 blocks it
		// with a toast, an open popup is closed, and otherwise the screen continues through the
		// PVP or PVE path.
		if ((!Mainscript.OverrideBackKey ) && Input.GetKeyUp(KeyCode.Escape))
		{
			if (SingletonManager<TutorialManager>.Get != null && SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S5_REWARDS_5) {
				AndroidUtil.ShowToast (ScriptLocalization.Get ("key_backkey_block"), ToastDuration.SHORT, ToastPosition.BOTTOM);
			} else if (PopupController.Instance.popUpHistory.Count > 0) {
				PopupController.Instance.DeactivatePopup ();
			} else {
				if (SingletonManager<GlobalManager>.Get.IsPVP)
					m_PVPRewardScreen.GoToMapScreen ();
				else
					GoToPVP ();
			}
		}
	}
	/// <summary>
	/// Yes quits the application; No closes the popup.
	/// </summary>
	void CallQuitPopup()
	{
		SimpleYesNoPopup simplepopup = (SimpleYesNoPopup)PopupController.Instance.ActivatePopup("SimpleYesNoPopup", null, SlideFrom.RIGHTSIDE);
		simplepopup.SetPopUpInformation("key_quitconfirmation", "key_quitmsg", YesResponse, NoResponse, "key_nolabel", "key_yeslabel");
	}
	
	void YesResponse()
	{
		Application.Quit();
	}
	
	void NoResponse()
	{
		PopupController.Instance.DeactivatePopup();
	}

	#region Rate us and fb popup

	/// <summary>
	/// Only a win on a mission that is neither Grind nor Try_Before_Buy is considered.
	/// </summary>
	void CheckRatingorLikeusPopups()
	{
		bool fightWon = false;
		if (SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed || SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Completed_Survival)
			fightWon = true;

		if ((SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionCategory != eMissionCategory.Grind) && (SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionCategory != eMissionCategory.Try_Before_Buy)
            && fightWon)
		{
			int bosscount = 0;

			// The first eligible win only creates the key with 0. After that, a Boss or Mini_Boss
			// win stores the saved count plus one, and any other win stores 0. Example: saved 2
			// and a boss win gives 3.
			if (DataSaveUtility.Instance.HasKey (BOSSCNT))
			{    			
				if ((SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionCategory == eMissionCategory.Boss)||
					(SingletonManager<GlobalManager>.Get.m_CurrentSelectedMission.MissionCategory == eMissionCategory.Mini_Boss))
				{    			
					bosscount = DataSaveUtility.Instance.GetInt (BOSSCNT,0);
					bosscount++;
				}
			}
			else
			{
				bosscount = 0;
			}
			DataSaveUtility.Instance.SetInt (BOSSCNT,bosscount);

			// An odd count (3) takes the rate-us path and an even non-zero count (4) takes the
			// like-us path. Either path is also taken while its manager has shown no popup yet,
			// with rate-us checked first. The callback is assigned before ValidateConditions, and
			// the popup count rises only when validation passes.
			if (((bosscount!= 0) && ( (bosscount % 2) == 1)) || SingletonManager<GlobalManager>.Get.m_AppRatingManager.PopupCount == 0)
			{
				SingletonManager<GlobalManager>.Get.m_AppRatingManager.RatingSystemInvoke = CallRatingPopup;
				if (SingletonManager<GlobalManager>.Get.m_AppRatingManager.ValidateConditions(false))
				{
					SingletonManager<GlobalManager>.Get.m_AppRatingManager.IncPopupCount ();
				}
			}
			else if (((bosscount!= 0) && ( (bosscount % 2) == 0)) || SingletonManager<GlobalManager>.Get.m_AppLikeUsManager.PopupCount == 0)
			{
				SingletonManager<GlobalManager>.Get.m_AppLikeUsManager.RatingSystemInvoke = CallLikeUsPopup;
				if (SingletonManager<GlobalManager>.Get.m_AppLikeUsManager.ValidateConditions(false))
				{
					SingletonManager<GlobalManager>.Get.m_AppLikeUsManager.IncPopupCount ();
				}
			}
		}
	}

	/// <summary>
	/// If parsing fails, int.TryParse sets countval to 0, which replaces the default of 4. When
	/// _forRateUs is true but the rating session count is not above the threshold, the like-us
	/// session count is still compared.
	/// </summary>
	bool IsSessionCorrect(bool _forRateUs)
	{
		int countval = 4;

		if (_forRateUs)
			int.TryParse (PluginsManager.GetVariableValue("SessionCountRU"), out countval);
		else
			int.TryParse (PluginsManager.GetVariableValue("SessionCountLU"), out countval);

		if (_forRateUs && SingletonManager<GlobalManager>.Get.m_AppRatingManager.SessionCount > countval)
			return true;
		else if (SingletonManager<GlobalManager>.Get.m_AppLikeUsManager.SessionCount > countval)
			return true;

		return false;
	}


    void CallRatingPopup()
    {
		Debug.LogWarning("rate us pop up");
		// The looping counter sound is stopped before the popup covers the screen.
		AudioController.Instance.StopUISound("counter");
        RateOrLikeUsPopup ratepopup = (RateOrLikeUsPopup)PopupController.Instance.ActivatePopup("RateOrLikeUsPopup");
        ratepopup.SetPopUpInformation("Rate", "key_Enjoy_confirmation", "key_RATE_US", "key_Remind", "key_RATE_US");
    }

    /// <summary>
    /// Stores the confirmation and swaps the popup for the like-us message.
    /// </summary>
    void EnjoyGameYesResponse()
    {
		SendRGAonRateOrLikeUs("Rate_Us_Popup", "Yes");
        DataSaveUtility.Instance.SetInt("Rateconfirmation", 1);
        PopupController.Instance.DeactivatePopup();
        RateOrLikeUsPopup ratepopup = (RateOrLikeUsPopup)PopupController.Instance.ActivatePopup("RateOrLikeUsPopup");
        ratepopup.SetPopUpInformation("Rate", "key_Likeus_Msg", "key_LIKE_US", "key_Remind", "key_RATE_US");
    }

    void EnjoyGameNoResponse()
    {
		SendRGAonRateOrLikeUs("Rate_Us_Popup", "No");
        PopupController.Instance.DeactivatePopup();
        
        // Records that the player has been asked this session.
        SingletonManager<GlobalManager>.Get.m_AppRatingManager.AskedForSession();
    }

    void CallLikeUsPopup()
    {
		Debug.LogWarning("like us pop up");
		AudioController.Instance.StopUISound("counter");
        RateOrLikeUsPopup ratepopup = (RateOrLikeUsPopup)PopupController.Instance.ActivatePopup("RateOrLikeUsPopup");
        ratepopup.SetPopUpInformation("FacebookLike", "key_Likeus_confirmation", "key_LIKE_US", "key_Remind", "key_LIKE_US");
    }

    void LikeUsYesResponse()
    {
		SendRGAonRateOrLikeUs("Like_Us_Popup", "Yes");
        DataSaveUtility.Instance.SetInt("FacebookLikeconfirmation", 1);

        PopupController.Instance.DeactivatePopup();
        RateOrLikeUsPopup ratepopup = (RateOrLikeUsPopup)PopupController.Instance.ActivatePopup("RateOrLikeUsPopup");
        ratepopup.SetPopUpInformation("FacebookLike", string.Empty, "key_Likeus_Msg", "key_Remind", "key_LIKE_US");
    }

    void LikeUsNoResponse()
    {
		SendRGAonRateOrLikeUs("Like_Us_Popup", "No");
        PopupController.Instance.DeactivatePopup();
        
        SingletonManager<GlobalManager>.Get.m_AppLikeUsManager.AskedForSession();
    }

    /// <summary>
    /// Sends the popup name and the answer, plus the profile's last mission, result, boss and
    /// winning mission in parameters 5 to 8.
    /// </summary>
    void SendRGAonRateOrLikeUs(string RorLeve, string sube)
    {
        RGAEvent rgaEvent = new RGAEvent();
        rgaEvent.EventName = RorLeve;
        rgaEvent.Param_0 = sube;
        rgaEvent.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        rgaEvent.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        rgaEvent.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        rgaEvent.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        rgaEvent.SendEvent();
    }

	#endregion

	/// <summary>
	/// Applies the outcome colour chosen in EnablePVEUI to the four kill counters and the result
	/// title.
	/// </summary>
	void SetColorsforWinLose()
	{
        m_PVEInfantryValue.color = m_colorWonorLose;
        m_PVESamValue.color = m_colorWonorLose;
        m_PVEVehcilesValue.color = m_colorWonorLose;
        m_PVEAirCraftValue.color = m_colorWonorLose;
        m_WonorLoseText.color = m_colorWonorLose;  
	}

    public void UnitsDestroyedAnimation()
    {
		int airCraftDestroyed = (int)StatManagerScript.GetStat(StatsKey.HeliEnemiesKilledByPlayer);
		int infantryDestroyed = (int)StatManagerScript.GetStat(StatsKey.AllSoldierEnemiesKilledByPlayer);
		// The vehicle figure is the all-vehicle stat minus the helicopter stat, so aircraft shown
		// in their own label are not counted again. For example, 12 and 3 shows 9 vehicles.
		int vehicleDestroyed = (int)StatManagerScript.GetStat(StatsKey.AllVehicleEnemiesKilledByPlayer) -airCraftDestroyed;
		int samDestroyed = (int)StatManagerScript.GetStat(StatsKey.AllAAEnemiesKilledByPlayer);

		StartCoroutine(NumberAnimation(m_PVEInfantryValue, infantryDestroyed, 2f));
		StartCoroutine(NumberAnimation(m_PVESamValue, samDestroyed, 2f));
		StartCoroutine(NumberAnimation(m_PVEVehcilesValue, vehicleDestroyed, 2f));
		StartCoroutine(NumberAnimation(m_PVEAirCraftValue, airCraftDestroyed, 2f));

    }

	/// <summary>
	/// Existing rows are destroyed before returning for drone-killed or aborted missions, so no
	/// stale objectives remain on screen.
	/// </summary>
	public void SetMissionObjectives()
	{
		foreach (GameObject _old in m_lstObjectives)
			GameObject.Destroy(_old);
		m_lstObjectives.Clear();
        
        if(SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.Failed_DroneKilled ||
            SingletonManager<GlobalManager>.Get.lastmissionState == MissionManagerScript.MissionState.None)
        {
            return;
        }

        // Builds one row per result objective from the template, parented to the grid without
        // keeping world position.
        for (int i = 0; i < SingletonManager<GlobalManager>.Get.m_ResultScreenObjectives.Count; i++)
		{
			GameObject _temp = GameObject.Instantiate(m_ObjectiveTemplate.gameObject) as GameObject;
			_temp.transform.SetParent(m_ObjectiveGrid, false);
			_temp.SetActive(true);
			_temp.name = "objective" + i;


			ResultScreenObjectiveTemplate obj = _temp.GetComponent<ResultScreenObjectiveTemplate>();

            Sprite sprite = null;

            if (!string.IsNullOrEmpty(SingletonManager<GlobalManager>.Get.m_ResultScreenObjectives[i].iconName))
            {
                sprite = Utils.UtilityClass.Load<Sprite> ("UIIcons/ObjectiveChevrons/" + SingletonManager<GlobalManager>.Get.m_ResultScreenObjectives[i].iconName);
			}
			// The icon is hidden when no name is given or the sprite fails to load.
			obj.m_ObjectiveIcon.sprite = sprite;
			obj.m_ObjectiveIcon.gameObject.SetActive (sprite!= null);

			int currentObjectiveVal = (int)SingletonManager<GlobalManager>.Get.m_ResultScreenObjectives [i].ProgressVal;
			int totalObjectiveVal = (int)SingletonManager<GlobalManager>.Get.m_ResultScreenObjectives [i].MaxProgressVal;

            // The current value is tinted with the outcome colour, and the total is drawn smaller
            // after a slash, both formatted to two digits.
            obj.m_ObjectiveProgress.text = SingletonManager<ColorManager>.Get.SetColor(m_colorWonorLose, currentObjectiveVal.ToFormat("{0:00}")) + "<size=28>/ " + totalObjectiveVal.ToFormat("{0:00}") + "</size>";
            obj.m_ObjectiveDescText.text = ScriptLocalization.Get(SingletonManager<GlobalManager>.Get.m_ResultScreenObjectives[i].Desc);

			// Only the sprite is chosen here; the status image itself is shown when the row's fade
			// finishes in AnimateStatusimg.
			obj.m_ObjectiveStatus_Img.sprite = fightWon ? obj.m_ObjectiveStatusTickImg.sprite:obj.m_ObjectiveStatusCrossImg.sprite;

			m_lstObjectives.Add (_temp);
		}
	}

    /// <summary>
    /// Rows animate from last to first with staggered delays. With 3 rows and atime 0.5, rows 2, 1
    /// and 0 start at 0, 0.5 and 1.0 s, and AnimateRewards runs at 1.5 s.
    /// </summary>
    public void CheckForMissionObjectivesAnimation(float atime)
    {
        int i = 0;
        for (int j = m_lstObjectives.Count - 1; j >= 0; j--)
        {
            StartCoroutine(AnimateMissionObjectives(m_lstObjectives[j], i * atime));
            i++;
        }
        Invoke("AnimateRewards", m_lstObjectives.Count * atime);
    }

    /// <summary>
    /// After the delay, the row's CanvasGroup fades to 1 over 0.3 s, and its status image is then
    /// revealed.
    /// </summary>
    IEnumerator AnimateMissionObjectives(GameObject obj, float atime = 0.5f)
    {
        Debug.LogWarning("Animation for =" + obj.name);
        yield return new WaitForSeconds(atime);
        CanvasGroup cgrp = obj.GetComponent<CanvasGroup>();
        m_tempObj = obj.GetComponent<ResultScreenObjectiveTemplate>();
        cgrp.DOFade(1f, 0.3f).SetLoops(1).OnComplete(AnimateStatusimg);

    }
    /// <summary>
    /// Shared by every AnimateMissionObjectives coroutine. The fade callback reveals the status of
    /// whichever row most recently wrote it, so each row's delay should elapse after the previous
    /// row's 0.3 s fade completes.
    /// </summary>
    ResultScreenObjectiveTemplate m_tempObj;
    void AnimateStatusimg()
    {
        m_tempObj.m_ObjectiveStatus_Img.gameObject.SetActive(true);
    }

	/// <summary>
	/// Called through Invoke by name from CheckForMissionObjectivesAnimation, after the objective
	/// rows have been scheduled; it starts the rewards and units-destroyed tweens.
	/// </summary>
	void AnimateRewards()
	{
		m_pveRewardsEarnedDT.DOPlay ();
		m_pveUnitsDestroyedDT.DOPlay ();
	}
}
