public enum PVPRewardType
{
	None,
	URL
}
