// Stand-in for the studio's ad waterfall SDK: only its namespaces, which the store and consumable screens import and use nothing from.
namespace ZalreLia.AdWaterfall
{
	internal static class AdWaterfallStandIn
	{
	}
}

namespace ZalreLia.AdWaterfall.AdUnits
{
	internal static class AdUnitsStandIn
	{
	}
}
