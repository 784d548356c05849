using UnityEngine;

/// <summary>
/// The loading scene that runs between the menu and the missions.
/// </summary>
public static class LoadingScreen
{
	public static bool IsLoading
	{
		get { return Application.loadedLevelName == "loading"; }
	}
}
