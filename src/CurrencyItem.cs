// One amount of one currency: a price or a reward.
[System.Serializable]
public class CurrencyItem
{
	public eCurrencyType type;
	public int value;

	public CurrencyItem()
	{
		type = eCurrencyType.GRIND;
		value = 0;
	}

	public CurrencyItem(eCurrencyType _type, int _value)
	{
		type = _type;
		value = _value;
	}
}
