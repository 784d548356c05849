using UnityEngine;

// The start, MainUI scene: the inbox and redeem screens (issue 12).
public static partial class Program
{
	static void BuildInboxScreens(GameObject canvas, UIManager ui)
	{
	}
}
