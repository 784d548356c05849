// Stand-in for Boomlagoon JSON: only the namespace, which PVPScreenUIController imports and uses nothing from.
namespace Boomlagoon.JSON
{
	internal static class BoomlagoonJsonStandIn
	{
	}
}
