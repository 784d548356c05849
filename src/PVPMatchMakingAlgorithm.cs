using System;
using UnityEngine;

/// <summary>
/// The PVP match rules: the player's skill level for finding opponents, how many users to fetch, the intel stolen from
/// a beaten opponent's vault and the victory points won or lost.
/// </summary>
public class PVPMatchMakingAlgorithm
{
	private const float IntelStealShare = 0.1f;
	private const int VictoryPointsWon = 30;
	private const int VictoryPointsLost = 15;
	private const int VictoryPointsPerSkillLevel = 100;
	private const int UsersToFetch = 10;

	/// <summary>
	/// Raised once the algorithm is ready (the frame after it is made, when GlobalManager holds it).
	/// </summary>
	public static event Action pvpObjectReadyEvent;

	public PVPMatchMakingAlgorithm()
	{
		GlobalManager.Get.StartCoroutine(RaiseReady());
	}

	System.Collections.IEnumerator RaiseReady()
	{
		yield return null;
		if (pvpObjectReadyEvent != null)
			pvpObjectReadyEvent();
	}

	/// <summary>
	/// Skill level from the victory points: one level each VictoryPointsPerSkillLevel points, from 1.
	/// </summary>
	public int GetSKillLevel()
	{
		return 1 + GlobalManager.Get.m_playerProfile.m_pvpVictoryPoints / VictoryPointsPerSkillLevel;
	}

	public int GetNumberOfUsersFetch()
	{
		return UsersToFetch;
	}

	public int PlayerIntelReward(PlayerProfile _opponent)
	{
		if (_opponent == null || _opponent.Wallet == null)
		{
			return 0;
		}
		return Mathf.FloorToInt(_opponent.Wallet.IntelCurrency * IntelStealShare);
	}

	public int OpponentLostIntelDeduction(PlayerProfile _opponent)
	{
		return PlayerIntelReward(_opponent);
	}

	public int AddingVictoryPoints()
	{
		return VictoryPointsWon;
	}

	public int SubtractingVictoryPoints()
	{
		return VictoryPointsLost;
	}
}
