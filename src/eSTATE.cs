public enum eSTATE
{
	UGUIMapScreen
}
