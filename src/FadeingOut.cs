using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

// The message line of the mission HUD: shows a message for a while, then hides; a message only replaces one of lower
// priority (m_priorityofMsg is the shown message's, zero when none is shown).
public class FadeingOut : MonoBehaviour
{
	public Text m_messageText;
	public float m_showTime = 3f;

	[HideInInspector]
	public float m_priorityofMsg;

	float m_hideTime;

	public void ShowMessage(string _message, float _priority)
	{
		m_messageText.text = ScriptLocalization.Get(_message);
		m_priorityofMsg = _priority;
		m_hideTime = Time.time + m_showTime;
	}

	void Update()
	{
		if (Time.time >= m_hideTime)
		{
			m_priorityofMsg = 0f;
			gameObject.SetActive(false);
		}
	}
}
