/*
 * Counts enemy units that are deactivated, optionally only those of one unit type, and ends the
 * mission once KillCount is reached. Init zeroes the tally, copies KillCount into the base
 * threshold, subscribes CheckForDone to MessageManagerScript's deactivation list and shows the
 * starting HUD count. When the target is met, OnObjectiveComplete ends the mission as completed,
 * or as failed when m_isLoseObjective is set. It does so through whichever of the mission manager
 * or PVP controller was given.
 */
using System.Extension;
using UnityEngine;

public class KillObjective : MissionObjectiveBase
{
	#region Public variables.
	#endregion

	#region Private variables.
	[SerializeField]
	protected TypeInfoScript.UnitType m_unitToKill;

	[SerializeField]
	protected int m_killCount;

	[SerializeField]
	protected bool m_isLoseObjective;

	private int m_unitsKilled;
	
	#endregion
	
	#region Properties.

	public KillObjective ()
	{
		// This is the starting value for new instances. While it stays None, only units whose type
		// is reported as None are counted.
		m_unitToKill = TypeInfoScript.UnitType.None;
	}


	public TypeInfoScript.UnitType UnitToKill
	{
		get{ return m_unitToKill; }
		set{ m_unitToKill = value; }
	}

	public int KillCount
	{
		get{ return m_killCount; }
		set{ m_killCount = value; }
	}

	public override void Init(MissionManagerScript _missionManager)
	{
		base.Init (_missionManager);

		m_unitsKilled = 0;
		m_thresholdCount = KillCount;
		MessageManagerScript.GameObjectDeactivatedEventList += CheckForDone;
		if (ShowInHUD == true) {
			MessageManagerScript.MissionUpdateInfo (m_unitsKilled.ToFormat ("{0:00}"), KillCount.ToFormat ("{0:00}"), m_hudIndexValue);
		}
	}

	public override void Init(PVPLevelController _pvpLevelController)
	{
		base.Init (_pvpLevelController);

		m_unitsKilled = 0;
		m_thresholdCount = KillCount;
		MessageManagerScript.GameObjectDeactivatedEventList += CheckForDone;
		if (ShowInHUD == true) {
			MessageManagerScript.MissionUpdateInfo (m_unitsKilled.ToFormat ("{0:00}"), KillCount.ToFormat ("{0:00}"), m_hudIndexValue);
		}
	}

	public override void Reset()
	{
		base.Reset ();
		MessageManagerScript.GameObjectDeactivatedEventList -= CheckForDone;
		m_unitsKilled = 0;
	}

	public void CheckForDone(GameObject _killedObject)
	{
		if (MissionManagerScript.IsEnemy (_killedObject)) {
			if (TypeInfoScript.UnitTypeOf (_killedObject) == m_unitToKill || m_unitToKill == TypeInfoScript.UnitType.Any) { 
				m_unitsKilled++;
				if (ShowInHUD)
					MessageManagerScript.MissionUpdateInfo (m_unitsKilled.ToFormat ("{0:00}"), KillCount.ToFormat ("{0:00}"), m_hudIndexValue);
			}
			// This test runs on every enemy deactivation, matching or not, so with KillCount 0 the
			// first enemy of any type completes the objective; with KillCount 3 the third matching
			// enemy does. The handler is removed first so the deactivation list stops calling in.
			if (m_unitsKilled >= m_killCount) {
				MessageManagerScript.GameObjectDeactivatedEventList -= CheckForDone;
					OnObjectiveComplete();
			}
		}	
	}

	private bool IsValidUnit(TypeInfoScript.UnitType _unitType)
	{
		if(m_unitToKill == _unitType || m_unitToKill == TypeInfoScript.UnitType.Any)
			return true;
		switch(m_unitToKill)
		{
		case TypeInfoScript.UnitType.AnyAircraft:
		case TypeInfoScript.UnitType.AnyVehicle:
		case TypeInfoScript.UnitType.AnyInfantry:
		case TypeInfoScript.UnitType.AnyAA:
		case TypeInfoScript.UnitType.AnyRadar:
		case TypeInfoScript.UnitType.AnyStaticTarget:
		default:
			return false;
		}
	}

	private bool CheckForAA(TypeInfoScript.UnitType _unitType)
	{
		return true;
	} 

	public override void OnObjectiveComplete()
	{
		m_acquiredCount = m_unitsKilled;
		base.OnObjectiveComplete();
		if(!m_isNeutralObj)
		{
			// m_isDone is true here after the base call, whether it was set just now or by an
			// earlier completion.
			if (m_isDone && !m_isLoseObjective) {
				if (null != m_missionManager)
					m_missionManager.EndMission(MissionManagerScript.MissionState.Completed);
				if(null != m_pvpLevelController)
					m_pvpLevelController.OnMissionEnd(MissionManagerScript.MissionState.Completed);

			} 
			else if(m_isDone) {
				if (null != m_missionManager)
					m_missionManager.EndMission(MissionManagerScript.MissionState.Failed_EnemyAtPoint);
				if(null != m_pvpLevelController)
					m_pvpLevelController.OnMissionEnd(MissionManagerScript.MissionState.Failed_EnemyAtPoint);
			}
		}
	}

	/// <summary>
	/// Detaches CheckForDone so deactivations after the mission ends are not counted, then lets the
	/// base detach this method from the mission-end list.
	/// </summary>
	public override void OnMissionEnd(MissionManagerScript.MissionState _endState)
	{
		//preventing calls twice.
		MessageManagerScript.GameObjectDeactivatedEventList -= CheckForDone;
		base.OnMissionEnd (_endState);
	}

	#endregion
}
