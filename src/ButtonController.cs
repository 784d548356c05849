/*
 * Sets up a price button: it picks the currency icon, writes the original price, discounted price
 * and discount-rate texts, and can tint those texts per currency through ColorManager. The
 * SetButton overloads differ in what they write: a plain price, a discounted price with or without
 * tinting, or free text in green. Separate methods play DOTween slide, unfold and fold animations
 * on the button's transform.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ButtonController : MonoBehaviour
{

    /// <summary>
    /// Indexed by currency: 0 grind, 1 premium, 2 intel, so the array needs at least three sprites.
    /// </summary>
    public Sprite[] m_currencyIcons;
    
    public Text m_discountRate;
    
    public Text m_originalPrice;
    
    public Text m_newPrice;

    public Text m_preFix;
    
    public Image m_currencyIcon;
    
    public Image m_cancelImage;
    
    public void SetButton(CurrencyItem _currency, float _discount, bool _forceDefaultColor)
    {
        // When _forceDefaultColor is true, the per-currency colors are applied through the
        // two-argument overload; when false, only the icon changes and the current text colors
        // stay.
        if (_forceDefaultColor)
        {
            SetButton(_currency, _discount);
        }
        else
        {
            switch (_currency.type)
            {
                case eCurrencyType.GRIND:
                    SetGrindText();
                    break;
                case eCurrencyType.INTEL:
                    SetIntelText();
                    break;
                case eCurrencyType.PREMIUM:
                    SetPremiumText();
                    break;
            }
            
            m_originalPrice.text = _currency.value.ToString();
            // The discounted price is truncated to an int, so value 99 at 10 percent gives 99 -
            // 9.9 = 89.1, shown as 89.
            m_newPrice.text = ((int)(_currency.value - _currency.value * (0.01 * _discount))).ToString();
            m_discountRate.text = _discount + "%OFF";
        }
    }

    public void SetButton(CurrencyItem _currency, float _discount)
    {
        switch (_currency.type)
        {
            case eCurrencyType.GRIND:
                SetGrindText();
                SetGrindColor();
                break;
            case eCurrencyType.INTEL:
                SetIntelText();
                SetIntelColor();
                break;
            case eCurrencyType.PREMIUM:
                SetPremiumText();
                SetPremiumColor();
                break;
        }
        
        m_originalPrice.text = _currency.value.ToString();
        m_newPrice.text = ((int)(_currency.value - _currency.value * (0.01 * _discount))).ToString();
        m_discountRate.text = _discount + "%OFF";
    }
    
    public void SetButton(CurrencyItem _currency)
    {
        switch (_currency.type)
        {
            case eCurrencyType.GRIND:
                SetGrindText();
                SetGrindColor();
                break;
            case eCurrencyType.INTEL:
                SetIntelText();
                SetIntelColor();
                break;
            case eCurrencyType.PREMIUM:
                SetPremiumText();
                SetPremiumColor();
                break;
        }
        // Without a discount, only the new-price text is written; the original price and rate keep
        // whatever they held.
        m_newPrice.text = _currency.value.ToString();
    }

    public void SetButton(string _text)
    {
        m_originalPrice.text = _text;
        // Free text goes into the original-price field and is always green.
        m_originalPrice.color = SingletonManager<ColorManager>.Get.Green_Color;
    }
    
    /***************************************************
     * SET TEXT & COLOR STARTS
     **************************************************/
    private void SetPremiumText()
    {
        m_currencyIcon.sprite = m_currencyIcons[1];
    }
    
    private void SetGrindText()
    {
        m_currencyIcon.sprite = m_currencyIcons[0];
    }
    
    private void SetIntelText()
    {
        m_currencyIcon.sprite = m_currencyIcons[2];
    }
    
    private void SetPremiumColor()
    {
        SetTextColor(SingletonManager<ColorManager>.Get.Yellow_Color);
    }

    private void SetGrindColor()
    {
        SetTextColor(SingletonManager<ColorManager>.Get.Grey_Color);
    }

    private void SetIntelColor()
    {
        SetTextColor(SingletonManager<ColorManager>.Get.TextBlue_Color);
    }

    /// <summary>
    /// Each target is optional, so a button built without a strike-through image or discount text
    /// can still be tinted.
    /// </summary>
    private void SetTextColor(Color _color)
    {
        if (null != m_originalPrice)
        {
            m_originalPrice.color = _color;
        }

        if (null != m_discountRate)
        {
            m_discountRate.color = _color;
        }

        if (null != m_cancelImage)
        {
            m_cancelImage.color = _color;
        }

        if (null != m_newPrice)
        {
            m_newPrice.color = _color;
        }
    }
    /***************************************************
     * SET TEXT & COLOR ENDS
     **************************************************/
    
    public void PlaySlideInAnim()
    {
        float posX = this.transform.localPosition.x;
        // Starts far off to the left at local x -1000, then tweens the world x to 25 over one
        // second, snapping to whole units.
        this.transform.localPosition = new Vector3(-1000, this.transform.localPosition.y, this.transform.localPosition.z);
        this.transform.DOMoveX(25f, 1.0f, true);
    }

    public void PlayUnfoldAnimation()
    {
        RectTransform _rTransform = this.gameObject.GetComponent<RectTransform>();
        if (_rTransform)
        {
            // Starts flat and grows downward from the top edge to full height over one second.
            _rTransform.localScale = new Vector3(1, 0, 1);
            _rTransform.pivot = new Vector2(0.5f, 1);
            _rTransform.DOScaleY(1,1);
        }
    }

    public void PlayFoldAnimation()
    {
        RectTransform _rTransform = this.gameObject.GetComponent<RectTransform>();
        if (_rTransform)
        {
            // Shrinks toward the bottom edge from full height to zero over one second; the scale
            // is reset first, so a half-run unfold does not shorten the fold.
            _rTransform.localScale = new Vector3(1, 1, 1);
            _rTransform.pivot = new Vector2(0.5f, 0);
            _rTransform.DOScaleY(0, 1);
        }
    }
}
