public enum AvailablePlatforms
{
	ANDROID,
	IOS,
	TVOS,
	STEAM
}
