// Stand-in for Airy UI Effects (mayworm): only the namespace, which LegalInfoPopUp imports and uses nothing from.
namespace mayworm.AiryUIEffects
{
	internal static class AiryUIEffectsStandIn
	{
	}
}
