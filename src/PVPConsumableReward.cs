/// <summary>
/// A consumable for a video after a PVP mission: the same reward as after a PVE mission.
/// </summary>
public class PVPConsumableReward : PVEConsumableReward
{
	public PVPConsumableReward(string _consumableKey, int _count, string _placement) : base(_consumableKey, _count, _placement)
	{
	}
}
