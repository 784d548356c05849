using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Networking;
using I2.Loc;
using UnityEngine;

public class LegalInfoPopUp : DoneButtonPopup
{
    public GameObject m_buttonsContainer;
    public GameObject m_contentContainer;
    public GameObject m_backBtn;
    public GameObject m_previousNextBtnContainer;
    public GameObject m_nextBtn;
    public GameObject m_previousBtn;
    public Text m_scrollContent;

    RGPermissionPlugin m_refAndroidController;
    public List<string> m_EULAContent;
    public List<string> m_PrivacyPolicyContent;
    public List<string> m_TermsAndConditionContent;
    public GameObject m_contentForScroll;
    List<string> m_scrollContentSequenceWise;
    int m_currentIndex;
    // Use this for initialization
    void Start()
    {
        m_currentIndex = 0;
#if UNITY_ANDROID
        m_refAndroidController = GameObject.Find("RGPermissionPlugin").GetComponent<RGPermissionPlugin>();
#endif
    }
    /// <summary>
    /// Handles Accept button events
    /// </summary>
    public void OnAcceptBtnClick()
    {
        PlayerPrefs.SetInt("LegalInfoPopUpAccepted", 1);
        CloseCurrentPopup();
        if (m_refAndroidController != null)
        {
            m_refAndroidController.StartToLoadScene();
        }
    }
    void PopulateContent(int _contentIndex)
    {
        string tempText = m_scrollContentSequenceWise[_contentIndex];
        tempText = tempText.Replace("\\n", Environment.NewLine);
        m_scrollContent.text = tempText;
        SetContentSize();
        CheckForPreviousNextBtnStates();
    }
    public void OnNextBtnClick()
    {
        int lastContentIndex = m_scrollContentSequenceWise.Count;
        if (m_currentIndex < lastContentIndex - 1)
        {
            m_currentIndex++;
            PopulateContent(m_currentIndex);
        }
    }
    public void OnPreviousBtnClick()
    {
        if (m_currentIndex > 0)
        {
            m_currentIndex--;
            PopulateContent(m_currentIndex);
        }
    }
    void CheckForPreviousNextBtnStates()
    {
        int lastContentIndex = m_scrollContentSequenceWise.Count;
        if (m_currentIndex == lastContentIndex - 1)
        {
            if (m_nextBtn.activeSelf)
            {
                m_nextBtn.SetActive(false);
            }
        }
        else if (m_currentIndex < lastContentIndex - 1)
        {
            if (!m_nextBtn.activeSelf)
            {
                m_nextBtn.SetActive(true);
            }
        }

        if (m_currentIndex == 0)
        {
            if (m_previousBtn.activeSelf)
            {
                m_previousBtn.SetActive(false);
            }
        }
        else if (m_currentIndex > 0)
        {
            if (!m_previousBtn.activeSelf)
            {
                m_previousBtn.SetActive(true);
            }
        }
    }
    public void OnEULABtnClick()
    {
        SetContent(m_EULAContent);
    }
    public void OnPrivacyPolicyBtnClick()
    {
        SetContent(m_PrivacyPolicyContent);
    }
    public void OnTermsBtnClick()
    {
        SetContent(m_TermsAndConditionContent);
    }
    void SetContent(List<string> _contentToPopulate)
    {
        m_currentIndex = 0;
        m_backBtn.SetActive(true);
        m_buttonsContainer.SetActive(false);
        m_contentContainer.SetActive(true);
        if (m_scrollContentSequenceWise != null)
        {
            m_scrollContentSequenceWise.Clear();
        }
        m_scrollContentSequenceWise = new List<string>(_contentToPopulate);
        PopulateContent(m_currentIndex);
    }
    void SetContentSize()
    {
        // height of the text + height of the navigation container
        m_contentForScroll.GetComponent<RectTransform>().sizeDelta = new Vector2(m_scrollContent.preferredWidth, m_scrollContent.preferredHeight + m_previousNextBtnContainer.GetComponent<RectTransform>().sizeDelta.y);
        ResetScroll();
    }
    public void OnBackBtnClick()
    {
        m_backBtn.SetActive(false);
        m_buttonsContainer.SetActive(true);
        m_contentContainer.SetActive(false);
    }
    void ResetScroll()
    {
        m_contentForScroll.GetComponent<RectTransform>().anchoredPosition = new Vector2(
        m_scrollContent.GetComponent<RectTransform>().anchoredPosition.x,
        0);
    }
    /// <summary>
    /// Handles Escape Keyboard Events
    /// </summary>
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Debug.LogError("#### trying to start google native popup");
#if UNITY_ANDROID
            ZalreLia.Utilities.AndroidUtil.ShowToast(ScriptLocalization.Get("key_backkey_block", false), ZalreLia.Utilities.ToastDuration.Short, ZalreLia.Utilities.ToastPosition.Bottom);
#endif
        }
    }
}
