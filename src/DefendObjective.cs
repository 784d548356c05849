/*
 * Counts allied units that are deactivated and, once the count reaches MaxKillLimit, completes the
 * objective and, unless it is neutral, ends the mission as failed. Either Init overload zeroes the
 * counter, copies the limit into the base threshold, subscribes CheckForDone to
 * MessageManagerScript's deactivation list and shows the starting HUD line. Each deactivation then
 * flows through CheckForDone. Reset, OnMissionEnd and OnObjectiveComplete each remove that
 * handler; this has to happen before Init runs again, or one deactivation is counted once per
 * extra subscription.
 */
using System.Extension;
using UnityEngine;

public class DefendObjective : MissionObjectiveBase
{
	#region Public variables.
	#endregion
	
	#region Private variables.

	[SerializeField]
	protected TypeInfoScript.UnitType m_unitType = TypeInfoScript.UnitType.Any;

	[SerializeField]
	protected int m_maxKillLimit;

	private int m_unitsKilled;

	#endregion

	#region Properties.
	public int MaxKillLimit{
		get{return m_maxKillLimit;}
		set{m_maxKillLimit = value;}
	}

	public override void Reset ()
	{
		base.Reset ();
		MessageManagerScript.GameObjectDeactivatedEventList -= CheckForDone;
		m_unitsKilled = 0;
	}

	public override void Init(MissionManagerScript _missionManager)
	{
		base.Init (_missionManager);
		m_unitsKilled = 0;
		m_thresholdCount = MaxKillLimit;
		MessageManagerScript.GameObjectDeactivatedEventList += CheckForDone;
		if (ShowInHUD) {
			MessageManagerScript.MissionUpdateInfo (m_unitsKilled.ToFormat ("{0:00}"), MaxKillLimit.ToFormat ("{0:00}"), m_hudIndexValue);
		}
	}

	public override void Init(PVPLevelController _pvpLevelController)
	{
		base.Init(_pvpLevelController);
		m_unitsKilled = 0;
		m_thresholdCount = MaxKillLimit;
		MessageManagerScript.GameObjectDeactivatedEventList += CheckForDone;
		if(ShowInHUD)
		{
			MessageManagerScript.MissionUpdateInfo(m_unitsKilled.ToFormat("{0:00}"), MaxKillLimit.ToFormat("{0:00}"), m_hudIndexValue);
		}
	}

	public void CheckForDone(GameObject _unitKilled)
	{
		if (MissionManagerScript.IsAlly (_unitKilled)) {
			// A unit counts when its type equals m_unitType. When m_unitType is Any or the enum's
			// default value, every deactivated ally counts.
			if( (m_unitType == TypeInfoScript.UnitTypeOf(_unitKilled)) || (m_unitType == TypeInfoScript.UnitType.Any) || (m_unitType == default(TypeInfoScript.UnitType) /* Default Value*/)) {
				m_unitsKilled++;
				if (ShowInHUD) {
					MessageManagerScript.MissionUpdateInfo (m_unitsKilled.ToFormat ("{0:00}"), MaxKillLimit.ToFormat ("{0:00}"), m_hudIndexValue);
				}
				// With a limit of 3, the third matching ally completes the objective; with a limit
				// of 0 or less, the first matching ally does.
				if (m_maxKillLimit <= m_unitsKilled)
					OnObjectiveComplete ();
			}
		}
	}

	public override void OnMissionEnd(MissionManagerScript.MissionState _state)
	{
		//preventing calls twice.
		MessageManagerScript.GameObjectDeactivatedEventList -= CheckForDone;
		base.OnMissionEnd (_state);
	}

	//Allies lose if we kill all the allies.
	public override void OnObjectiveComplete()
	{
		m_acquiredCount = m_unitsKilled;
		base.OnObjectiveComplete();
		MessageManagerScript.GameObjectDeactivatedEventList -= CheckForDone;
		MessageManagerScript.MissionEndEventList -= OnMissionEnd;
		// Neutral objectives only record completion. Others end the mission through
		// m_missionManager only, with no PVP controller call.
		if(!m_isNeutralObj)
		{
			m_missionManager.EndMission(MissionManagerScript.MissionState.Failed_AlliesKilled);
		}
	}

	#endregion
}
