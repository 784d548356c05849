using UnityEngine;
using UnityEngine.UI;

// Shows one price or reward: the currency's icon and the amount, the amount in red when the player cannot pay it.
public class CurrencyContainer : MonoBehaviour
{
	public Image m_currencyIcon;
	public Text m_currencyValue;

	private CurrencyItem m_currencyItem = new CurrencyItem();

	public CurrencyItem GetCurrencyItem()
	{
		return m_currencyItem;
	}

	public void ShowCurrency(eCurrencyType _type, int _value, bool _checkAffordable = true)
	{
		m_currencyItem = new CurrencyItem(_type, _value);
		UIManager uiManager = FindObjectOfType<UIManager>();
		if (uiManager != null && m_currencyIcon != null)
		{
			m_currencyIcon.sprite = uiManager.GetCurrencyIcon(_type);
		}
		if (m_currencyValue != null)
		{
			m_currencyValue.text = _value.ToString();
			bool canPay = !_checkAffordable || GlobalManager.Get.m_playerProfile.CanBuy(m_currencyItem);
			m_currencyValue.color = canPay ? Color.white : Color.red;
		}
	}
}
