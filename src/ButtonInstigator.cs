/*
 * Instantiates a button prefab, chosen by name, under this object, and passes its clicks and price
 * setup through to the spawned instance. Callers spawn first, then configure the button through
 * the SetButtonProps methods, which call the spawned ButtonController, and listen on
 * ButtonPressEvent. Clear tears the instance down.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class ButtonInstigator : MonoBehaviour
{
    public GameObject[] m_buttons;

    public const string BUYBUTTON = "Buybtn";
    public const string DISCOUNTBUTTON = "Discntbtn";
    public const string GOTOBUTTON = "TextBtn";
    public const string UNLOCKBUTTON = "";

    private GameObject m_spawnedBtnGO;

    public Button m_spawnedButton;

    private ButtonController m_spawnedBtnController;

    public event Action ButtonPressEvent;

    private void Start()
    {
    }

    private void Update()
    {
    }

    
    public void SpawnButton(string _buttonName)
    {
        // Only the first prefab whose name matches is used; with no match, nothing is spawned and
        // the earlier references stay.
        for (int i = 0; i < m_buttons.Length; i++)
        {
            if (_buttonName == m_buttons[i].name)
            {

                m_spawnedBtnGO = Instantiate(m_buttons[i]);
                // Passing false keeps the prefab's local layout instead of its world position, and
                // the rename drops Unity's Clone suffix.
                m_spawnedBtnGO.transform.SetParent(gameObject.transform, false);
                m_spawnedBtnGO.name = _buttonName;
                m_spawnedButton = m_spawnedBtnGO.GetComponent<Button>();

                m_spawnedBtnController = m_spawnedBtnGO.GetComponent<ButtonController>();

                if (null != m_spawnedButton)
                {
                    m_spawnedButton.onClick.AddListener(() => { OnButtonClick(); });
                }
                break;
            }
        }
    }

    
    public void SetButtonProps(CurrencyItem _currency)
    {
        m_spawnedBtnController.SetButton(_currency);
    }
    
    public void SetPreText(string text)
    {
        m_spawnedBtnController.m_preFix.text = text;
    }

    public void DisableCtaOnBtn()
    {
        DG.Tweening.DOTweenAnimation[] _anims = m_spawnedBtnGO.GetComponentsInChildren<DG.Tweening.DOTweenAnimation>(true);
        
        for (int i = 0; i < _anims.Length; i++)
        {
            // Rewinding before killing puts each tween back at its start state, including tweens
            // on inactive children, and then stops it.
            _anims[i].DORewind();
            _anims[i].DOKill();
        }
    }

    public void SetButtonProps(CurrencyItem _currency, float _discount)
    {
        m_spawnedBtnController.SetButton(_currency, _discount);
    }

    
    public void SetButtonProps(CurrencyItem _currency, string _text)
    {
        
    }
    
    public void SetButtonProps(string _text)
    {
        m_spawnedBtnController.SetButton(_text);
    }

    public void Clear()
    {
        m_spawnedButton = null;
        m_spawnedBtnController = null;
        // Dropping the subscribers here means a later spawn starts with no listeners.
        ButtonPressEvent = null;
        DestroyImmediate(m_spawnedBtnGO);
    }

    public void OnButtonClick()
    {
        if (null != ButtonPressEvent)
        {
            ButtonPressEvent();
        }
    }
}
