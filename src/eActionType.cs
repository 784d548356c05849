public enum eActionType
{
	Killed,
	Completed,
	Collected,
	Defended,
	Fired,
	Bought,
	Joined
}
