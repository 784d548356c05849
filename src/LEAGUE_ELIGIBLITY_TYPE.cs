// Who may join a league, as the server's league config names it (PVPLeagueData.GetEligiblityType).
public enum LEAGUE_ELIGIBLITY_TYPE
{
	NONE,
	LIFE_TIME_VP,
	GLOBAL_EVENT_VP,
	VEHICLE,
	WEAPON,
	CURRENCY
}
