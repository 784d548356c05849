// The upgradable weapon properties; each one indexes a weapon loadout's upgrade key array, None is past the end.
public enum eUprgradableProps
{
	Damage,
	Accuracy,
	Critical,
	ClipSize,
	ReloadTime,
	AreaOfEffect,
	Overheat,
	None
}
