public enum eCurrencyType
{
	GRIND,
	PREMIUM,
	INTEL
}
