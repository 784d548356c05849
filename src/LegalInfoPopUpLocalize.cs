/*
 * Sets a Text component's string once, in Awake, to the m_Config entry that matches the device's
 * system language, falling back to the English entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LegalInfoPopUpLocalize : MonoBehaviour
{
    public List<TextSetting> m_Config;
    private Text m_TextBox;

    [Serializable]
    public class TextSetting
    {
        public SystemLanguage m_SelectedLanguage;
        public string m_Text;
    }
    string GetText(SystemLanguage language)
    {
        // Find returns the first match, so if two entries share a language, the later one is never
        // used.
        var foundconfig = m_Config.Find(x => x.m_SelectedLanguage.Equals(language));
        if (foundconfig != null)
        {
            // find the selected language
            return foundconfig.m_Text;
        }
        else
        {
            // default to return English text
            foundconfig = m_Config.Find(x => x.m_SelectedLanguage.Equals(SystemLanguage.English));
            return foundconfig.m_Text;
        }
    }
    private void Awake()
    {
        m_TextBox = GetComponent<Text>();
        m_TextBox.text = GetText(Application.systemLanguage);
    }
    void Update () {
		
	}
}
