/*
 * Describes a gatcha pack: paid data plus a description, the tier at which it unlocks, and a list
 * of GatchaItem entries. Each entry names an item type and key, a probability, and how many units
 * it grants.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GatchaDataPack : PaidObjectData
{
	[SerializeField]
	private string m_desc;

	[SerializeField]
	private int m_unlockAtTier;

	/// <summary>
	/// The list is public and also exposed through GatchaItemList, so both paths edit the same
	/// list. The constructor starts it empty.
	/// </summary>
	[SerializeField]
	public List<GatchaItem> m_gatchaItemList;

	public GatchaDataPack() : base()
	{
		m_gatchaItemList = new List<GatchaItem>();
	}

	public string Desc
	{
		get
		{
			return m_desc;
		}
		set
		{
			m_desc = value;
		}
	}

	public List<GatchaItem> GatchaItemList
	{
		get
		{
			return m_gatchaItemList;
		}
		set
		{
			m_gatchaItemList = value;
		}
	}

	public int UnlockAtTier
	{
		get
		{
			return m_unlockAtTier;
		}
		set
		{
			m_unlockAtTier = value;
		}
	}
}

[System.Serializable]
public class GatchaItem
{
	[SerializeField]
	private TypeInfoScript.eItemType m_itemType;
	/// <summary>
	/// ItemType and ItemKey together identify the rewarded item.
	/// </summary>
	[SerializeField]
	private string m_itemKey;
	[SerializeField]
	private float m_probablity;
	[SerializeField]
	private int m_itemCount;

	public GatchaItem()
	{
	}

	public TypeInfoScript.eItemType ItemType
	{
		get
		{
			return m_itemType;
		}
		set
		{
			m_itemType = value;
		}
	}

	public string ItemKey
	{
		get
		{
			return m_itemKey;
		}
		set
		{
			m_itemKey = value;
		}
	}

	public float Probablity
	{
		get
		{
			return m_probablity;
		}
		set
		{
			m_probablity = value;
		}
	}

	public int ItemCount
	{
		get
		{
			return m_itemCount;
		}
		set
		{
			m_itemCount = value;
		}
	}
}
