using I2.Loc;

// How the league screens name a reward: its item, then how many.
public static class PVPLeagueScreen
{
	public static string GetTitle(PVPRewardItem _reward)
	{
		return _reward.ItemType == PVPRewardType.URL ? string.Empty : ScriptLocalization.Get(_reward.ItemKey);
	}

	public static string GetSubTitle(PVPRewardItem _reward)
	{
		return "x" + _reward.ItemCount;
	}
}
