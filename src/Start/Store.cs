using UnityEngine;

// The start, MainUI scene: the store and its states (issue 11).
public static partial class Program
{
	static void BuildStoreScreens(GameObject canvas, UIManager ui)
	{
	}
}
