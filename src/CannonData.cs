// A cannon of the catalogue; the weapon data manager keeps each weapon group in its own list.
[System.Serializable]
public class CannonData : WeaponData
{
	public CannonData() : base()
	{
	}
}
