public enum eMissionCategory
{
	Progression,
	Grind,
	Mini_Boss,
	Boss,
	Try_Before_Buy,
	OwnAndPlay,
	Any,
	None
}
