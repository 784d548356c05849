using System.Collections.Generic;
using UnityEngine;

// Base of the screens. A screen's states are its child objects, kept inactive until SwitchState shows one by name.
// A state may be shown over the one before it, which then stays shown under it; the states left are kept in a history
// stack for going back. ParentManager is the screen that holds this one as a state.
public class BaseUIController : MonoBehaviour
{
	public GameObject m_IntialPrefab;

	[HideInInspector]
	public UIManager m_uiManagerRef;

	BaseUIController m_parentManager;
	Stack<string> m_stateHistory = new Stack<string>();
	List<GameObject> m_shownStates = new List<GameObject>();

	public BaseUIController ParentManager
	{
		get
		{
			for (Transform _parent = transform.parent; m_parentManager == null && _parent != null; _parent = _parent.parent)
			{
				m_parentManager = _parent.GetComponent<BaseUIController>();
			}
			return m_parentManager;
		}
	}

	GameObject CurrentState
	{
		get { return m_shownStates.Count > 0 ? m_shownStates[m_shownStates.Count - 1] : null; }
	}

	public virtual void Awake()
	{
		FindUIManager();
	}

	public virtual void Start()
	{
		if (m_IntialPrefab != null && CurrentState == null)
		{
			SwitchState(m_IntialPrefab.name, false, false, false);
		}
	}

	public virtual void OnEnable()
	{
		FindUIManager();
		SetAllUIInfo();
	}

	public virtual void OnDisable()
	{
	}

	public virtual void Update()
	{
	}

	// Fills the screen's texts and images from the profile; called each time the screen is shown.
	public virtual void SetAllUIInfo()
	{
	}

	void FindUIManager()
	{
		if (m_uiManagerRef == null)
		{
			m_uiManagerRef = FindObjectOfType<UIManager>();
		}
	}

	// Shows the child state named _stateName. _addToHistory: the state shown now is remembered for going back.
	// _hideCurrent: the states shown now are hidden and the new one is shown afresh, else it is shown over them (a state
	// still shown under others then stays as it is and the ones over it are hidden). skipEmptyingStack false: the history
	// is emptied first.
	public void SwitchState(string _stateName, bool _addToHistory = true, bool _hideCurrent = true, bool skipEmptyingStack = true)
	{
		GameObject _state = FindState(transform, _stateName);
		if (_state == null)
		{
			Debug.LogWarning(name + " has no state " + _stateName);
			return;
		}
		if (!skipEmptyingStack)
		{
			EmptyPrefabStack();
		}
		GameObject _current = CurrentState;
		if (_addToHistory && _current != null && _current != _state)
		{
			m_stateHistory.Push(_current.name);
		}
		int _index = _hideCurrent ? -1 : m_shownStates.IndexOf(_state);
		int _keep = _index >= 0 ? _index + 1 : (_hideCurrent ? 0 : m_shownStates.Count);
		for (int i = m_shownStates.Count - 1; i >= _keep; i--)
		{
			GameObject _hidden = m_shownStates[i];
			m_shownStates.RemoveAt(i);
			DisableGO(_hidden);
		}
		if (_index < 0)
		{
			m_shownStates.Add(_state);
		}
		Mainscript.ActiveScreen = _stateName;
		EnableGO(_state);
	}

	// Goes back to the state left last, first inside the state shown now if that is a screen with a history of its own.
	public bool GoBack()
	{
		BaseUIController _child = CurrentState != null ? CurrentState.GetComponent<BaseUIController>() : null;
		if (_child != null && _child.GoBack())
		{
			return true;
		}
		if (m_stateHistory.Count == 0)
		{
			return false;
		}
		SwitchState(m_stateHistory.Pop(), false);
		return true;
	}

	// Forgets the states to go back to.
	public void EmptyPrefabStack()
	{
		m_stateHistory.Clear();
	}

	static GameObject FindState(Transform _parent, string _stateName)
	{
		foreach (Transform _child in _parent)
		{
			if (_child.name == _stateName)
			{
				return _child.gameObject;
			}
		}
		foreach (Transform _child in _parent)
		{
			GameObject _found = _child.GetComponent<BaseUIController>() == null ? FindState(_child, _stateName) : null;
			if (_found != null)
			{
				return _found;
			}
		}
		return null;
	}

	public void EnableGO(GameObject _go)
	{
		if (_go != null && !_go.activeSelf)
		{
			_go.SetActive(true);
		}
	}

	public void DisableGO(GameObject _go)
	{
		if (_go != null && _go.activeSelf)
		{
			_go.SetActive(false);
		}
	}
}
