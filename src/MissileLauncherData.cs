// A missile launcher of the catalogue; the weapon data manager keeps each weapon group in its own list.
[System.Serializable]
public class MissileLauncherData : WeaponData
{
	public MissileLauncherData() : base()
	{
	}
}
