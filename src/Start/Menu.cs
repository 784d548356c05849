using UnityEngine;

// The start, MainUI scene: the home screen, the header, the menu popups (issue 6).
public static partial class Program
{
	static void BuildMenuScreens(GameObject canvas, UIManager ui)
	{
	}
}
