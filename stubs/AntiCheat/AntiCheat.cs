// Stand-in for the Anti-Cheat Toolkit (Code Stage) detectors: only the namespace, which StoreDefaultScreen imports and uses nothing from.
namespace CodeStage.AntiCheat.Detectors
{
	internal static class AntiCheatStandIn
	{
	}
}
