namespace Utils
{
	/// <summary>
	/// Names the game looks scene objects up by (tags).
	/// </summary>
	public enum eGameConstants
	{
		Canvas
	}
}
