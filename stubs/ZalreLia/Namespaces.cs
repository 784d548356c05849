// Stand-in for the maker's SDK namespaces that src/ only imports with `using` and takes nothing from: each needs one type to exist.
namespace ASUtil { internal static class Namespace { } }
namespace MyDataWarehouse { internal static class Namespace { } }
namespace RCP { internal static class Namespace { } }
namespace RG_GameBalancing { internal static class Namespace { } }
namespace RG_IAP { internal static class Namespace { } }
namespace RG_Pricing_Library { internal static class Namespace { } }
namespace RG_Utilities.ReverseGoldmine { internal static class Namespace { } }
namespace ZalreLia.Analytics { internal static class Namespace { } }
namespace ZalreLia.CommonPlugins.RGACommonClass { internal static class Namespace { } }
namespace ZalreLia.IAPManager { internal static class Namespace { } }
namespace ZalreLia.Main { internal static class Namespace { } }
namespace ZalreLia.Shared { internal static class Namespace { } }
namespace ZalreLia.Storage { internal static class Namespace { } }
