// A bomb of the catalogue; the weapon data manager keeps each weapon group in its own list.
[System.Serializable]
public class BombsData : WeaponData
{
	public BombsData() : base()
	{
	}
}
