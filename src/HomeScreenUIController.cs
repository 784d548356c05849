/*
 * Drives the home screen. It enables or disables the navigation buttons according to tutorial
 * state and player level, and it shows the equipped vehicle as a 3D model that can be rotated. It
 * also displays and collects the intel currency that builds up in the player profile. OnEnable
 * subscribes to the intel generator and to tutorial progression, and OnDisable removes both, so
 * each generated amount runs RefreshIntelData, which updates the slider and labels and then
 * CollectBtnCTAs. CollectIntel moves uncollected intel into the wallet up to the vault capacity,
 * counts the label down and syncs game data, while navigation methods send an analytics event
 * before switching screens.
 */
using UnityEngine;
using UnityEngine.UI; 
using System.Collections;
using Utils;
using I2.Loc;
using System;
using DG.Tweening;
using System.Collections.Generic; 

public class HomeScreenUIController : BaseUIController
{   
    public GameObject m_baseCTA;
    string m_counterAnimString;

    public GameObject m_pvpLockedBaseInfo, m_pvpUnlockedBaseInfo,m_imgDiamondIntelAnimation;
    CounterIncrementDecrement m_intelCounterAnim;

    public Text m_vaultLimitMaxedInfo;
    public GameObject m_3DVehicleRawImage;
    public float m_3DVehicleDragRotationSpeed, m_3DVehicleNormalRotationSpeed;

    GameObject m_instantiated3DVehicle;

    public Transform m_vehiclePosition;

    public Slider m_sliderIntelCurrency;
    public Text m_playerCollectibleIntelInfo, m_playerIntelVal;

    public Text m_intelCollectedPerHour;
    public Text m_playerBaseDefenseRating;
    public Text m_playerEquipedVehicleName, m_playerEquipedVehicleThreatRating;

    public GameObject m_collectBtnCTA,m_collectBtn,m_GlobeBtnRipple,m_GlobeBtn;
    public GameObject m_BaseBuildingContainer, m_BaseBuildingBtn, m_StoreBtn, m_iapBtn;

	public GameObject m_newsFeedMgr, m_newsFeed;
    public GameObject m_googleBtn,m_gameCenterBtn;
    public PVPLeagueDisplayGroup leagueinfo;



