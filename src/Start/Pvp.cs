using UnityEngine;

// The start, MainUI scene: the PVP lobby, find match, battle log, player base, PVP consumables, the result screen (issue 10).
public static partial class Program
{
	static void BuildPvpScreens(GameObject canvas, UIManager ui)
	{
	}
}
