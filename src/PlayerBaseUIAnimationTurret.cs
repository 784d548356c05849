using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

// A turret group on the PVP base screen: its picture and count, moving in and out in turn with the base's other units.
// A count raised by an upgrade is shown when the upgrade's animation reaches it (AnimateTurretByEvent).
public class PlayerBaseUIAnimationTurret : MonoBehaviour
{
	public DOTweenAnimation m_turretAnimation;
	public Image m_turretImage;
	public Text m_turretCount;

	int m_count = -1;
	bool m_isChangedByUpgrade;

	public bool isChangedByUpgrade
	{
		get { return m_isChangedByUpgrade; }
	}

	public void SetTurretInfo(Sprite _sprite, int _count)
	{
		m_turretImage.sprite = _sprite;
		m_isChangedByUpgrade = m_count >= 0 && _count > m_count;
		m_count = _count;
		if (!m_isChangedByUpgrade)
		{
			ShowCount();
		}
	}

	public void AnimateTurretByEvent()
	{
		ShowCount();
		m_turretCount.transform.DOPunchScale(Vector3.one, 0.2f, 1, 0).Play();
		m_isChangedByUpgrade = false;
	}

	public void DOPlayForwardAnimation(Action _playNext)
	{
		if (_playNext != null)
		{
			m_turretAnimation.tween.OnComplete(_playNext.Invoke);
		}
		m_turretAnimation.DOPlayForward();
	}

	public void DoPlayBackwardAnimation(Action _playPrevious)
	{
		if (_playPrevious != null)
		{
			m_turretAnimation.tween.OnRewind(_playPrevious.Invoke);
		}
		m_turretAnimation.DOPlayBackwards();
	}

	void ShowCount()
	{
		m_turretCount.text = m_count > 0 ? "X" + m_count : string.Empty;
	}
}
