// A rocket launcher of the catalogue; the weapon data manager keeps each weapon group in its own list.
[System.Serializable]
public class RockeLauncherData : WeaponData
{
	public RockeLauncherData() : base()
	{
	}
}
