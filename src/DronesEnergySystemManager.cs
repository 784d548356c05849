using System;

/// <summary>
/// The player's PVP energy: up to M_MaxPlayerEnergy charges that refill one at a time on a timer, and a stock of spare
/// charges (bought or won) that the player moves into the energy bar. The counts live in the player profile.
/// </summary>
public class DronesEnergySystemManager
{
	private const string EnergyTimerKey = "PlayerEnergyRefill";
	private const float RefillMinutes = 30f;

	public event Action OnPlayerEnergyAdded;
	public event Action OnStockedEnergyAdded;
	public event Action OnStockedEnergyConsumeSuccess;
	public event Action OnStockedEnergyConsumeFailed;
	public event Action OnTimerStopped;

	public int M_MaxPlayerEnergy
	{
		get { return 3; }
	}

	public int M_MaxStockedEnergy
	{
		get { return 10; }
	}

	private PlayerProfile Profile
	{
		get { return GlobalManager.Get.m_playerProfile; }
	}

	public int PlayerEnergy
	{
		get { return Profile.m_PlayerEnergy; }
	}

	public int StockedPlayerEnergy
	{
		get { return Profile.m_PlayerStockedEnergy; }
	}

	/// <summary>
	/// Starts (or takes up again after a restart) the refill timer while the bar is not full.
	/// </summary>
	public void Initialise()
	{
		RefreshTimer(false);
	}

	public float GetRemainingTimeInSeconds()
	{
		return AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds(EnergyTimerKey);
	}

	public void AddPlayerEnergy(int _amount)
	{
		Profile.m_PlayerEnergy = Math.Max(0, Math.Min(M_MaxPlayerEnergy, Profile.m_PlayerEnergy + _amount));
		Profile.SavePvpData();
		RefreshTimer(false);
		if (OnPlayerEnergyAdded != null)
			OnPlayerEnergyAdded();
	}

	public void AddPlayerStockedEnergy(int _amount)
	{
		Profile.m_PlayerStockedEnergy = Math.Min(M_MaxStockedEnergy, Profile.m_PlayerStockedEnergy + _amount);
		Profile.SavePvpData();
		if (OnStockedEnergyAdded != null)
			OnStockedEnergyAdded();
	}

	public void ConsumePlayerStockedEnergy(int _amount)
	{
		if (Profile.m_PlayerStockedEnergy < _amount)
		{
			if (OnStockedEnergyConsumeFailed != null)
				OnStockedEnergyConsumeFailed();
			return;
		}
		Profile.m_PlayerStockedEnergy -= _amount;
		Profile.SavePvpData();
		if (OnStockedEnergyConsumeSuccess != null)
			OnStockedEnergyConsumeSuccess();
	}

	/// <summary>
	/// Keeps the refill timer running while the bar is not full; _restart after a charge came in.
	/// </summary>
	private void RefreshTimer(bool _restart)
	{
		TimerManager timers = AsyncController.Instance.m_timeManager;
		string key = EnergyTimerKey;
		if (Profile.m_PlayerEnergy >= M_MaxPlayerEnergy)
		{
			if (timers.IsKeyExist(ref key) || _restart)
			{
				timers.RemoveTimerForKey(key);
				if (OnTimerStopped != null)
					OnTimerStopped();
			}
			return;
		}
		timers.RegisterTimeEvent(key, OnRefillTimer, TimerManager.eUnitType.MINUTES, RefillMinutes, _restart);
	}

	private void OnRefillTimer()
	{
		Profile.m_PlayerEnergy = Math.Min(M_MaxPlayerEnergy, Profile.m_PlayerEnergy + 1);
		Profile.SavePvpData();
		RefreshTimer(true);
		if (OnPlayerEnergyAdded != null)
			OnPlayerEnergyAdded();
	}
}
