/*
 * Drives a popup that upgrades a player's PVP base, either one upgrade type within the current
 * tier or the tier itself. SetInfo must be called before any button is used: it stores the tier
 * data, the selected upgrade and the callbacks, resumes a running timer when given a timer key,
 * and picks one of four containers through UpdatePopup and SetPopupContainer. The left button buys
 * a timed upgrade, or completes it at once when the timer length is zero. The right button pays to
 * upgrade immediately, and the skip button pays to cancel a running timer. All three check CanBuy
 * first and retry themselves through the insufficient-currency popup. Completion, whether from a
 * button or from PVPUpgradeCompletePopupEvent, goes through UpgradeCompleted, which re-picks the
 * container and the shown prices; each purchase also sends an analytics event.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public partial class PlayerBaseUpgradePopup : PopUp {

	// Popup Container
	public GameObject upgradeContainer;
	/// <summary>
	/// Shown when popupDisplaygroup.UpdatePopUp returns false for the upgrade.
	/// </summary>
	public GameObject gatedContainer;
	/// <summary>
	/// Shown when the tier is maxed or the level-up display reports no next tier.
	/// </summary>
	public GameObject maxedContainer;

	public Transform m_UpgradeCont;
	public Button m_UpleftBtn;
	public Transform m_UpleftBtnCurrencyContainer;

	public Button m_UprightBtn;
	public Transform m_UprightBtnCurrencyContainer;
	public Text m_txtInstantUpgrade;
	
	/// <summary>
	/// Root of the timer view, shown for the UPGRADE_TIMER state.
	/// </summary>
	public Transform m_SkipCont;
	public Slider m_SkipSlider;
	public Text m_txtSkipTimerValue;
	public Text m_txtUpgrading;
	public Transform m_SkipBtnCurrencyContainer;
	public Text m_txtSkipTimer;
	public Button m_SkipTimerRightBtn;
	/// <summary>
	/// Fills the popup content and returns the flags or container value that decide which container
	/// is shown.
	/// </summary>
	public PVPUpgradeUIDisplayGroup popupDisplaygroup;

	public Text basePowertxt;
	public DG.Tweening.DOTweenAnimation basepowerTxtAnimation;

	// Ref classes
	private UserCurrentTierData currentPVPTierdata;
	/// <summary>
	/// The selected upgrade within the tier; when it is null, the purchase paths treat the action
	/// as a tier upgrade.
	/// </summary>
	private PlayerPVPUpgradeData currentPVPUpgradetypedata;
	private UIManager m_uiManagerRef;

	#region Timer Skip
	/// <summary>
	/// Time manager key of the running upgrade, in the form "&lt;Type.Base&gt;|a,b,c,d,seconds";
	/// SetInfo reads the seconds from the fifth comma field. While it is non-empty, OnDestroy skips
	/// CloseEvent.
	/// </summary>
	private string m_RegtimerKey=string.Empty;
	/// <summary>
	/// Total timer length, used as the slider denominator in Update.
	/// </summary>
	private int m_SkipTimeInseconds;
	/// <summary>
	/// Gates the per-frame timer refresh in Update; UpgradeCompleted clears it.
	/// </summary>
	private bool m_TimerActivated;
	private CurrencyContainer UpLeftCurrContainer;
	private CurrencyContainer UpRightCurrContainer;
	private CurrencyContainer SkipRightCurrContainer;
	#endregion

	// Actions
	private Action CloseEvent, AfterCloseLevelUpEvent, levelMaxedCallback, CloseEventAnimation;

	/// <summary>
	/// Finds the UIManager by object name and caches the three currency containers; Update, SetInfo
	/// and every button handler depend on these references.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		m_uiManagerRef = GameObject.Find("UIManager").GetComponent<UIManager>();
		UpLeftCurrContainer = m_UpleftBtnCurrencyContainer.GetComponent<CurrencyContainer>();
		UpRightCurrContainer = m_UprightBtnCurrencyContainer.GetComponent<CurrencyContainer>();
		SkipRightCurrContainer = m_SkipBtnCurrencyContainer.GetComponent<CurrencyContainer>();

	}

	public override void OnEnable()
	{
		base.OnEnable();

		// Paired with the unsubscriptions in OnDisable and OnDestroy, so completion events only
		// reach an enabled popup.
		MessageManagerScript.PVPUpgradeCompletePopupEvent+=UpgradeCompleted;
	}

	public override void Start() {
		base.Start();
	}

	public override void Update ()
	{
		if(m_TimerActivated)
		{
			// Remaining time is read from the time manager on every frame, so the display follows
			// the shared timer rather than a local countdown.
			float timeRemaining = AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds(m_RegtimerKey);
			m_txtSkipTimerValue.text = m_uiManagerRef.GetFormatedTime(timeRemaining);
			// Slider fill is the elapsed fraction; with 600 total seconds and 150 remaining it is
			// 1 - 150/600 = 0.75.
			m_SkipSlider.value =  1- (float)(timeRemaining)/(m_SkipTimeInseconds);
			// The skip price is recomputed every frame from the remaining time, so it falls as the
			// timer runs down.
			SkipRightCurrContainer.ShowCurrency( eCurrencyType.PREMIUM, m_uiManagerRef.GetSkipTimerCost(timeRemaining));
		}

		base.Update();
	}

	public override void OnDisable()
	{
		base.OnDisable();
		MessageManagerScript.PVPUpgradeCompletePopupEvent-=UpgradeCompleted;

		MessageManagerScript.RefreshPlayerProfileEvent();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		MessageManagerScript.PVPUpgradeCompletePopupEvent-=UpgradeCompleted;

		// Awkward scenario if skip timer is on, we dont trigger RGA
		if(CloseEvent!=null && string.IsNullOrEmpty(m_RegtimerKey))
		{
			// CloseEvent runs only when no timer key is stored; SkipTimerBtnclicked clears the
			// key, so a skipped timer still lets it run.
			CloseEvent();
		}

		// The remaining callbacks run on every destroy in this order: level-up close, level maxed,
		// close animation.
		if(AfterCloseLevelUpEvent!=null)
		{
			AfterCloseLevelUpEvent();
		}

		if(levelMaxedCallback!=null)
		{
			levelMaxedCallback();
		}
		if(CloseEventAnimation!=null)
		{
			CloseEventAnimation();
		}
	}

	public void CloseCurrentPopup()
	{
		AudioController.Instance.PlayUISound("close", false);

		PopupController.Instance.DeactivatePopup();
	}

	/// <summary>
	/// Stored callback, invoked later from OnDestroy.
	/// </summary>
	public void SetPopupCloseEvent(Action action)
	{
		AfterCloseLevelUpEvent = action;
	}

	/// <summary>
	/// isexistingUpgrade is a timer key in the format built by UpContLeftBtnclicked. For a key
	/// ending ",600", info[4] is "600", and the popup reopens in the timer view. int.Parse throws
	/// when the key has fewer than five comma fields or the fifth is not an integer.
	/// </summary>
	public void SetInfo(UserCurrentTierData data,string isexistingUpgrade=null, Action closeCallback = null, Action levelmaxedcallback =null,Action closeAnimationCallback = null)
	{
		CloseEventAnimation=closeAnimationCallback;
		CloseEvent = closeCallback;
		levelMaxedCallback = levelmaxedcallback;
		currentPVPTierdata = data;
		currentPVPUpgradetypedata = currentPVPTierdata.GetPVPSelectedUpgradeObject();

		if(!string.IsNullOrEmpty(isexistingUpgrade))
		{
			string[] info= isexistingUpgrade.Split(new char[] {','});
			m_SkipTimeInseconds= int.Parse(info[4]);
			m_RegtimerKey = isexistingUpgrade;

			UpdatePopup(currentPVPTierdata, true);
			basePowertxt.text = currentPVPTierdata.totalTierplayerthreatrating.ToString();
			m_TimerActivated=true;
		}
		else{
			UpdatePopup(currentPVPTierdata, false);
		}

		// Setting Base Threat Power
		basePowertxt.text = currentPVPTierdata.totalTierplayerthreatrating.ToString();

		// Setting currency button interafce after thats called
		if(currentPVPUpgradetypedata!=null &&currentPVPUpgradetypedata.nextBasePVPupgradedata!=null)
		{
			// Prices come from the next upgrade's cost when one exists, otherwise from the next
			// tier's cost; when neither exists, the button prices stay as they were.
			SetUpgradeLeftBuyCurrencies(currentPVPUpgradetypedata.nextBasePVPupgradedata.Cost);
			SetUpgradeRightBuyCurrencies(currentPVPUpgradetypedata.nextBasePVPupgradedata.Cost);
		}
		else if(currentPVPTierdata.nextTierCost!=null)
		{
			// Setting the currency for Tier Upgrades
			SetUpgradeLeftBuyCurrencies(currentPVPTierdata.nextTierCost);
			SetUpgradeRightBuyCurrencies(currentPVPTierdata.nextTierCost);
		}
	}

	/// <summary>
	/// Advances the upgrade without any currency check or analytics event.
	/// </summary>
	public void SkipToNextUpgrade()
	{
		AudioController.Instance.PlayUISound("button_click", false);

		// Updating the Data objects
		currentPVPTierdata.UpgradeNextUpgradeLevel();
		UpgradeCompleted(currentPVPTierdata.CurrentUpgradeType());
	}

	private void SetUpgradeLeftBuyCurrencies(CurrencyHolder upgradeCost)
	{
		// GetCurrencyItem picks a single currency from the cost using the button's own priority
		// list, so the two buttons can show different currencies for the same cost.
		CurrencyItem item = m_uiManagerRef.GetCurrencyItem(upgradeCost, m_UpleftBtn.GetComponent<CurrencyPriority>().LstCurrencyPriority);

		UpLeftCurrContainer.ShowCurrency(item.type, item.value);	
	}

	private void SetUpgradeRightBuyCurrencies(CurrencyHolder upgradeCost)
	{
		CurrencyItem item = m_uiManagerRef.GetCurrencyItem(upgradeCost, m_UprightBtn.GetComponent<CurrencyPriority>().LstCurrencyPriority);

		UpRightCurrContainer.ShowCurrency(item.type, item.value);	
	}
	

	/// <summary>
	/// Timed purchase: charges the shown price, then either registers a timer and switches to the
	/// timer view, or, when the upgrade's time is zero or less, upgrades immediately.
	/// </summary>
	public void UpContLeftBtnclicked()
	{
		AudioController.Instance.PlayUISound("popup", false);

		CurrencyItem item = UpLeftCurrContainer.GetCurrencyItem();
		// On insufficient funds the popup is handed this same method, so it can be retried.
		if(!SingletonManager<GlobalManager>.Get.m_playerProfile.CanBuy(item))
		{
			PopupController.Instance.ActivateInsufficientCurrencyPopup(item, UpContLeftBtnclicked);
			return;
		}

		// Updating the player wallet to reflect the purchase
		SingletonManager<GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase(item);

		if(currentPVPUpgradetypedata!=null)
		{
			// Updating the Data objects
			// Weapon Upgrades
			if(currentPVPUpgradetypedata.nextBasePVPupgradedata!=null)
			{
				// The upgrade's configured time decides between the timed and immediate branches.
				m_SkipTimeInseconds = currentPVPUpgradetypedata.nextBasePVPupgradedata.TimerAndSkip.TimeInSeconds;
				if(m_SkipTimeInseconds > 0)
				{
					// The five comma fields are tier index, upgrade type, next level, upgrade key
					// and seconds; SetInfo relies on the seconds being the fifth field.
					m_RegtimerKey = LocalPushNotificationManager.Type.Base+"|"+currentPVPTierdata.playerTierindex+","+currentPVPTierdata.CurrentUpgradeType()+","+currentPVPUpgradetypedata.nextBasePVPupgradedata.UpgradeLevel+","+currentPVPUpgradetypedata.nextBasePVPupgradedata.Key+","+m_SkipTimeInseconds;
					// UIManager's PVPUpgradeComplete is registered as the completion callback for
					// this timer.
					currentPVPUpgradetypedata.SetPendingUpgradeTimer(m_RegtimerKey, m_SkipTimeInseconds,m_uiManagerRef.PVPUpgradeComplete);

					UpdatePopup(currentPVPTierdata, true);
					basePowertxt.text = currentPVPTierdata.totalTierplayerthreatrating.ToString();
					m_TimerActivated=true;
				}
				else
				{
					currentPVPTierdata.UpgradeNextUpgradeLevel();
					UpgradeCompleted(currentPVPTierdata.CurrentUpgradeType());
				}

				// A true first argument writes "SkipTimer" into Param_4 of the analytics event.
				SendRGAAssetWeaponUpgrade(true, item);
			}
		}
		// For Player Tier upgrades
		else if(currentPVPTierdata.CurrentUpgradeType()==100)
		{
			// An upgrade type of 100 is handled as a tier upgrade, matching UpgradeCompleted.
			if(currentPVPTierdata.nextTimeSkip!=null)
			{
				// When nextTimeSkip is null, m_SkipTimeInseconds keeps whatever value it already
				// held.
				m_SkipTimeInseconds = currentPVPTierdata.nextTimeSkip.TimeInSeconds;
			}

			if(m_SkipTimeInseconds >0)
			{
				// The tier key uses the next tier index, 0 and "empty" in place of the level and
				// key fields, keeping the five-field layout.
				m_RegtimerKey = LocalPushNotificationManager.Type.Base+"|"+currentPVPTierdata.NextPossibleTierIndex +"," +currentPVPTierdata.CurrentUpgradeType()+","+0+","+"empty"+","+m_SkipTimeInseconds;
				currentPVPTierdata.SetLevelUpgradePendingTimer(m_RegtimerKey,m_uiManagerRef.PVPUpgradeComplete);
				
				UpdatePopup(currentPVPTierdata, true);
				basePowertxt.text = currentPVPTierdata.totalTierplayerthreatrating.ToString();
				m_TimerActivated=true;
			}
			else
			{
				currentPVPTierdata.UpgradeNextUpgradeLevel();
				UpgradeCompleted(currentPVPTierdata.CurrentUpgradeType());
			}

			SendRGAAssetWeaponUpgrade(true,item);
		}
	}

	/// <summary>
	/// Immediate purchase: charges the shown price and applies the upgrade with no timer.
	/// </summary>
	public void UpContRightBtnclicked()
	{
		AudioController.Instance.PlayUISound("purchased", false);

		CurrencyItem item = UpRightCurrContainer.GetCurrencyItem();
		if(!SingletonManager<GlobalManager>.Get.m_playerProfile.CanBuy(item))
		{
			PopupController.Instance.ActivateInsufficientCurrencyPopup(item, UpContRightBtnclicked);
			return;
		}

		// Updating the player wallet to reflect the purchase
		SingletonManager<GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase(item);

		// Updating the Data objects
		int levelUpgradetype = currentPVPTierdata.CurrentUpgradeType();
		// The type is captured before UpgradeNextUpgradeLevel, so UpgradeCompleted gets the type
		// that was bought; the left-button and skip paths read it after the upgrade instead.
		currentPVPTierdata.UpgradeNextUpgradeLevel();
		UpgradeCompleted(levelUpgradetype);

		SendRGAAssetWeaponUpgrade(false,item);
	}

	/// <summary>
	/// Pays the current skip price shown in the timer view, removes the running timer, then applies
	/// the upgrade directly.
	/// </summary>
	public void SkipTimerBtnclicked()
	{
		AudioController.Instance.PlayUISound("button_click", false);

		CurrencyItem item = SkipRightCurrContainer.GetCurrencyItem();
		if(!SingletonManager<GlobalManager>.Get.m_playerProfile.CanBuy(item))
		{
			PopupController.Instance.ActivateInsufficientCurrencyPopup(item, SkipTimerBtnclicked);
			return;
		}

		// Updating the player wallet to reflect the purchase
		SingletonManager<GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase(item);

		AsyncController.Instance.m_timeManager.RemoveTimerForKey(m_RegtimerKey);

		// Updating the Data objects
		currentPVPTierdata.UpgradeNextUpgradeLevel();
		UpgradeCompleted(currentPVPTierdata.CurrentUpgradeType());
		// Clearing the key lets OnDestroy invoke CloseEvent.
		m_RegtimerKey=null;

		SendRGAAssetWeaponUpgrade(false, item);
	}

	/// <summary>
	/// Type codes: 100 is a tier level-up, 1000 is level maxed, and any other value is cast to
	/// BASECURRENTUPGRADE as a single upgrade. Also called through PVPUpgradeCompletePopupEvent
	/// when a timer finishes elsewhere.
	/// </summary>
	public void UpgradeCompleted(int type)
	{
		m_TimerActivated=false;
		// Player Tier Upgrades
		if(type==100)
		{
			// SetPopUpLevelUp returns the container value to show directly.
			SetPopupContainer(popupDisplaygroup.SetPopUpLevelUp(currentPVPTierdata));
		}
		else if(type==1000)
		{
			// LevelMaxed
			popupDisplaygroup.SetPopUpLevelMaxed(currentPVPTierdata.playerTierindex);
			SetPopupContainer((int)PopUpContainers.MAXEDCONTAINER);
		}
		else
		{
			// A true result shows the upgrade container and a false one shows the gated container;
			// BasePowerValueChange is passed along to the display group.
			if(popupDisplaygroup.UpdatePopUp(currentPVPTierdata.GetPVPUpgradeObject((BASECURRENTUPGRADE)type),BasePowerValueChange))
			{
				SetPopupContainer((int)PopUpContainers.UPGRADECONATINER);
			}
			else
			{
				SetPopupContainer((int)PopUpContainers.GATEDCONTAINER);
			}
		}
	
		// Setting currency button interafce after thats called
		if(currentPVPUpgradetypedata!=null &&currentPVPUpgradetypedata.nextBasePVPupgradedata!=null)
		{
			SetUpgradeLeftBuyCurrencies(currentPVPUpgradetypedata.nextBasePVPupgradedata.Cost);
			SetUpgradeRightBuyCurrencies(currentPVPUpgradetypedata.nextBasePVPupgradedata.Cost);
		}
		else if(currentPVPTierdata.nextTierCost!=null)
		{
			// Setting the currency for Tier Upgrades
			SetUpgradeLeftBuyCurrencies(currentPVPTierdata.nextTierCost);
			SetUpgradeRightBuyCurrencies(currentPVPTierdata.nextTierCost);
		}
	}

	private void SetContainers()
	{

	}

	/// <summary>
	/// Coroutine that counts a Text up from value to amount, one step per frame, then writes the
	/// exact amount and invokes the callback. The step is amount divided by the estimated frame
	/// count, with a minimum of 1; for example, amount 300, duration 1 and deltaTime 0.02 give 50
	/// updates of 6.
	/// </summary>
	IEnumerator NumberAnimation(Text textcomp, 
	                            int amount,
	                            float duration,
	                            Action completeCallback =null,
	                            int value=0 )
	{
		while(value < amount)
		{
			int numberofupdates = Mathf.RoundToInt(duration / Time.deltaTime);
			int incrementdelta  =(Mathf.RoundToInt((float)(amount / numberofupdates))<=0)?1:Mathf.RoundToInt((float)(amount / numberofupdates));
			
			value += incrementdelta;

			textcomp.text = value.ToString();
			yield return null;	
		}
		textcomp.text = amount.ToString();

		if(completeCallback!=null)
		{
			completeCallback();
		}
	}

	/// <summary>
	/// Chooses the container from the tier state: level-up, maxed, or a single upgrade; isupgrading
	/// selects the timer view instead of the upgrade view whenever the upgrade is available.
	/// </summary>
	void UpdatePopup(UserCurrentTierData data,bool isupgrading)
	{
		if(data.IsLevelUp())
		{
			// Setting container in case of Level Up depending of the status of next pvp tier availabibility
			if(popupDisplaygroup.SetPopUpLevelUp(data.playerTierindex,data.totalTiercount))
			{
				SetPopupContainer(isupgrading?(int)PopUpContainers.UPGRADE_TIMER:(int)PopUpContainers.UPGRADECONATINER);
			}
			else
			{
				SetPopupContainer((int)PopUpContainers.MAXEDCONTAINER);
			}
		}
		else if(data.IsLevelMaxed())
		{
			popupDisplaygroup.SetPopUpLevelMaxed(data.playerTierindex);
			SetPopupContainer((int)PopUpContainers.MAXEDCONTAINER);
		}
		else
		{
			if(popupDisplaygroup.UpdatePopUp(data.GetPVPSelectedUpgradeObject()))
			{
				SetPopupContainer(isupgrading?(int)PopUpContainers.UPGRADE_TIMER:(int)PopUpContainers.UPGRADECONATINER);
			}
			else
			{
				SetPopupContainer((int)PopUpContainers.GATEDCONTAINER);
			}
		}

		
		// Setting Currency interface in the button
		if(currentPVPUpgradetypedata!=null &&currentPVPUpgradetypedata.nextBasePVPupgradedata!=null)
		{
			SetUpgradeLeftBuyCurrencies(currentPVPUpgradetypedata.nextBasePVPupgradedata.Cost);
			SetUpgradeRightBuyCurrencies(currentPVPUpgradetypedata.nextBasePVPupgradedata.Cost);
		}
		else if(currentPVPTierdata.nextTierCost!=null)
		{
			// Setting the currency for Tier Upgrades
			SetUpgradeLeftBuyCurrencies(currentPVPTierdata.nextTierCost);
			SetUpgradeRightBuyCurrencies(currentPVPTierdata.nextTierCost);
		}
	}

    /// <summary>
    /// Activates the one container whose enum value matches and hides the others; a value matching
    /// none hides all four.
    /// </summary>
    private void SetPopupContainer(int value)
    {
        upgradeContainer.SetActive(value == (int)PopUpContainers.UPGRADECONATINER ? true : false);
        gatedContainer.SetActive(value == (int)PopUpContainers.GATEDCONTAINER ? true : false);
        maxedContainer.SetActive(value == (int)PopUpContainers.MAXEDCONTAINER ? true : false);
        m_SkipCont.gameObject.SetActive(value == (int)PopUpContainers.UPGRADE_TIMER ? true : false);
    }

	/// <summary>
	/// Builds and sends an "Asset_Upgrade" analytics event. Every caller invokes it after
	/// OnSuccessfulPurchase, so the balance fields hold the post-purchase wallet. Param_2 uses the
	/// current tier index for types below 100 and the next tier index otherwise. Param_3 is set
	/// only when a selected upgrade exists. The currency IDs are 1, 2 and 3 for grind, intel and
	/// premium; any other currency type leaves the currency fields unset.
	/// </summary>
	void SendRGAAssetWeaponUpgrade(bool skiptimer, CurrencyItem item)
	{
		RGAEvent rgaevent				= new RGAEvent();
		rgaevent.EventName				= "Asset_Upgrade";
		rgaevent.Param_0				= "Base";
		rgaevent.Param_1				= ""+(BASECURRENTUPGRADE)currentPVPTierdata.CurrentUpgradeType();
		rgaevent.Param_2				= "Base_"+((currentPVPTierdata.CurrentUpgradeType()<100)?currentPVPTierdata.playerTierindex:currentPVPTierdata.NextPossibleTierIndex);
		if(currentPVPTierdata.GetPVPSelectedUpgradeObject()!=null)
		{
			rgaevent.Param_3			= ""+currentPVPTierdata.GetPVPSelectedUpgradeObject().playerUpgradelevel;
		}
		rgaevent.Param_4				= skiptimer?"SkipTimer":"null";
		rgaevent.Param_5				= ""+currentPVPTierdata.totalTierplayerthreatrating;
		rgaevent.Param_6				= SingletonManager<GlobalManager>.Get.m_playerProfile.PlayerData.Level.ToString();
		rgaevent.Param_7				= SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
		rgaevent.Param_8				= SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
		rgaevent.Param_9				= "Base";
		rgaevent.Param_10				= "Sink";
		
		switch(item.type)
		{
		case eCurrencyType.GRIND:
			rgaevent.currencyID = "1";
			rgaevent.currencyAmount = ""+ item.value;
			rgaevent.accountBalance = "" + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency;
			break;
			
		case eCurrencyType.INTEL:
			rgaevent.currencyID = "2";
			rgaevent.currencyAmount = ""+ item.value;
			rgaevent.accountBalance =""+ SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
			break;
			
		case eCurrencyType.PREMIUM:
			rgaevent.currencyID = "3";
			rgaevent.currencyAmount = ""+ item.value;
			rgaevent.accountBalance = ""+ SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny;
			break;
		}
		rgaevent.SendEvent();
	}
	
}
