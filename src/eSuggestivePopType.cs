public enum eSuggestivePopType
{
	None,
	UpgradeWarning,
	WeaponWarning_AMR,
	WeaponWarning_Bomb
}
