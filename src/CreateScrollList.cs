using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// A scrolling list of buttons, one for each item added to itemList: the button shows the item's text and calls the
// item's method with it.
public class CreateScrollList : MonoBehaviour
{
	public Button m_buttonTemplate;
	public Transform m_contentPanel;
	public List<TemplateBtnDynamicElements> itemList = new List<TemplateBtnDynamicElements>();

	void Start()
	{
		m_buttonTemplate.gameObject.SetActive(false);
	}

	void Update()
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			TemplateBtnDynamicElements _item = itemList[i];
			if (_item.m_btnRef != null)
			{
				continue;
			}
			_item.m_btnRef = Instantiate(m_buttonTemplate, m_contentPanel);
			_item.m_btnRef.name = _item.m_btnChildText;
			_item.m_btnRef.gameObject.SetActive(true);
			_item.m_btnRef.GetComponentInChildren<Text>().text = _item.m_btnChildText;
			_item.m_btnRef.onClick.AddListener(() => _item.buttonClickMethod(_item.m_btnChildText));
		}
	}
}
