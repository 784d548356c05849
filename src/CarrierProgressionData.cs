// A level of the carrier upgrade line of the player's PVP base.
[System.Serializable]
public class CarrierProgressionData : BasePvPUpgradeData
{
	public CarrierProgressionData() : base()
	{
	}
}
