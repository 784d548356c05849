// The look of a tier button on the map: the tier shown now, another open tier, or a tier still locked.
public enum ButtonStateName
{
	Active,
	InActive,
	Locked
}
