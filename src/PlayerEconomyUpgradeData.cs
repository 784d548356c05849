using System.Collections.Generic;

// The player's state in the economy upgrade line of the current PVP base tier.
public class PlayerEconomyUpgradeData : PlayerPVPUpgradeData
{
	public PlayerEconomyUpgradeData(List<EconomyProgressionData> _levels, PvPUpgradeData _playerUpgrade, Timeobject.TimeOverDelegate _upgradeCompleteCallback) : base(_levels, _playerUpgrade, _upgradeCompleteCallback)
	{
	}

	public static int GetEconomyUpgradeThreatRating(List<EconomyProgressionData> _levels, int _upgradeLevel)
	{
		return GetThreatRating(_levels, _upgradeLevel);
	}

	public EconomyProgressionData currentUpgradedata
	{
		get
		{
			return (EconomyProgressionData)currentBasePVPupgradedata;
		}
	}

	public EconomyProgressionData previousUpgradedata
	{
		get
		{
			return (EconomyProgressionData)m_levels.Find(level => level.UpgradeLevel == playerUpgradelevel - 1);
		}
	}
}
