// Stand-in for the Racing Game Starter Kit: only the namespace, which PVPLeagueData imports and uses nothing from.
namespace RGSK
{
	internal static class RgskStandIn
	{
	}
}
