using System.Collections.Generic;

// The player's state in the carrier upgrade line of the current PVP base tier.
public class PlayerCarrierUpgradeData : PlayerPVPUpgradeData
{
	public PlayerCarrierUpgradeData(List<CarrierProgressionData> _levels, PvPUpgradeData _playerUpgrade, Timeobject.TimeOverDelegate _upgradeCompleteCallback) : base(_levels, _playerUpgrade, _upgradeCompleteCallback)
	{
	}

	public static int GetCarrierUpgradeThreatRating(List<CarrierProgressionData> _levels, int _upgradeLevel)
	{
		return GetThreatRating(_levels, _upgradeLevel);
	}
}
