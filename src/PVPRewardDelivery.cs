// Whether the new-league start has been shown to the player this session.
public static class PVPRewardDelivery
{
	public static bool isnewleagustartshowed;
}
