/*
 * Counts deactivated objects of a chosen unit type and side. Init subscribes CheckForDone, and
 * each match adds one, reports the percentage and completes at the threshold. On completion the
 * handler unsubscribes.
 */
using System;
using System.Linq;
using Debug = Dot.Debug;

public class KillAchievement : AchievementData
{
	public TypeInfoScript.UnitType m_unitType;
	public bool m_isAllies;

    public KillAchievement()
	{
		m_action = eActionType.Killed;
	}

	public override void Init(AchCompleteEvent _event, AchProgressEvent _progEvent)
	{
		base.Init(_event, _progEvent);

		MessageManagerScript.GameObjectDeactivatedEventList += new Action<UnityEngine.GameObject>(CheckForDone);
	}

	public void CheckForDone(UnityEngine.GameObject _killedObject)
	{
		if (TypeInfoScript.UnitTypeOf(_killedObject) == m_unitType || m_unitType == TypeInfoScript.UnitType.Any)
		{
            // Because && binds tighter than ||, allies mode counts non-enemies and otherwise only
            // enemies are counted.
            if (m_isAllies && !MissionManagerScript.IsEnemy(_killedObject) || !m_isAllies && MissionManagerScript.IsEnemy(_killedObject))
            {
                m_progressCounter++;
                ReportProgress();
                if (m_progressCounter >= m_thresholdCount) OnAchComplete();
            }
		}
	}

	public override void OnAchComplete()
	{
		base.OnAchComplete();
		DeregisterAch();
	}

	public override void DeregisterAch()
	{
		base.DeregisterAch();

		// A new delegate can remove the earlier one because delegate equality compares the target
		// and the method.
		MessageManagerScript.GameObjectDeactivatedEventList -= new Action<UnityEngine.GameObject>(CheckForDone);
	}

}
