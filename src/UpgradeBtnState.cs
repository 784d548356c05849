public enum UpgradeBtnState
{
	NotAvailable,
	Deselected,
	Selected
}
