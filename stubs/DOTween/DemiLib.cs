// Stand-in for DemiLib (Demigiant): only the namespace, which BattleUpgradeUIController imports and uses nothing from.
namespace DG.DemiLib
{
	internal static class DemiLibStandIn
	{
	}
}
