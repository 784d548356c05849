// One reward of a PVP league prize or milestone row.
public class EventSubItem
{
	public string amount;

	public EventSubItem(PVPRewardItem _reward)
	{
		amount = _reward.ItemCount.ToString();
	}
}
