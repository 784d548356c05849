// A level of the shield upgrade line of the player's PVP base.
[System.Serializable]
public class ShieldProgressionData : BasePvPUpgradeData
{
	public ShieldProgressionData() : base()
	{
	}
}
