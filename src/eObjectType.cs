public enum eObjectType
{
	None
}
