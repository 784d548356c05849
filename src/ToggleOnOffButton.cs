using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

// A settings switch: its owner sets isOn and asks it to show the state (OnToggleValueChanged).
public class ToggleOnOffButton : MonoBehaviour
{
	public GameObject m_onObject;
	public GameObject m_offObject;
	public Text m_stateText;

	public bool isOn { get; set; }

	public void OnToggleValueChanged(bool _dimWhenOff)
	{
		if (isOn)
		{
			SetUIForOn();
		}
		else
		{
			SetUIForOff(_dimWhenOff);
		}
	}

	public void SetUIForOn()
	{
		m_onObject.SetActive(true);
		m_offObject.SetActive(false);
		m_stateText.text = ScriptLocalization.Get("key_on");
		m_stateText.color = Color.white;
	}

	// _dimWhenOff: the label is greyed out as well.
	public void SetUIForOff(bool _dimWhenOff)
	{
		m_onObject.SetActive(false);
		m_offObject.SetActive(true);
		m_stateText.text = ScriptLocalization.Get("key_off");
		m_stateText.color = _dimWhenOff ? Color.grey : Color.white;
	}
}
