using UnityEngine;

// The screen's shape, for layouts that need moving on long screens.
public static class AspectRatioHandler
{
	// The long side at least twice the short one (18:9 and longer).
	public static bool Is18To9Ratio
	{
		get { return System.Math.Max(Screen.width, Screen.height) >= 2 * System.Math.Min(Screen.width, Screen.height); }
	}
}
