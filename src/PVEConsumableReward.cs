/// <summary>
/// A consumable for a video after a PVE mission; placement tells whether the mission was "won" or lost.
/// </summary>
public class PVEConsumableReward : IReward
{
	public string placement;
	private string m_consumableKey;
	private int m_count;

	public PVEConsumableReward(string _consumableKey, int _count, string _placement)
	{
		m_consumableKey = _consumableKey;
		m_count = _count;
		placement = _placement;
	}

	public string GetRewardType()
	{
		return m_consumableKey;
	}

	public float GetAmount()
	{
		return m_count;
	}

	public void Claim()
	{
		ConsumableData consumable = GlobalManager.Get.m_dataWarehouse.ConsumableDataManager.GetConsumableForKey(m_consumableKey);
		GlobalManager.Get.m_playerProfile.AddConsumables(consumable.MyType, m_count);
	}
}
