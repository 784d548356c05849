// The set of music AudioController has loaded.
public enum MusicType
{
	None,
	MenuMusic,
	PVEHALevelMusic,
	PVELALevelMusic,
	PVPLevelMusic,
	FTUELevelMusic
}
