// Stand-in for the Rewind UI plug-in: only the namespace, which MoreGameScreen imports and uses nothing from.
namespace Rewind
{
	internal static class RewindStandIn
	{
	}
}
