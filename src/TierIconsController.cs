using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TierButtonStateUI
{
    public ButtonStateName m_tierBtnState;
    public Color m_btnBorderColor;
    public Color m_btnBgColor;
    public Color m_btnTitleColor;
    /// <summary>
    /// Optional when u just want to replace background image.
    /// </summary>
    public Sprite m_Imgbg;
}

public class TierIconsController : MonoBehaviour
{
    //this list items will be always in Tier wise sorted 
    public List<Sprite> m_tierWiseIcon;
    public Image m_tierIcon;                   //Sprite returen from Tier Info
    //this list items will be always in Tier wise sorted 
    public List<TierButtonStateUI> m_tierBtnStateDetails;
    [HideInInspector]
    public TierbaseMissions m_tierInfo;

    public bool m_isOn;                        //indentifies active/Inactive state of button 

    public Image m_lockImage;
    public Image m_pointerImage;
    public Image m_btnBG;               //contributed as Unlock image for locked tier 
    public Image m_btnBorder;
    public Text m_tierName;

    private void Awake()
    {
        // InActive is applied before Start runs SetTierButtonUI, which may switch the button to
        // Locked.
        SetTierBtnState(ButtonStateName.InActive);
    }

    private void OnEnable()
    {
        // Handlers are added here and removed in OnDisable, so a disabled button ignores these
        // static events.
        MessageManagerScript.TierButtonClickedEvent += ToggleTierButtonClick;
        MessageManagerScript.TiersInactive += SetIsOnValueToFalse;
    }

    private void Start()
    {
        SetTierButtonUI();
    }

    private void OnDisable()
    {
        MessageManagerScript.TierButtonClickedEvent -= ToggleTierButtonClick;
        MessageManagerScript.TiersInactive -= SetIsOnValueToFalse;
    }

    /// <summary>
    /// Sets the icons of the buttons by checking state i.e. Lock state and Tier State(based on tier data icon is selected from tier data
    /// </summary>
    private void SetTierButtonUI()
    {
        // m_tierInfo is hidden in the inspector and must be assigned before Start.
        m_tierName.text = ScriptLocalization.Get(m_tierInfo.TierName);

        //Change the UI when tier is locked i.e. lockImage, 
        if (!SingletonManager<GlobalManager>.Get.m_playerProfile.IsTierUnlockedForPlayer(m_tierInfo.TierIndex))
        {
            SetTierBtnState(ButtonStateName.Locked);
            m_lockImage.enabled = true;
        }
        else
        {
            m_lockImage.enabled = false;
        }

        //hard coded return values for tiers////
        switch (m_tierInfo.TierIndex)
        {
            case 1:
                m_tierIcon.sprite = m_tierWiseIcon[0];
                break;

            case 2:
                m_tierIcon.sprite = m_tierWiseIcon[1];
                break;

            case 3:
                m_tierIcon.sprite = m_tierWiseIcon[2];
                break;
        }
    }

    /// <summary>
    /// Toggles the Activate and deactivate states of Tier button 
    /// </summary>
    /// <param name="_onOff"></param>
    public void ToggleStates(bool _onOff)
    {
        // A locked tier never becomes Active, even when _onOff is true.
        if (_onOff && SingletonManager<GlobalManager>.Get.m_playerProfile.IsTierUnlockedForPlayer(m_tierInfo.TierIndex))
        {
            m_pointerImage.enabled = true;
            SetTierBtnState(ButtonStateName.Active);
        }
        else
        {
            SetTierBtnState(ButtonStateName.InActive);
            m_pointerImage.enabled = false;
        }
    }
    /// <summary>
    /// Every subscribed button handles the same event and applies its own m_isOn.
    /// </summary>
    private void ToggleTierButtonClick()
    {
        ToggleStates(m_isOn);
    }

    /// <summary>
    /// Set the colours and icons of the button acc to state i.e. in or active
    /// </summary>
    /// <param name="_tierState"></param>

    private void SetTierBtnState(ButtonStateName _tierState)
    {
        // Every entry matching the state is applied in list order, so a later duplicate wins. With
        // no match, nothing changes. The background sprite is replaced only when one is set, but
        // its colour always is.
        for (int i = 0; i < m_tierBtnStateDetails.Count; i++)
        {
            if (m_tierBtnStateDetails[i].m_tierBtnState == _tierState)
            {
                m_tierName.color = m_tierBtnStateDetails[i].m_btnTitleColor;
                m_btnBorder.color = m_tierBtnStateDetails[i].m_btnBorderColor;

                //in case u have diff bg for buttons.
                if (m_tierBtnStateDetails[i].m_Imgbg)
                {
                    m_btnBG.sprite = m_tierBtnStateDetails[i].m_Imgbg;
                }
                m_btnBG.color = m_tierBtnStateDetails[i].m_btnBgColor;
            }
        }
    }

    /// <summary>
    /// This only clears the flag. The visuals change on the next click event.
    /// </summary>
    private void SetIsOnValueToFalse()
    {
        m_isOn = false;
    }
}
