using System.Collections.Generic;

// The player's state in the shield upgrade line of the current PVP base tier.
public class PlayerShieldUpgradeData : PlayerPVPUpgradeData
{
	public PlayerShieldUpgradeData(List<ShieldProgressionData> _levels, PvPUpgradeData _playerUpgrade, Timeobject.TimeOverDelegate _upgradeCompleteCallback) : base(_levels, _playerUpgrade, _upgradeCompleteCallback)
	{
	}

	public static int GetShieldUpgradeThreatRating(List<ShieldProgressionData> _levels, int _upgradeLevel)
	{
		return GetThreatRating(_levels, _upgradeLevel);
	}
}
