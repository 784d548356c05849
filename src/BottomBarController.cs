using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The store's bottom bar: a row of buttons made from the template asked for by name ("SingleText", "SingleText2",
// "VehicleContainer", "WeaponContainer", "ConsumableContainer"). The screen names the buttons after what they stand
// for; a press marks the button selected and raises ButtonPressEvent with its name.
public class BottomBarController : MonoBehaviour
{
	public GameObject[] m_templates = new GameObject[0];
	public Transform m_content;
	public ScrollRect m_scrollRect;

	List<GameObject> m_spawnedObjects = new List<GameObject>();

	public event Action<string> ButtonPressEvent;

	public List<GameObject> SpawnedObjects
	{
		get { return m_spawnedObjects; }
	}

	// _count buttons, the bar scrolled to show the button _scrollToIndex; _fitToView: they fit the bar, it does not scroll.
	public void SetUpBottomBar(string _templateName, int _count, int _scrollToIndex = 0, bool _fitToView = false)
	{
		Clear();
		GameObject _template = Array.Find(m_templates, t => t.name == _templateName);
		if (_template == null)
		{
			Debug.LogError(name + " has no button template " + _templateName);
			return;
		}
		for (int i = 0; i < _count; i++)
		{
			GameObject _button = Instantiate(_template, m_content);
			_button.name = _templateName + i;
			_button.SetActive(true);
			_button.GetComponent<Button>().onClick.AddListener(() => OnButtonPressed(_button));
			m_spawnedObjects.Add(_button);
		}
		m_scrollRect.movementType = _fitToView ? ScrollRect.MovementType.Clamped : ScrollRect.MovementType.Elastic;
		m_scrollRect.normalizedPosition = new Vector2(_count > 1 ? (float)_scrollToIndex / (_count - 1) : 0f, 0f);
	}

	public void Clear()
	{
		foreach (GameObject _button in m_spawnedObjects)
		{
			Destroy(_button);
		}
		m_spawnedObjects.Clear();
	}

	void OnButtonPressed(GameObject _button)
	{
		ItemContainer _pressed = _button.GetComponent<ItemContainer>();
		if (_pressed != null && _pressed.m_isdummyButton)
		{
			return;
		}
		foreach (GameObject _other in m_spawnedObjects)
		{
			ItemContainer _item = _other.GetComponent<ItemContainer>();
			if (_item != null && _item != _pressed)
			{
				_item.ResetButtonState();
			}
		}
		if (_pressed != null)
		{
			_pressed.SetToSelectState();
		}
		if (ButtonPressEvent != null)
		{
			ButtonPressEvent(_button.name);
		}
	}
}
