using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The row of page dots under a paged view: one pip a page, the current page's pip on.
public class PipController : MonoBehaviour
{
	public Toggle m_pipTemplate;

	List<Toggle> m_pips = new List<Toggle>();
	int m_pipCount;

	public int PipCount
	{
		get { return m_pipCount; }
	}

	public void SetUpPips(int _count)
	{
		m_pipCount = _count;
		while (m_pips.Count < _count)
		{
			Toggle _pip = Instantiate(m_pipTemplate, transform);
			_pip.name = "Pip" + m_pips.Count;
			m_pips.Add(_pip);
		}
		for (int i = 0; i < m_pips.Count; i++)
		{
			m_pips[i].gameObject.SetActive(i < _count);
		}
		m_pipTemplate.gameObject.SetActive(false);
	}

	public void SetCurrentIndex(int _index)
	{
		for (int i = 0; i < m_pips.Count; i++)
		{
			m_pips[i].isOn = i == _index;
		}
	}
}
