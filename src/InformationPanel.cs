using UnityEngine;
using UnityEngine.UI;

// A store screen's information panel: texts and pictures in named controls (child objects: "Title", "Name", "Power",
// "Altitude", "AttributeIcons"/"Icon_1" ...). A control not found by name is taken by its place among the panel's
// children when an index is given (-1: by name only).
public class InformationPanel : MonoBehaviour
{
	public void SetText(string _name, string _text, int _index = -1)
	{
		GameObject _control = FindControl(_name, _index);
		_control.SetActive(true);
		_control.GetComponent<Text>().text = _text;
	}

	public void SetImage(string _name, Sprite _sprite, int _index = -1)
	{
		GameObject _control = FindControl(_name, _index);
		_control.SetActive(true);
		_control.GetComponent<Image>().sprite = _sprite;
	}

	public void SetVisibility(string _name, bool _visible)
	{
		FindControl(_name, -1).SetActive(_visible);
	}

	public T GetControl<T>(string _name, int _index = -1)
	{
		return FindControl(_name, _index).GetComponent<T>();
	}

	GameObject FindControl(string _name, int _index)
	{
		foreach (Transform _child in GetComponentsInChildren<Transform>(true))
		{
			if (_child.name == _name)
			{
				return _child.gameObject;
			}
		}
		if (_index >= 0 && _index < transform.childCount)
		{
			return transform.GetChild(_index).gameObject;
		}
		Debug.LogError(name + " has no control " + _name);
		return null;
	}
}
