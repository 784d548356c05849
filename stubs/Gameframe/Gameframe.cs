// Stand-in for the Gameframe Unity packages: only the namespace, which TemplateBtnDynamicElements imports and uses nothing from.
namespace Gameframe
{
	internal static class GameframeStandIn
	{
	}
}
