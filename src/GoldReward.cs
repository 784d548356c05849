/// <summary>
/// Free gold (premium currency) for a video.
/// </summary>
public class GoldReward : IReward
{
	public int amount;

	public GoldReward(int _amount)
	{
		amount = _amount;
	}

	public string GetRewardType()
	{
		return eCurrencyType.PREMIUM.ToString();
	}

	public float GetAmount()
	{
		return amount;
	}

	public void Claim()
	{
		GlobalManager.Get.AddCurrencyItem(new CurrencyItem(eCurrencyType.PREMIUM, amount));
	}
}
