/// <summary>
/// The tiers' downloadable content: bundle priority p holds tier p - 1. The bundle due is the one of the player's newest tier.
/// </summary>
public static class TierwiseAssetbundleManager
{
	public static int m_PriorityToDownload
	{
		get { return GlobalManager.Get.m_playerProfile.GetLastUnclockedTier() + 1; }
	}
}
