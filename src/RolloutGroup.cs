using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

// An endless carousel of its shown children, laid out in a row around the one in focus (the gacha wheel, the news
// cards); hiding it removes them.
// scroll: it moves on by one item every m_stepTime seconds. SetAnimate(true) spins it fast; SetAnimate(false) lets it
// run out over a random number of items and settle. Each item that settles in focus is told to m_onFocus, the one
// leaving it to m_outFocus. applyAlpha: the items out of focus are dimmed, and all fade by alphaWeightTarget.
public class RolloutGroup : MonoBehaviour
{
	[Serializable]
	public class FocusEvent : UnityEvent<GameObject>
	{
	}

	public FocusEvent m_onFocus = new FocusEvent();
	public FocusEvent m_outFocus = new FocusEvent();
	public float m_itemSpacing = 300f;
	public float m_stepTime = 3f;
	public float m_spinSpeed = 12f;
	public float m_runOutTime = 1f;

	[HideInInspector]
	public bool scroll;
	[HideInInspector]
	public bool applyAlpha;
	[HideInInspector]
	public float alphaWeightTarget = 1f;

	float m_position;
	float m_target;
	float m_speed;
	float m_stepTimer;
	float m_alphaWeight = 1f;
	bool m_animate;
	GameObject m_focused;

	public void AddItem(GameObject _item, string _name)
	{
		_item.name = _name;
		_item.transform.SetParent(transform, false);
		_item.SetActive(true);
		SetLayoutHorizontal();
		if (m_focused == null)
		{
			SetFocus(_item);
		}
	}

	public void SetAnimate(bool _animate)
	{
		if (_animate && !m_animate)
		{
			SetFocus(null);
		}
		else if (!_animate && m_animate && Items.Count > 0)
		{
			m_target = Mathf.FloorToInt(m_position) + UnityEngine.Random.Range(1, Items.Count + 1);
			m_speed = (m_target - m_position) / m_runOutTime;
		}
		m_animate = _animate;
	}

	// Places the items in a row, the one in focus at the middle, the others on both sides as the row wraps around.
	public void SetLayoutHorizontal()
	{
		List<GameObject> _items = Items;
		int _count = _items.Count;
		for (int i = 0; i < _count; i++)
		{
			float _offset = Wrap(i - m_position + _count / 2f, _count) - _count / 2f;
			_items[i].transform.localPosition = new Vector3(_offset * m_itemSpacing, 0f, 0f);
			float _alpha = m_alphaWeight * (_items[i] == m_focused || !applyAlpha ? 1f : 0.3f);
			CanvasGroup _group = _items[i].GetComponent<CanvasGroup>();
			if (_group == null && _alpha < 1f)
			{
				_group = _items[i].AddComponent<CanvasGroup>();
			}
			if (_group != null)
			{
				_group.alpha = _alpha;
			}
		}
	}

	List<GameObject> Items
	{
		get
		{
			List<GameObject> _items = new List<GameObject>();
			foreach (Transform _child in transform)
			{
				if (_child.gameObject.activeSelf)
				{
					_items.Add(_child.gameObject);
				}
			}
			return _items;
		}
	}

	void OnDisable()
	{
		Clear();
	}

	// Takes the items out (a new set replaces them, or the screen hides) and starts the row over.
	public void Clear()
	{
		foreach (GameObject _item in Items)
		{
			_item.SetActive(false);
			Destroy(_item);
		}
		m_focused = null;
		m_animate = false;
		m_position = m_target = m_stepTimer = 0f;
	}

	void Update()
	{
		List<GameObject> _items = Items;
		if (_items.Count == 0)
		{
			return;
		}
		m_alphaWeight = Mathf.Clamp(alphaWeightTarget, m_alphaWeight - Time.deltaTime, m_alphaWeight + Time.deltaTime);
		if (m_animate)
		{
			m_position += m_spinSpeed * Time.deltaTime;
		}
		else if (m_position < m_target)
		{
			m_position = Mathf.Clamp(m_position + m_speed * Time.deltaTime, m_position, m_target);
			if (m_position >= m_target)
			{
				SetFocus(_items[(int)Wrap(Mathf.RoundToInt(m_position), _items.Count)]);
			}
		}
		else if (scroll && _items.Count > 1)
		{
			m_stepTimer += Time.deltaTime;
			if (m_stepTimer >= m_stepTime)
			{
				m_stepTimer = 0f;
				m_target = Mathf.RoundToInt(m_position) + 1f;
				m_speed = 1f / m_runOutTime;
			}
		}
		SetLayoutHorizontal();
	}

	void SetFocus(GameObject _item)
	{
		if (m_focused != null && m_focused != _item)
		{
			m_outFocus.Invoke(m_focused);
		}
		m_focused = _item;
		if (_item != null)
		{
			m_onFocus.Invoke(_item);
		}
	}

	static float Wrap(float _value, int _length)
	{
		return _value - Mathf.FloorToInt(_value / _length) * _length;
	}
}
