// One unit the player's base shows at an upgrade level: its type, the level it comes with, and how many.
[System.Serializable]
public class BasePvPShipUpgradeData
{
	public TypeInfoScript.UnitType m_Type;
	public string m_Level;
	public int m_Count;

	public BasePvPShipUpgradeData()
	{
	}
}
