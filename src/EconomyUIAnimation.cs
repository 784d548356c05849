using System;
using UnityEngine;
using DG.Tweening;

// The economy line's animation on the PVP base screen: the intel building moves in and out.
[Serializable]
public class EconomyUIAnimation : BaseUIAnimationInterface
{
	public DOTweenAnimation m_buildingAnimation;

	BaseUIAnimationState m_currentState;

	public void Init(BasePvPUpgradeData data)
	{
	}

	public void EntryAnimation(PlayerPVPUpgradeData data, Action<bool> buttonsinteraction)
	{
		m_currentState = BaseUIAnimationState.ENTRY;
		m_buildingAnimation.tween.OnComplete(() => buttonsinteraction(true));
		m_buildingAnimation.DOPlayForward();
	}

	public void ExitAnimation(BasePvPUpgradeData data, Action callback)
	{
		m_currentState = BaseUIAnimationState.EXIT;
		if (callback != null)
		{
			m_buildingAnimation.tween.OnRewind(callback.Invoke);
		}
		m_buildingAnimation.DOPlayBackwards();
	}

	public void EventAnimation(PlayerPVPUpgradeData data, MonoBehaviour behaviour, Action<bool> callback)
	{
		if (callback != null)
		{
			callback(true);
		}
	}

	public BaseUIAnimationState GetState()
	{
		return m_currentState;
	}
}
