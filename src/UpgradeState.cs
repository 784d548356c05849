public enum UpgradeState
{
	None,
	NotAvailable,
	Available,
	Pending,
	Completed,
	Maxed
}
