/*
 * Opens popups by name from a list of template objects, keeps the opened clones on a stack and
 * closes them newest first. ActivatePopup clones a template under the parent's "Viewport" child,
 * slides it in with DOTween and pushes it on the history. DeactivatePopup pops the newest live
 * clone, slides it out and destroys it after the same duration, then checks one frame later
 * whether the map's mission icons should animate. The insufficient-currency methods pick a
 * conversion or purchase popup for the missing currency, convert shortfalls into premium currency
 * with per-tier rates and send an analytics event.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using I2.Loc;
using ZalreLia.Utilities;
public class PopupController : MonoBehaviour {
	
	/// <summary>
	/// Found by the "Canvas" tag in Awake and used as the parent when ActivatePopup gets no parent
	/// object.
	/// </summary>
	GameObject 						m_UICanvas;
	
	public List<GameObject>			m_Popups;
	public static PopupController 	Instance;
	
	public Stack<GameObject>		popUpHistory = new Stack<GameObject>();
	public GameObject				m_walletHeader;

	/// <summary>
	/// Holds the popup waiting for DestroyPopup, which may run later through Invoke.
	/// </summary>
	GameObject 						m_popuptodestroy;

	public float					m_TimeforIntialTransition = 0.15f;
	void Awake()
	{
		m_UICanvas = GameObject.FindGameObjectWithTag("Canvas");

		Instance = this;
		HideAllPopups();
	}
	
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	
	}

	void OnDestroy()
	{
		Instance = null;
	}
	
	/// <summary>
	/// Returns the PopUp component of a clone of the first template whose name equals popUpName, or
	/// null if none matches. A "FTUETutorialPopUp" clone is not pushed on the history, so
	/// DeactivatePopup never closes it.
	/// </summary>
	public PopUp ActivatePopup(string popUpName, GameObject parentObj = null, SlideFrom _slideAnimType = SlideFrom.RIGHTSIDE)
	{
		for (int i = 0; i < m_Popups.Count; ++i)
		{
			if(m_Popups[i].name.Equals(popUpName))
			{
				GameObject popupObj = Instantiate(m_Popups[i]);

				if(popUpName != "FTUETutorialPopUp") popUpHistory.Push(popupObj);

				if(parentObj == null) parentObj = m_UICanvas;
				// The parent needs a child named "Viewport". Passing false keeps the clone's local
				// layout instead of its world position.
				popupObj.transform.SetParent(parentObj.transform.Find("Viewport"), false);

				popupObj.SetActive(true);
				popupObj.GetComponent<RectTransform>().SetAsLastSibling();

				//Initial Animation
				popupObj.GetComponent<PopUp>().m_IntialSlideFrom = (_slideAnimType == SlideFrom.NONE)? _slideAnimType : popupObj.GetComponent<PopUp>().m_IntialSlideFrom;

				// Only a NONE argument overrides the prefab's slide direction, turning the slide
				// off. Any other argument keeps the prefab's own direction, and a direction other
				// than NONE or RIGHTSIDE slides from the left.
				if((popupObj.GetComponent<PopUp>().m_IntialSlideFrom != SlideFrom.NONE))
				{
					// Create a reference to say RectTransform component attached to GameObject we want to move
					RectTransform rectTransform = popupObj.GetComponent<RectTransform>();

					// To Animate to target locations use DoAnchorPos passing in - RectTranform component, Vector2 targetPosition, time
					if(popupObj.GetComponent<PopUp>().m_IntialSlideFrom == SlideFrom.RIGHTSIDE)
					{
						// From() makes the tween start one panel width to the right and end at the
						// current position, so a 720-wide panel moves from x=720 to x=0.
						rectTransform.DOAnchorPos(new Vector2(rectTransform.rect.size.x,0),m_TimeforIntialTransition).SetLoops(1).From();
					}
					else
					{
						rectTransform.DOAnchorPos(new Vector2(-rectTransform.rect.size.x,0),m_TimeforIntialTransition).SetLoops(1).From();
					}
				}// animation end

				if(m_walletHeader!=null && popupObj.GetComponent<PopUp>().m_bShowWallet == true)// If prefab doesnt have the component attacched to popup filed is missing the wallet will not be there
				{
					GameObject walletHeader = Instantiate(m_walletHeader) as GameObject;
					walletHeader.transform.SetParent(popupObj.transform, false);
					walletHeader.SetActive(true);
					walletHeader.GetComponent<RectTransform>().SetAsLastSibling();
				}
				
				return popupObj.GetComponent<PopUp>();
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Closes the newest popup on the history. If Escape was released this frame and the top entry
	/// is a clone of the tier-unlock popup, it shows a localized Android toast and leaves the stack
	/// unchanged.
	/// </summary>
	public void DeactivatePopup()
	{

		// Check if the last pop up is to complete tier unlock and send native popup
		if(Input.GetKeyUp(KeyCode.Escape) && popUpHistory.Count > 0 && (popUpHistory.Peek()).name.Contains("TierUnlockedPopUp_2(Clone)"))
		{
			if(Debug.isDebugBuild)
			{
				Debug.LogError("#### trying to start google native popup");
			}

			AndroidUtil.ShowToast(ScriptLocalization.Get("key_backkey_block"));
		}
		else
		{
			if(popUpHistory.Count <= 0) return;
			GameObject popUpObj = null;
			popUpObj = popUpHistory.Pop();

			Debug.LogWarning("Destroy popup=" + popUpObj.name);
			// Unity objects destroyed elsewhere compare equal to null, so this keeps popping until
			// it finds a live popup or the stack is empty.
			for(; popUpObj == null && popUpHistory.Count > 0 ; popUpObj = popUpHistory.Pop());
			if(popUpObj != null)
			{
				PopUp pop =	popUpObj.GetComponent<PopUp>();
				if(pop!=null)
				{

					popUpObj.GetComponent<PopUp>().Close();
					m_popuptodestroy = popUpObj;
					// return animation
					if((popUpObj.GetComponent<PopUp>().m_IntialSlideFrom != SlideFrom.NONE))
					{
						// Create a reference to say RectTransform component attached to GameObject we want to move
						RectTransform rectTransform = pop.GetComponent<RectTransform>();
						
						// To Animate to target locations use DoAnchorPos passing in - RectTranform component, Vector2 targetPosition, time
						if(popUpObj.GetComponent<PopUp>().m_IntialSlideFrom == SlideFrom.RIGHTSIDE)
						{
							rectTransform.DOAnchorPos(new Vector2(rectTransform.rect.size.x,0),m_TimeforIntialTransition).SetLoops(1);
						}
						else
						{
							rectTransform.DOAnchorPos(new Vector2(-rectTransform.rect.size.x,0),m_TimeforIntialTransition).SetLoops(1);
						}

						// Destruction waits for the tween duration, so the slide-out to one width
						// off screen can finish first.
						Invoke("DestroyPopup", m_TimeforIntialTransition);
					}
					else
					{
						DestroyPopup();

					}// animation end
					StartCoroutine(CheckForMissionIconAnimation());
				}
			}
		}
	}
	
	/// <summary>
	/// Waits one frame. Then, if no popups remain open and the map screen is active, it starts the
	/// mission icon animations and, when a new tier was unlocked, completes the tier intro.
	/// </summary>
	IEnumerator CheckForMissionIconAnimation()
	{
		yield return null;
		Debug.LogError("popUpHistory.Count " +popUpHistory.Count);
		if(popUpHistory.Count <= 0 && MapScreenUIController.m_isMapScreen)
		{

			Debug.LogError("pop up controller animation done");
			MessageManagerScript.CheckAllMissionIconAnim();	
			if (SingletonManager<GlobalManager>.Get.m_gameData.NewTierUnlocked) {
				MessageManagerScript.OnNewTierIntroComplete();
			}
		}
	}

	private void DestroyPopup()
	{
		Destroy(m_popuptodestroy);
	}
	
	void HideAllPopups()
	{
		for(int i=0; i < m_Popups.Count; ++i)
		{
			if(null != m_Popups[i])
			{
				m_Popups[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Opens the popup for the missing currency through the singleton and passes callFunction only
	/// to the grind and intel popups. fromPopup only suppresses the premium IAP entry event. The
	/// analytics event is sent for every type, including types that open no popup.
	/// </summary>
	public void ActivateInsufficientCurrencyPopup(CurrencyItem item, Action callFunction = null, bool fromPopup = false)
	{
		switch(item.type)
		{
		case eCurrencyType.GRIND:
		{
			ConvertGrindCurrencyPopup grindPopup = (ConvertGrindCurrencyPopup)Instance.ActivatePopup("ConvertGrindCurrencyPopup");
			grindPopup.SetPopupInfo(item, callFunction);
		}
		break;
		case eCurrencyType.INTEL:
		{
			ConvertIntelCurrencyPopup intelPopup = (ConvertIntelCurrencyPopup)Instance.ActivatePopup("ConvertIntelCurrencyPopup");
			intelPopup.SetPopupInfo(item, callFunction);
		}
		break;
		case eCurrencyType.PREMIUM:
		{
			if (!fromPopup)
			{
				SingletonManager<GlobalManager>.Get.SendRGAIAPEntry("Insufficient_Gold_Popup");
			}

			SmartIAPPopup W_popup = (SmartIAPPopup)Instance.ActivatePopup("SmartIAPPopup");
			W_popup.SetPopupInfo(item);
		}
		break;
		}
		
		SendRGAForInsufficientFunds(item);
	}
	
	/// <summary>
	/// Converts a grind or intel shortfall into premium currency as (cost − wallet) / rate, rounded
	/// up. Example: a grind cost of 1000 with 600 in the wallet at tier 3 gives index 2 and rate
	/// 166 from the fallback table, and 400/166 ≈ 2.41 becomes 3. For any other type the difference
	/// stays 0 and the result is 0.
	/// </summary>
	public CurrencyItem AlgoCurrencyConversion(CurrencyItem item)
	{
		List<int> conversionVals = GetBackendGrindConversionValues(item.type);
		int tierIndex = SingletonManager<GlobalManager>.Get.m_playerProfile.CurrentTierIndex - 1;
		if(tierIndex>9){
			tierIndex = 9;
		}

		float difference = 0;
		float divider = 1;
		switch(item.type)
		{
			case eCurrencyType.GRIND:
			{
				difference = item.value - SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency;
				divider = conversionVals[tierIndex];
			}
			break;
			case eCurrencyType.INTEL:
			{
				difference = item.value - SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
				divider = conversionVals[tierIndex];
			}
			break;
		}

		CurrencyItem returnVal = new CurrencyItem();
		returnVal.type = eCurrencyType.PREMIUM;
		returnVal.value = Mathf.CeilToInt(difference/divider);

		return returnVal;
	}

	/// <summary>
	/// Reads the per-tier rates as semicolon-separated integers from Extra_1 (grind) or Extra_2
	/// (intel) of the "GrindConversionArr" pricing item. If that item is absent it uses the
	/// ten-entry built-in tables. Convert.ToInt32 throws on a token that is not an integer, and any
	/// other currency type gets an empty list.
	/// </summary>
	List<int> GetBackendGrindConversionValues(eCurrencyType type)
	{
		int[] grindArr = {154,166,166,247,412,671,1010,1503,2274,3418};
		int[] intelArr = {46,97,158,292,438,656,747,1112,1123,1685};
		
		List<int> returnVal = new List<int>();
		
		string key = "GrindConversionArr";
		
		ZalreLia.PricingTool.Item pricingToolItem = null;
		if(GlobalManager.ItemCollection != null)
		{
			pricingToolItem = GlobalManager.ItemCollection.GetItem(key);
		}
		
		if(pricingToolItem != null)
		{
			switch(type)
			{
			case eCurrencyType.GRIND:
			{
				string[] tokens = pricingToolItem.Extra_1.Split(';');
				for(int i=0;i<tokens.Length;++i)
				{
					returnVal.Add(Convert.ToInt32(tokens[i]));
				}
			}
				break;
			case eCurrencyType.INTEL:
			{
				string[] tokens = pricingToolItem.Extra_2.Split(';');
				for(int i=0;i<tokens.Length;++i)
				{
					returnVal.Add(Convert.ToInt32(tokens[i]));
				}
			}
				break;
			}
		}
		else
		{
			switch(type)
			{
			case eCurrencyType.GRIND:
			{
				for(int i=0;i<grindArr.Length;++i)
				{
					returnVal.Add(Convert.ToInt32(grindArr[i]));
				}
			}
				break;
			case eCurrencyType.INTEL:
			{
				for(int i=0;i<intelArr.Length;++i)
				{
					returnVal.Add(Convert.ToInt32(intelArr[i]));
				}
			}
				break;
			}
		}
		
		return returnVal;
	}
	
	/// <summary>
	/// Sends "Insufficient_Popup" with the currency type name and the shortfall. For example, a
	/// grind cost of 500 with 320 in the wallet sends "GRIND" and "180".
	/// </summary>
	void SendRGAForInsufficientFunds(CurrencyItem item)
	{
		RGAEvent e = new RGAEvent();
		e.EventName = "Insufficient_Popup";
		
		e.Param_0 = "" + item.type;
		
		int currencyHolder = 0;
		switch(item.type)
		{
		case eCurrencyType.GRIND:
		{
			currencyHolder = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.GrindCurrency;
		}
			break;
		case eCurrencyType.INTEL:
		{
			currencyHolder = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.IntelCurrency;
		}
			break;
		case eCurrencyType.PREMIUM:
		{
			currencyHolder = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny;
		}
			break;
		}
		
		e.Param_1 = "" + (item.value - currencyHolder);
		
		e.SendEvent();
	}
}
