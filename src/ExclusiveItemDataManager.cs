/*
 * Loads the exclusive item list from an XML path through iCDN and converts each entry's string
 * type fields to enums. It then answers lookups by item key, with an optional item-type filter.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExclusiveItemDataManager : BaseDataManager
{
	[System.Serializable]
	public enum eExclusiveType
	{
		PACKS = 0,
		GATCHA = 1,
		EVENTS = 2,
		None = 999
	}

	public List<ExclusiveDataItem> m_exclusiveItems;

	public ExclusiveItemDataManager() : base()
	{
		m_exclusiveItems = new List<ExclusiveDataItem>();
	}

	public void GetExclusiveItems()
	{
		iCDN cdn = new iCDN();
		// The fetched list replaces the current one. InitData runs on each entry because
		// type-filtered lookups compare m_itemTypeEnum, which is set only there.
		m_exclusiveItems = (List<ExclusiveDataItem>)cdn.GetObject("ExclusiveItemData/ExclusiveItemList.xml", typeof(List<ExclusiveDataItem>));

		if (m_exclusiveItems != null && m_exclusiveItems.Count > 0)
		{
			foreach (ExclusiveDataItem item in m_exclusiveItems)
			{
				item.InitData();
			}
		}
	}

	public ExclusiveDataItem GetExclusiveItemData(string _itemKey, TypeInfoScript.eItemType _type = TypeInfoScript.eItemType.None)
	{
		if (m_exclusiveItems == null || m_exclusiveItems.Count == 0)
		{
			return null;
		}

		foreach (ExclusiveDataItem item in m_exclusiveItems)
		{
			// Passing eItemType.None skips the type check, so the first entry with the key is
			// returned whatever its type.
			if (_type != TypeInfoScript.eItemType.None && _type != item.m_itemTypeEnum)
			{
				continue;
			}
			if (item.m_itemKey == _itemKey)
			{
				return item;
			}
		}
		return null;
	}
}

[System.Serializable]
public class ExclusiveDataItem
{
	[System.Xml.Serialization.XmlAttribute]
	public string m_itemKey;
	[System.Xml.Serialization.XmlAttribute]
	public string m_itemType;
	[System.Xml.Serialization.XmlAttribute]
	public string m_exclusiveContainerType;
	[System.Xml.Serialization.XmlAttribute]
	public string m_containerKey;

	public TypeInfoScript.eItemType m_itemTypeEnum;
	public ExclusiveItemDataManager.eExclusiveType m_exclusiveType;

	public ExclusiveDataItem()
	{
	}

	public virtual void InitData()
	{
		// Enum.Parse is case-sensitive here and throws when the XML string names no member. The
		// exception leaves GetExclusiveItems, so the remaining entries are not initialized.
		m_itemTypeEnum = (TypeInfoScript.eItemType)System.Enum.Parse(typeof(TypeInfoScript.eItemType), m_itemType);
		m_exclusiveType = (ExclusiveItemDataManager.eExclusiveType)System.Enum.Parse(typeof(ExclusiveItemDataManager.eExclusiveType), m_exclusiveContainerType);
	}
}
