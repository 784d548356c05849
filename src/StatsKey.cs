/// <summary>
/// Names of the mission stats kept by StatManagerScript.
/// </summary>
public enum StatsKey
{
	MissionDuration,
	EnemiesRemaining,
	AlliesRemaining,
	EnemiesAtPoint,
	AlliesAtPoint,
	AllSoldierEnemiesKilledByPlayer,
	AllVehicleEnemiesKilledByPlayer,
	AllAAEnemiesKilledByPlayer,
	HeliEnemiesKilledByPlayer,
	FiredMachinegun,
	FiredCannon,
	FiredRocket,
	FiredMissile,
	FiredBomb,
	FiredAMR,
	FiredCountermeasure,
	Count
}
