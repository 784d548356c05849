public enum eObjectiveType
{
	None,
	UnitsRemaining
}
