public enum eMissionType
{
	None
}
