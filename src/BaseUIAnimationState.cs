// Where an upgrade line's animation on the PVP base screen stands: not played yet, shown (entry played), or put away.
public enum BaseUIAnimationState
{
	NONE,
	ENTRY,
	EXIT
}
