/// <summary>
/// A reward given for watching a video: what it is, how much, and giving it to the player.
/// </summary>
public interface IReward
{
	string GetRewardType();

	float GetAmount();

	void Claim();
}
