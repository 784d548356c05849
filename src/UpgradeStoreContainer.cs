/*
 * Drives one row of the upgrade screen: a button that reports its upgrade type to the owning
 * UpgradeScreen, and a skip timer that shows while an upgrade runs. Init must run first, because
 * the click handler and the timer both read the screen reference it stores. SetupTimer switches
 * the row to the timer view, and Update then refreshes it every frame until completion.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeStoreContainer : MonoBehaviour
{
    public Transform m_upgradeObj;
    public Transform m_skipTimerCont;
    public Slider m_upgradeSlider;
    public Text m_txtSkipTimer;
    public Text m_txtTimerValue;
    public Text m_skipCurrencyValue;

    public Transform m_gatedCont;
    public Text m_txtGated;

    public Transform m_maxedCont;
    public Text m_txtMaxed;

    public Transform m_upgradeCont;
    public Text m_affectValue;
    public Text m_txtUpgrade;

    public Transform m_upgradeChangeContainer;
    public Text m_crUvalue;
    public Text m_symbol;
    public Text m_nextUValue;

    public Text m_upgradeName;

    public Image[] m_upgradeLevelIndication;
    public GameObject m_DisableImg;
    public Button m_button;

    public eUprgradableProps m_myType = eUprgradableProps.None;

    UpgradeScreen m_upgradeScreenRef = null;
    [HideInInspector]
    public bool m_timerstarted = false;
    string m_timerKey;
    float m_skipTime;

    public void Init(UpgradeScreen _screen)
    {
        m_upgradeScreenRef = _screen;
        // The listener always passes this row's own button, so OnUpgrade reads the type from that
        // button's GameObject name.
        m_button.onClick.AddListener(() => OnUpgrade(m_button));
    }

    void Update()
    {
        UpdateTimer();
    }

    public void TryUpgrade()
    {
        AudioController.Instance.PlayUISound("popup");
    }

    public void OnUpgrade( Button _button )
    {
        AudioController.Instance.PlayUISound("button_click");

        if (null != m_upgradeScreenRef)
        {
            // The button's GameObject name must match an eUprgradableProps member, or Enum.Parse
            // throws; a result of None is ignored.
            eUprgradableProps upType = (eUprgradableProps)Enum.Parse(typeof(eUprgradableProps), _button.gameObject.name);
            if (upType != eUprgradableProps.None)
            {
                m_upgradeScreenRef.OnUpgradeSelected(upType);
            }
        }
    }

    void UpdateTimer()
    {
        if( m_timerstarted == true )
        {
            float remainingTime = AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds( m_timerKey );
            m_txtTimerValue.text = m_upgradeScreenRef.ParentManager.m_uiManagerRef.GetFormatedTime( remainingTime );
            // Progress is the elapsed fraction of the skip time; for example, a skip time of 60
            // with 15 seconds left gives 0.75.
            m_upgradeSlider.value = 1 - ( remainingTime / m_skipTime );
            m_skipCurrencyValue.text = m_upgradeScreenRef.ParentManager.m_uiManagerRef.GetSkipTimerCost( remainingTime ).ToString( );

            // The value is exactly 1 once the remaining time reads 0, and the flag is cleared
            // first so the refresh runs only once.
            if ( m_upgradeSlider.value == 1 )
            {
                m_timerstarted = false;
                m_upgradeScreenRef.RefreshUpgradeScreen( );
            }
        }
    }

    public void SetupTimer( string _timeObjKey , float _skipTime )
    {
        // Hides the upgrade and change containers so that only the timer view shows for this row.
        m_skipTimerCont.gameObject.SetActive( true );

        m_upgradeCont.gameObject.SetActive( false );
        m_upgradeChangeContainer.gameObject.SetActive( false );

        m_timerstarted = true;
        m_timerKey = _timeObjKey;
        m_skipTime = _skipTime;
    }
}
