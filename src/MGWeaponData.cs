// A machine gun of the catalogue; the weapon data manager keeps each weapon group in its own list.
[System.Serializable]
public class MGWeaponData : WeaponData
{
	public MGWeaponData() : base()
	{
	}
}
