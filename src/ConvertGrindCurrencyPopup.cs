using System;
using UnityEngine.UI;

// Offered when the player lacks grind currency for a purchase: the amount missing can be bought with premium currency
// (PopupController.AlgoCurrencyConversion prices it); once converted the purchase is tried again (the callback).
public class ConvertGrindCurrencyPopup : PopUp
{
	public Text m_txtMissingAmount;
	public Text m_txtPremiumCost;

	CurrencyItem m_missing;
	CurrencyItem m_premiumCost;
	Action m_onConverted;

	public void SetPopupInfo(CurrencyItem _price, Action _onConverted)
	{
		CurrencyHolder _wallet = SingletonManager<GlobalManager>.Get.m_playerProfile.Wallet;
		m_missing = new CurrencyItem();
		m_missing.type = _price.type;
		m_missing.value = _price.value - (_price.type == eCurrencyType.INTEL ? _wallet.IntelCurrency : _wallet.GrindCurrency);
		m_premiumCost = PopupController.Instance.AlgoCurrencyConversion(_price);
		m_onConverted = _onConverted;
		m_txtMissingAmount.text = m_missing.value.ToString();
		m_txtPremiumCost.text = m_premiumCost.value.ToString();
	}

	public void ConvertBtnClicked()
	{
		AudioController.Instance.PlayUISound("button_click", false);
		if (!SingletonManager<GlobalManager>.Get.m_playerProfile.CanBuy(m_premiumCost))
		{
			PopupController.Instance.ActivateInsufficientCurrencyPopup(m_premiumCost, null, true);
			return;
		}
		SingletonManager<GlobalManager>.Get.m_playerProfile.OnSuccessfulPurchase(m_premiumCost);
		SingletonManager<GlobalManager>.Get.AddCurrencyItem(m_missing);
		Action _onConverted = m_onConverted;
		PopupController.Instance.DeactivatePopup();
		if (_onConverted != null)
		{
			_onConverted();
		}
	}

	public void CloseBtnClicked()
	{
		PopupController.Instance.DeactivatePopup();
	}
}
