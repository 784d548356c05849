using System.Collections.Generic;

// The player's state in the destroyer upgrade line of the current PVP base tier.
public class PlayerDestroyerUpgradeData : PlayerPVPUpgradeData
{
	public PlayerDestroyerUpgradeData(List<DestroyerProgressionData> _levels, PvPUpgradeData _playerUpgrade, Timeobject.TimeOverDelegate _upgradeCompleteCallback) : base(_levels, _playerUpgrade, _upgradeCompleteCallback)
	{
	}

	public static int GetDestroyerUpgradeThreatRating(List<DestroyerProgressionData> _levels, int _upgradeLevel)
	{
		return GetThreatRating(_levels, _upgradeLevel);
	}
}
