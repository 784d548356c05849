using UnityEngine;

// The spinner shown over a store screen while its 3D model loads.
public class LoadingManager : SingletonManager<LoadingManager>
{
	public GameObject m_indicator;

	public void ShowIndicator(Transform _parent)
	{
		ShowIndicator(_parent, Vector3.zero);
	}

	public void ShowIndicator(Transform _parent, Vector3 _localPosition)
	{
		m_indicator.transform.SetParent(_parent, false);
		m_indicator.transform.localPosition = _localPosition;
		m_indicator.SetActive(true);
	}

	public void HideIndicator()
	{
		m_indicator.SetActive(false);
	}
}
