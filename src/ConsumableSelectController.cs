/*
 * Drives one consumable tile: its selection tick, ripple and ring animations, plus an optional buy
 * button for a pack of that consumable. Only ToggleActive flips m_currentlySelected;
 * ConsumablePvpScreen decides when to call it. SetUpBuyButton finds the pack whose key is the type
 * name plus "_4", then shows its price and offer tag. OnBuy charges for that pack, adds the
 * consumables, sends an analytics event and plays a "+N" animation with the buy button disabled.
 * IncCounter later refreshes the count label and re-enables the button.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Utils;
using DG.Tweening;
using I2.Loc;
using ZalreLia.PricingTool;

public class ConsumableSelectController : MonoBehaviour
{
	public Image m_imageBG;
	public Image m_outerImg;
	public Image m_consumableImage;
	public Text m_count;
	public Image m_InfiniteCount;
	public Text m_name;
	public Text m_consumableDesc;
	public Text m_animText;
	public TypeInfoScript.ConsumableType m_myType;
	public Image m_activeRing;
	public GameObject m_tick;
	public GameObject m_rippleAnimGO;
	[HideInInspector]public bool m_currentlySelected = false;
	public DOTweenAnimation m_ringAnimation;
	public DOTweenAnimation m_tickAnimation;
	/// <summary>
	/// OnBuy queries this delegate; if none is assigned, a purchase never makes the tile
	/// selectable.
	/// </summary>
	public delegate bool ShouldActivate();
	public ShouldActivate m_canActivateDel;

	public ButtonController m_buyBtn;

	public OffertagHandler m_offerTag;

	public Text m_getText;

	ConsumableData m_consumableData;

	/// <summary>
	/// Selecting shows the tick and restarts its tween. Deselecting plays the tween backwards and
	/// hides the tick once it is fully rewound. The ripple plays only while the tile is unselected.
	/// </summary>
	public void ToggleActive()
	{
		m_currentlySelected = !m_currentlySelected;
		if(m_currentlySelected)
		{
			// Clearing the rewind callback first stops a hide queued by an earlier deselect from
			// hiding the tick that is about to appear.
			m_tickAnimation.tween.OnRewind(null);
			m_tick.SetActive(true);
			m_tickAnimation.DORestart(false);
		}
		else
		{
			m_tickAnimation.DOPlayBackwards();
			m_tickAnimation.tween.OnRewind(OnAnimTickOver);
		}
		m_rippleAnimGO.SetActive(!m_currentlySelected);
		if(!m_currentlySelected)
		{
			DOTweenAnimation[] rippleAnims = m_rippleAnimGO.GetComponentsInChildren<DOTweenAnimation>();
			for(int i=0;i<rippleAnims.Length;++i)
			{
				rippleAnims[i].DORestart(false);
			}
		}

		// The active ring is hidden on both paths.
		m_activeRing.gameObject.SetActive(false);
	}

	/// <summary>
	/// Purely visual: it only hides the ripple. Whether a click actually selects the tile is
	/// decided by ConsumablePvpScreen.
	/// </summary>
	public void SetToNonSelectable()
	{
		m_rippleAnimGO.SetActive(false);
	}

	public void SetSelectable()
	{
		m_rippleAnimGO.SetActive(true);
		DOTweenAnimation[] rippleAnims = m_rippleAnimGO.GetComponentsInChildren<DOTweenAnimation>();
		for(int i=0;i<rippleAnims.Length;++i)
		{
			rippleAnims[i].DORestart(false);
		}
	}

	public void OnAnimTickOver()
	{
		m_tick.SetActive(false);
	}

	public void OnDestroy()
	{
		
	}

    /// <summary>
    /// Does nothing when no buy button is assigned. The offer tag shows, in order of preference, a
    /// discount percentage while the item's offer is running, otherwise the item's text if it has
    /// any, and otherwise it is hidden.
    /// </summary>
    public void SetUpBuyButton()
    {
        if (null != m_buyBtn)
        {
            m_buyBtn.gameObject.SetActive(true);

            // For a type not covered by the switch, this freshly constructed ConsumableData is
            // what stays in use.
            m_consumableData = new ConsumableData();
			switch(m_myType)
			{
			case TypeInfoScript.ConsumableType.HA_AIRSTRIKE:
				m_consumableData = GetConsumableData("HA_AIRSTRIKE_4");
				break;
			case TypeInfoScript.ConsumableType.HA_MISSILEDAMAGE:
				m_consumableData = GetConsumableData("HA_MISSILEDAMAGE_4");
				break;
			case TypeInfoScript.ConsumableType.HA_RAPIDCANNON:
				m_consumableData = GetConsumableData("HA_RAPIDCANNON_4");
				break;
			case TypeInfoScript.ConsumableType.LA_MGDAMAGE:
				m_consumableData = GetConsumableData("LA_MGDAMAGE_4");
				break;
			case TypeInfoScript.ConsumableType.LA_MISSILESTRIKE:
				m_consumableData = GetConsumableData("LA_MISSILESTRIKE_4");
				break;
			case TypeInfoScript.ConsumableType.LA_ROCKETDAMAGE:
				m_consumableData = GetConsumableData("LA_ROCKETDAMAGE_4");
				break;
			}

			// The label combines the localized "key_GET" text with the pack's ContentCount.
			m_getText.text = ScriptLocalization.Get("key_GET", false) + m_consumableData.ContentCount.ToString();
            m_buyBtn.SetButton(GetBuyCurrencyForItem(m_consumableData));

            Item item = GlobalManager.ItemCollection.GetItem(m_consumableData.Key);
            if (item != null && UtilityClass.HasOfferStarted(item))
            {
                if (m_offerTag)
                {
                    m_offerTag.SetOffer(m_consumableData.GetDiscountForItem() + "% OFF", false);
                }
            }
            else if (item != null && UtilityClass.GetItemText(item, true) != null)
            {
                if (m_offerTag)
                {
                    string ssss = UtilityClass.GetItemText(item, true);
                    m_offerTag.SetOffer(ssss, true);
                }
            }
            else if (m_offerTag)
            {

                m_offerTag.gameObject.SetActive(false);
            }
        }
    }

	public void HideBuyButton()
	{
		m_buyBtn.gameObject.SetActive(false);
		m_offerTag.gameObject.SetActive(false);
		m_getText.gameObject.SetActive(false);
	}

    /// <summary>
    /// Searches the packs for this tile's type linearly for a matching key and returns null if none
    /// matches.
    /// </summary>
    private ConsumableData GetConsumableData(string _key)
    {
        List<ConsumableData> consumableDataList = SingletonManager<GlobalManager>.Get.m_dataWarehouse.ConsumableDataManager.GetAllConsumablePacksForType(m_myType,false);

        for (int i = 0; i < consumableDataList.Count;++i)
        {
            if(consumableDataList[i].Key == _key)
            {
                return consumableDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Items found in ItemCollection are priced in premium currency, with the discount applied only
    /// while an offer is running. Example: cost 100 at 25% gives 100 - (int)(100 * 0.25) = 75; cost
    /// 50 at 33% gives 50 - (int)16.5 = 34. Items not found there use whichever currency Cost
    /// reports as non-zero.
    /// </summary>
    protected CurrencyItem GetBuyCurrencyForItem(PaidObjectData _paidObject)
    {
        CurrencyItem curItem = new CurrencyItem();

        Item item = GlobalManager.ItemCollection.GetItem(_paidObject.Key);

        if (item != null)
        {
            curItem.type = eCurrencyType.PREMIUM;


            if (_paidObject.IsItemOnDiscount() && UtilityClass.HasOfferStarted(item))
            {
                curItem.value = _paidObject.Cost.PremiumCurrecny - (int)((float)_paidObject.Cost.PremiumCurrecny * (0.01 * _paidObject.GetDiscountForItem()));
            }
            else
            {
                curItem.value = _paidObject.Cost.PremiumCurrecny;
            }
        }
        else
        {
            curItem = _paidObject.Cost.GetNonZeroCurrency();

        }

        return curItem;
    }

    /// <summary>
    /// The count label is not changed here; IncCounter rewrites it from the profile. If the player
    /// cannot afford the pack, the insufficient-currency popup receives OnBuy as its callback.
    /// </summary>
    public void OnBuy() 
    {
        CurrencyItem curCur = GetBuyCurrencyForItem(m_consumableData);

        if(SingletonManager<GlobalManager>.Get.m_playerProfile.CanBuy(curCur))
        {
            SingletonManager<GlobalManager>.Get.m_playerProfile.AddConsumables(m_consumableData.MyType,m_consumableData.ContentCount);
            SingletonManager<GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase(curCur);
            SendRGAOnAssetBuy(curCur);
            // The tile becomes selectable only if a slot is free and the tick is not showing,
            // meaning the tile is not already picked.
            if (m_canActivateDel != null && m_canActivateDel() && (!m_tick.activeInHierarchy))
            {
                SetSelectable();
            }
            if (null != m_animText)
            {
                m_animText.text = "+" + m_consumableData.ContentCount.ToString();
                m_animText.gameObject.SetActive(true);

                m_animText.GetComponent<DOTweenAnimation>().DORestartById("ScaleIn");
                ((Button)m_buyBtn.GetComponent<Button>()).interactable = false;
                m_buyBtn.GetComponent<UIToggleActive>().ToggleActive(false);
                m_buyBtn.GetComponentInChildren<DOTweenAnimation>().DORewind();
                m_buyBtn.GetComponentInChildren<DOTweenAnimation>().DOPause();

            }
        }
        else
        {
            PopupController.Instance.ActivateInsufficientCurrencyPopup(curCur, OnBuy, false);
        }

    }
    public void IncCounter()
    {
        AudioController.Instance.PlayUISound("counter", false);

        m_count.text = SingletonManager<GlobalManager>.Get.m_playerProfile.GetConsumableCount(m_myType).ToString();
        ((Button)m_buyBtn.GetComponent<Button>()).interactable = true;
        m_buyBtn.GetComponent<UIToggleActive>().ToggleActive(true);
        m_buyBtn.GetComponentInChildren<DOTweenAnimation>().DORestart(false);
    }

    //..Assets RGA
    private void SendRGAOnAssetBuy(CurrencyItem item)
    {
        RGAEvent buyassetevent = new RGAEvent();
        buyassetevent.EventName = "Asset_Buy";
        buyassetevent.Param_0 = "Consumable";
        buyassetevent.Param_1 = m_consumableData.MyType.ToString();//name of the consumable here

        buyassetevent.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        buyassetevent.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;

        buyassetevent.Param_5 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedMission;
        buyassetevent.Param_6 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastMissionResult;
        buyassetevent.Param_7 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedBoss;
        buyassetevent.Param_8 = SingletonManager<GlobalManager>.Get.m_playerProfile.LastPlayedWinMission;
        buyassetevent.Param_9 = "Consumable";
        buyassetevent.Param_10 = "Sink";

        buyassetevent.currencyID = "3";
        buyassetevent.currencyAmount = string.Empty + item.value;
        buyassetevent.accountBalance =  string.Empty + SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet.PremiumCurrecny;
        buyassetevent.SendEvent();
    }
}
