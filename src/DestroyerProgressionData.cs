// A level of the destroyer upgrade line of the player's PVP base.
[System.Serializable]
public class DestroyerProgressionData : BasePvPUpgradeData
{
	public DestroyerProgressionData() : base()
	{
	}
}