	#region Unity Functions
    /// <summary>
    /// Before the tutorial is finished, the globe, base-building and store buttons start locked,
    /// and the globe ripple is hidden; OnEnable and OnTutorialProgression unlock them at specific
    /// tutorial states.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        if(!SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.TutorialCompleted)
        {
            m_GlobeBtnRipple.SetActive(false);
            m_GlobeBtn.GetComponent<Button>().interactable = false;
            m_BaseBuildingBtn.GetComponent<Button>().interactable = false;
            m_StoreBtn.GetComponent<Button>().interactable = false;
        }
    }

	public override void Start ()
	{
        // IsGameLaunch is a flag on the global manager, so the launch interstitial is shown once
        // while that flag stays set, not each time this screen starts.
        if(!SingletonManager<GlobalManager>.Get.IsGameLaunch)
        {
            RGAdSupportManager.ShowInterstitialAd("game_launch");
            SingletonManager<GlobalManager>.Get.IsGameLaunch = true;
        }


        // The analytics event object is created here and reused by SendRGA, so none of the
        // navigation or collect handlers may run before Start.
        tmpRg = new RGAEvent();
        if (m_IntialPrefab != null)
        {
            SwitchState(m_IntialPrefab.name, false, false, false);
        }

        // RefreshIntelData runs here because OnEnable only subscribes to later generator updates
        // and does not fill the intel UI itself.
        m_intelCounterAnim = m_sliderIntelCurrency.GetComponent<CounterIncrementDecrement>();

        RefreshIntelData();
    }

    /// <summary>
    /// Tutorial progression callback, subscribed in OnEnable only when a TutorialManager exists.
    /// Reaching S3_HOMESCREEN_MSG_2 is the step that unlocks the globe button; other states leave
    /// the buttons unchanged.
    /// </summary>
    void OnTutorialProgression()
    {
        if(null == SingletonManager<TutorialManager>.Get)
        {
            return;
        }
        TutorialManager.TutorialState tutorialState = SingletonManager<TutorialManager>.Get.CurrentState();

        switch(tutorialState)
        {
            case TutorialManager.TutorialState.S3_HOMESCREEN_MSG_2:

            		m_GlobeBtn.GetComponent<Button>().interactable = true;
            		m_GlobeBtnRipple.SetActive(true);
            	break;
        }

    }

	public override void Update ()
	{
		base.Update ();

		// When the back key is overridden, Escape first closes the most recent popup in the
		// history, and only with no popup open asks to quit.
		if(Mainscript.OverrideBackKey && Input.GetKeyUp (KeyCode.Escape)) 
		{
			if(PopupController.Instance.popUpHistory.Count > 0)
				PopupController.Instance.DeactivatePopup();
			else
				CallQuitPopup();
		}
    }

    /// <summary>
    /// Opens the yes/no popup with YesResponse and NoResponse as its callbacks and shows the exit
    /// interstitial at the same time.
    /// </summary>
    void CallQuitPopup()
    {
        SimpleYesNoPopup yesnoPopup = (SimpleYesNoPopup)PopupController.Instance.ActivatePopup("SimpleYesNoPopup");

        yesnoPopup.SetPopUpInformation("key_quitconfirmation", "key_quitmsg",
                                        YesResponse, NoResponse,
                                        "key_nolabel", "key_yeslabel");

        RGAdSupportManager.ShowInterstitialAd("game_exit");
    }

    void YesResponse()
    {
        // Data is saved before Application.Quit so progress made since the last save is kept.
        SingletonManager<GlobalManager>.Get.SaveAllData();
        Application.Quit();
    }

    void NoResponse()
    {
        PopupController.Instance.DeactivatePopup();
    }

    public override void OnEnable ()
	{
        Debug.LogError("*************************CureentLEVEL:"+SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level);
        Debug.LogError("*************************CureentXP:" + SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.XPAmount);
        m_googleBtn.SetActive(false);
        m_gameCenterBtn.SetActive(false);
        SingletonManager<GlobalManager>.Get.EntryScreenforIapRGA = "Main_Menu";
        RGAdSupportManager.ShowInterstitialAd("main_menu");
        base.OnEnable ();

        // Paired with the removal in OnDisable; without it, generated intel would not refresh the
        // slider while this screen is shown.
        SingletonManager<GlobalManager>.Get.m_intelGenerator.m_intelDelegate += OnIntelGenerated;

        m_uiManagerRef.IsLevelUp ();

        // Back-key override is on by default and switched off for the early tutorial states below
        // PVP_TUTORIAL_PRE; OnDisable turns it off again.
        Mainscript.OverrideBackKey = true;

        if(null != SingletonManager<TutorialManager>.Get)
        {
            if(SingletonManager<TutorialManager>.Get.CurrentState() < TutorialManager.TutorialState.PVP_TUTORIAL_PRE)
            {
                Mainscript.OverrideBackKey = false;
            }

            // With a TutorialManager present the IAP button starts disabled, and only the reward
            // and PVE_ENDS states below re-enable it; in any state not listed, the buttons keep
            // their previous interactable values.
            m_iapBtn.GetComponent<Button>().interactable = false;
            MessageManagerScript.TutorialProgressionEventList += OnTutorialProgression;

			// Tutorial steps from S3 through S5 run on this screen and the map, so every
			// navigation button is locked while one of them is active.
			if(SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S3_GO_TO_HOMESCREEN || 
				SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S3_HOMESCREEN_MSG_1 || 
				SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S3_HOMESCREEN_MSG_2 || 
				SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S4_MAPSCREEN_MSG_1 || 
				SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S4_MAPSCREEN_MSG_1_HIDE|| 
				SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S4_MAPSCREEN_MSG_1_HIDE|| 
				SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S5_MAPSCREEN_MSG_1||
				SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S5_LOADOUT_ARROW||
				SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S5_PURCHASE_MSG ||
				SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S5_MET_THREAT_RATING)
			{
				m_GlobeBtnRipple.SetActive(false);
				m_GlobeBtn.GetComponent<Button>().interactable = false;
                m_iapBtn.GetComponent<Button>().interactable = false;
				m_BaseBuildingBtn.GetComponent<Button>().interactable = false;
                
				Debug.LogError("diabling iap btn");
				m_StoreBtn.GetComponent<Button>().interactable = false;
			}

			// After the PVE rewards or the end of PVE, the tutorial lets the player move freely
			// again, so all navigation buttons are unlocked.
			if(SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.PVE_ENDS ||
				SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S6_REWARD_6 ||
				SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S5_REWARDS_5)
			{
				m_GlobeBtnRipple.SetActive(true);
                Debug.LogError("enable iap btn");
                m_GlobeBtn.GetComponent<Button>().interactable = true;
                m_iapBtn.GetComponent<Button>().interactable = true;
				m_BaseBuildingBtn.GetComponent<Button>().interactable = true;
				m_StoreBtn.GetComponent<Button>().interactable = true;
			}
        }
		else
		{
			// Without a TutorialManager, the news feed is shown and every navigation button is
			// unlocked; both news-feed objects are optional.
			if(null != m_newsFeedMgr )
			{
				m_newsFeedMgr.SetActive (true);
			}

			if(null != m_newsFeed  )
			{
				m_newsFeed.SetActive (true);
			}
            m_iapBtn.GetComponent<Button>().interactable = true;
            m_GlobeBtnRipple.SetActive(true);
			m_GlobeBtn.GetComponent<Button>().interactable = true;
			m_BaseBuildingBtn.GetComponent<Button>().interactable = true;
			m_StoreBtn.GetComponent<Button>().interactable = true;
           
        }

        // Level 3 is the same threshold SetAllUIInfo uses to unlock PvP base info, so the base
        // call-to-action only appears once PvP is available.
        if (SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level >= 3)
        {
            m_baseCTA.SetActive(true);
        }
        else
        {
            m_baseCTA.SetActive(false);
        }
		SetEventInfo();
        m_BaseBuildingContainer.SetActive(false);
	}

    /// <summary>
    /// If the running league data is already loaded, it fills the league panel, starts its
    /// countdown coroutine and detaches itself from OnGotrunningLeague. Otherwise it subscribes to
    /// that event so it runs again once the data arrives. Removing a handler that was never added
    /// is a no-op for C# events.
    /// </summary>
    void SetEventInfo()
    {   if(AsyncController.Instance.Currentleaguedata!=null)
        {
            leagueinfo.SetValues(AsyncController.Instance.Currentleaguedata); 
            StartCoroutine(leagueinfo.SetTimer(AsyncController.Instance.Currentleaguedata));
            AsyncController.Instance.OnGotrunningLeague -= SetEventInfo;
        }
        else
        {
            AsyncController.Instance.OnGotrunningLeague += SetEventInfo;
        }    
    }

	public override void OnDisable ()
	{ 
		base.OnDisable ();
        Mainscript.OverrideBackKey = false;

        // The vehicle model is created in SetAllUIInfo on each refresh, so it is destroyed here to
        // avoid leaving it in the scene after the screen closes.
        DestroyImmediate(m_instantiated3DVehicle);
        SingletonManager<GlobalManager>.Get.m_intelGenerator.m_intelDelegate -= OnIntelGenerated;

        // The tutorial unsubscribe mirrors OnEnable, which subscribes only when a TutorialManager
        // exists.
        if (SingletonManager<TutorialManager>.Get != null)
        {
            MessageManagerScript.TutorialProgressionEventList -= OnTutorialProgression;
        }
    }

    public void TakeSurvey()
    {
        Application.OpenURL("https://www.surveymonkey.com/r/SURVEY_ID");
    }
    #endregion Unity Functions
    /// <summary>
    /// Sets the PvP base panels by the level-3 rule, shows the equipped vehicle's localized name
    /// and threat rating, and loads its prefab from the UI vehicle folder by model name. The new
    /// instance is handed to the SwipeAndRotate on the raw image so dragging rotates it, and the
    /// method ends by refreshing the intel display.
    /// </summary>
    public override void SetAllUIInfo()
	{
		base.SetAllUIInfo ();

        if(SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level >= 3)
        {
            m_pvpLockedBaseInfo.SetActive(false);
            m_pvpUnlockedBaseInfo.SetActive(true);
        }
        else
        {
            m_pvpLockedBaseInfo.SetActive(true);
            m_pvpUnlockedBaseInfo.SetActive(false);
        }

        m_vaultLimitMaxedInfo.enabled = false;
        m_playerEquipedVehicleName.text = ScriptLocalization.Get(m_uiManagerRef.GetCurrentEquipedVehicleName());
        m_playerEquipedVehicleThreatRating.text = m_uiManagerRef.GetCurrentEquipedVehicleThreatRating().ToUnit();
        m_uiManagerRef.Instantiate3DGameObject(ref m_instantiated3DVehicle, UtilityClass.Load("Prefabs/GameObjects/UI/Vehicles/" + m_uiManagerRef.GetCurrentEquipedVehicle3DModelName()) as GameObject, null, m_vehiclePosition.position, m_vehiclePosition.rotation, Vector3.zero,false);
        m_3DVehicleRawImage.GetComponent<SwipeAndRotate>().m_3DGOToRotate = m_instantiated3DVehicle;
        m_playerBaseDefenseRating.text = SingletonManager<GlobalManager>.Get.GetPlayerPVPBaseThreatRating().ToUnit();
		RefreshIntelData();
	}

    /// <summary>
    /// The slider's maximum is the IntelLimit from the economy row for the player's current upgrade
    /// key. Its value is the uncollected intel, which Convert.ToInt16 rounds to the nearest whole
    /// number with ties going to even (12.5 becomes 12, 13.5 becomes 14). The per-hour label uses
    /// the same row's generation rate.
    /// </summary>
    public void RefreshIntelData()
    {
		SetIntelUI(SingletonManager<GlobalManager>.Get.m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(
            SingletonManager<GlobalManager>.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).IntelLimit,
					     Convert.ToInt16(SingletonManager<GlobalManager>.Get.m_playerProfile.m_uncollectedIntel)
			    );

		m_intelCollectedPerHour.text = SingletonManager<GlobalManager>.Get.m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(
            SingletonManager<GlobalManager>.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).ROIntelGeneration.ToUnit();
    }

    public void GoToHangar()
    {
        SendRGA("Store");
        ParentManager.SwitchState("UIGUIStoreScreen",true,true,true);
        AudioController.Instance.PlayUISound("button_click");
    }

	/// <summary>
	/// While the tutorial is before HOME_SCREEN_MSG4, opening the map also advances the tutorial
	/// one step, before the analytics event and the screen switch.
	/// </summary>
	public void GoToMap()
	{
		if(null != SingletonManager<TutorialManager>.Get)
		{
			Debug.LogError("Going to MAP " + SingletonManager<TutorialManager>.Get.CurrentState());
			if(SingletonManager<TutorialManager>.Get.CurrentState() < TutorialManager.TutorialState.HOME_SCREEN_MSG4)
			{
				Debug.LogError("CHANGING STATEEEEEEE");
				SingletonManager<TutorialManager>.Get.SetNextState();
			}
		}
        SendRGA("Campaign");
        ParentManager.SwitchState("UGUIMapScreen",true,true,true);
		AudioController.Instance.PlayUISound("button_click");
	}

    public void GoToBase()
    {
        SendRGA("Base");
        ParentManager.SwitchState("UGUIPlayerBase(New)",true,true,true);
        AudioController.Instance.PlayUISound("button_click");
    }

    /// <summary>
    /// Writes the limit as "/max" next to the current value, then re-evaluates the collect button,
    /// so every refresh also updates its interactable state and pulse.
    /// </summary>
    void SetIntelUI(float _sliderMaxValue, float _sliderValue)
    {
        m_sliderIntelCurrency.maxValue = _sliderMaxValue;
        m_sliderIntelCurrency.value = _sliderValue;

        m_playerCollectibleIntelInfo.text = "/" + m_sliderIntelCurrency.maxValue.ToUnit();
		m_playerIntelVal.text = m_sliderIntelCurrency.value.ToUnit();
		CollectBtnCTAs();
    }

    /// <summary>
    /// CollectIntel must lower m_uncollectedIntel before calling this, because the count-down runs
    /// from the number currently shown in the label to that new profile value over 0.5 seconds.
    /// </summary>
    void IntelCollectedAnimationAndSequence()
    {
        m_imgDiamondIntelAnimation.GetComponent<Image>().enabled = true;
        m_imgDiamondIntelAnimation.GetComponent<DOTweenAnimation>().DORestartById("MoveUp");
        StartCoroutine(NumberAnimationForIntelOnly(m_playerIntelVal, (int)SingletonManager<GlobalManager>.Get.m_playerProfile.m_uncollectedIntel, System.Convert.ToInt16(m_playerIntelVal.text), 0.5f, null));
		CollectBtnCTAs();

    }

    /// <summary>
    /// A full vault only shows the fading vault-full message. Otherwise, tutorial gating may stop
    /// the collection, and then any uncollected intel is moved into the wallet. The analytics event
    /// and click sound run in every case except the tutorial early returns.
    /// </summary>
    public void CollectIntel()
    {
        if(m_uiManagerRef.IsPlayerMaxIntelLimitReached())
        {
            m_vaultLimitMaxedInfo.enabled = true;
            m_vaultLimitMaxedInfo.GetComponent<DOTweenAnimation>().DORestartById("FadeOutAnim");
        }
        else
        {
            if (null != SingletonManager<TutorialManager>.Get)
            {
                // At S3_GO_TO_HOMESCREEN collecting is blocked entirely, with no analytics or
                // sound.
                if(SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S3_GO_TO_HOMESCREEN )
                {
                    return;
                }
                else if(SingletonManager<TutorialManager>.Get.CurrentState() == TutorialManager.TutorialState.S3_HOMESCREEN_MSG_1)
                {
                    // At S3_HOMESCREEN_MSG_1 the tap is ignored while the tutorial text is still
                    // typing. Otherwise the tutorial advances, saves a checkpoint and syncs before
                    // the collection below goes ahead.
                    if(SingletonManager<TutorialManager>.Get.m_IsTyping)
                    {
                        return;
                    }
                    SingletonManager<TutorialManager>.Get.SendRGA("FTUE_2", "Collect_Gems",null,null,null,null);
                    SingletonManager<TutorialManager>.Get.SetNextState();
                    SingletonManager<TutorialManager>.Get.SaveNextCheckPoint();
                    AsyncController.Instance.UpdatePlayerGameData();
                    PlayerPrefs.SetInt("SS2GA.HAS_LOCAL_MODIFICATIONS", 1);
                }
            }

			if (SingletonManager<GlobalManager>.Get.m_playerProfile.m_uncollectedIntel > 0f)
			{
				// The currency item carries the whole rounded uncollected amount; only the
				// profile's remaining uncollected value is reduced to fit the vault.
				CurrencyItem playerIntelCurrency = new CurrencyItem();
				playerIntelCurrency.type = eCurrencyType.INTEL;
				playerIntelCurrency.value = System.Convert.ToInt16(SingletonManager<GlobalManager>.Get.m_playerProfile.m_uncollectedIntel);
				MessageManagerScript.IntelCollectButtonClicked();

				// If the amount would reach the vault capacity, only the free space is taken out
				// of the uncollected pool. With capacity 1000, wallet 900 and 300 uncollected,
				// 1200 >= 1000, so uncollected drops by 100 to 200. If it would not reach
				// capacity, everything is taken and the pool goes to 0.
				if((playerIntelCurrency.value + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency) >= 
					SingletonManager<GlobalManager>.Get.m_dataWarehouse.PvPProgressionManager.
					GetEconomyDataFor(SingletonManager<GlobalManager>.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).VaultCapacity)
				{				
					SingletonManager<GlobalManager>.Get.m_playerProfile.m_uncollectedIntel -= (SingletonManager<GlobalManager>.Get.m_dataWarehouse.PvPProgressionManager.
					GetEconomyDataFor(SingletonManager<GlobalManager>.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).VaultCapacity - SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency);
				}
				else
				{	
					SingletonManager<GlobalManager>.Get.m_playerProfile.m_uncollectedIntel = 0f;
				}
				// The animation runs after the profile update, because its target is the new
				// uncollected value; the wallet credit and server sync follow.
				IntelCollectedAnimationAndSequence();
				SingletonManager<GlobalManager>.Get.AddCurrencyItem (playerIntelCurrency);
				AsyncController.Instance.UpdatePlayerGameData();
			}
        }

        SendRGA("Collect");

        AudioController.Instance.PlayUISound("button_click");
    }

    /// <summary>
    /// The passed amount is ignored; the refresh reads the current value from the player profile
    /// instead.
    /// </summary>
    void OnIntelGenerated(float _uncollectedIntel)
    {
        RefreshIntelData();
    }

	public void GoogleAchievementsOpen()
	{
		
		AudioController.Instance.PlayUISound("button_click");
	}

    /// <summary>
    /// Resets the collect pulse tween first so it never keeps running from an earlier refresh. The
    /// button can be pressed only when the rounded uncollected intel is non-zero, and the pulse
    /// restarts only when that rounded value equals IntelLimit. For example, with a limit of 500,
    /// 499.6 rounds to 500 and pulses, while 498 does not.
    /// </summary>
    void CollectBtnCTAs()
    {
        int uncollectedIntel = System.Convert.ToInt16(SingletonManager<GlobalManager>.Get.m_playerProfile.m_uncollectedIntel);

        if(m_collectBtnCTA.GetComponent<DOTweenAnimation>().isActiveAndEnabled)
        {
            m_collectBtnCTA.GetComponent<DOTweenAnimation>().DOPause();
            m_collectBtnCTA.GetComponent<DOTweenAnimation>().DORewind();
        }
        
        if(uncollectedIntel == 0)
        {
            m_collectBtn.GetComponent<Button>().interactable = false;
        }
        else
        {
            m_collectBtn.GetComponent<Button>().interactable = true;
        }
        if(uncollectedIntel == SingletonManager<GlobalManager>.Get.m_dataWarehouse.PvPProgressionManager.GetEconomyDataFor(
            SingletonManager<GlobalManager>.Get.m_playerProfile.m_economyUpgrade.m_upgradeKey).IntelLimit)
        {
            m_collectBtnCTA.GetComponent<DOTweenAnimation>().DORestart();
        }
    }

    /// <summary>
    /// Counts the label and the intel slider down, one step per frame, until the value is at or
    /// below endVal, then writes endVal exactly. The step is startVal divided by the number of
    /// frames that fit in the duration, with a minimum of 1. For example, start 300, end 200, 0.5 s
    /// at 1/60 s per frame gives 30 frames and a step of 10, so it takes 10 frames.
    /// </summary>
    IEnumerator NumberAnimationForIntelOnly(Text textcomp, int endVal, int startVal, float duration, Action completeCallback = null)
    {
        int value = startVal;
        while (value > endVal)
        {            
                int numberofupdates = Mathf.RoundToInt(duration / Time.deltaTime);

                // startVal / numberofupdates is integer division, so values smaller than the frame
                // count give 0 and the step falls back to 1.
                int incrementdelta = Mathf.RoundToInt((startVal / numberofupdates)) <= 0 ? 1 : Mathf.RoundToInt((startVal / numberofupdates));
                value -= incrementdelta;

                textcomp.text = value.ToString();

				m_sliderIntelCurrency.value = value;
                yield return null;
            
        }
        textcomp.text = endVal.ToString();
		

        if (completeCallback != null)
        {
            completeCallback();
        }
    }

    RGAEvent tmpRg;
    /// <summary>
    /// Each screen action is logged as a Main_Menu event with the action in Param_0 and the last
    /// mission, result, boss and winning mission from the profile in Params 5 to 8.
    /// </summary>
    void SendRGA(string param0)
    {
        tmpRg.EventName = "Main_Menu";
        tmpRg.Param_0 = param0;
        tmpRg.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        tmpRg.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        tmpRg.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        tmpRg.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;

        tmpRg.SendEvent();
    }
}
