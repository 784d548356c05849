/// <summary>
/// One item of a reward message (inbox, redeem code, league prize): its kind, key and count.
/// </summary>
[System.Serializable]
public class RewardItem : PackItem
{
	public RewardItem(TypeInfoScript.eItemType itemType, string itemKey, int itemCount)
	{
		m_itemType = itemType;
		m_itemKey = itemKey;
		m_itemCount = itemCount;
	}
}
