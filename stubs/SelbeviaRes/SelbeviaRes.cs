// Stand-in for the Selbevia resources library: only the namespace, which GatchaScreenController imports and uses nothing from.
namespace Win.Selbevia.Res
{
	internal static class SelbeviaResStandIn
	{
	}
}
