using UnityEngine;

// The start, MainUI scene: the map, the briefing, the mini-loadout, the consumables (issue 8).
public static partial class Program
{
	static void BuildCampaignScreens(GameObject canvas, UIManager ui)
	{
	}
}
