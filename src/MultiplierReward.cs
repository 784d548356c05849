/// <summary>
/// Multiplies a mission's grind reward for a video; the result screen adds the extra (baseGrind * (amount - 1)).
/// </summary>
public class MultiplierReward : IReward
{
	public float amount;
	public float baseGrind;

	public MultiplierReward(float _multiplier)
	{
		amount = _multiplier;
	}

	public string GetRewardType()
	{
		return eCurrencyType.GRIND.ToString();
	}

	public float GetAmount()
	{
		return amount;
	}

	public void Claim()
	{
		GlobalManager.Get.AddCurrencyItem(new CurrencyItem(eCurrencyType.GRIND, (int)(baseGrind * (amount - 1f))));
	}
}
