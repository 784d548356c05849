/// <summary>
/// One item of a reward message (inbox, redeem code, league prize): its kind, key and count.
/// </summary>
[System.Serializable]
public class RewardItem
{
	private TypeInfoScript.eItemType m_itemType;
	private string m_itemKey;
	private int m_itemCount;

	public RewardItem(TypeInfoScript.eItemType itemType, string itemKey, int itemCount)
	{
		m_itemType = itemType;
		m_itemKey = itemKey;
		m_itemCount = itemCount;
	}

	public TypeInfoScript.eItemType ItemType
	{
		get { return m_itemType; }
	}

	public string ItemKey
	{
		get { return m_itemKey; }
	}

	public int ItemCount
	{
		get { return m_itemCount; }
	}
}
