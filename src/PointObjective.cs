/*
 * Tracks how many allied or enemy units of the chosen type have reached a set of named scene
 * points, and completes the objective once that number reaches m_threshold. Init resolves the
 * point names and subscribes CheckForDone to MessageManagerScript's points-reached list. Each
 * broadcast scans a sphere around every point, pushes stat increments, then reads the
 * AlliesAtPoint or EnemiesAtPoint stat back as the count used for the HUD and the threshold test.
 */
using System;
using System.Extension;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PointObjective : MissionObjectiveBase
{
	#region Public variables.
	public int m_threshold;
	public float m_pointRadius;
	public bool IsAllies;
	public string[] m_pointNames;
	public TypeInfoScript.UnitType m_unitType;

	#endregion

	#region Private variables.

	private Transform[] m_points;
	private int m_unitsReachedCount;
	/// <summary>
	/// Holds every unit counted so far, allies or enemies alike, and is kept across scans until
	/// Reset. As a result, a unit lingering at a point is counted only once for allies and for
	/// enemies left active.
	/// </summary>
	List<GameObject> AlliesRescued = new List<GameObject>();
	public bool m_deactivateUnitAtPoint = true;
	#endregion
	
	#region Properties.

	public override void Reset ()
	{
		AlliesRescued = new List<GameObject>();
		m_points = null;
		m_unitsReachedCount = 0;
		MessageManagerScript.CheckForPointsReachedList -= CheckForDone;
		base.Reset ();
	}

	public override void Init(MissionManagerScript _missionManager)
	{
		base.Init (_missionManager);
		m_thresholdCount = m_threshold;
		FindAndAddPoints ();
		MessageManagerScript.CheckForPointsReachedList += CheckForDone;	
		if (ShowInHUD) {
			MessageManagerScript.MissionUpdateInfo (m_unitsReachedCount.ToFormat ("{0:00}"), m_threshold.ToFormat ("{0:00}"), m_hudIndexValue);
		}
	}

	public override void Init(PVPLevelController _pvpLevelController)
	{
		base.Init(_pvpLevelController);
		m_thresholdCount = m_threshold;
		FindAndAddPoints ();
		MessageManagerScript.CheckForPointsReachedList += CheckForDone;	
		if (ShowInHUD) {
			MessageManagerScript.MissionUpdateInfo (m_unitsReachedCount.ToFormat ("{0:00}"), m_threshold.ToFormat ("{0:00}"), m_hudIndexValue);
		}
	}

	private void FindAndAddPoints()
	{
		m_points = new Transform[m_pointNames.Length];
		for (int _index = 0; _index < m_pointNames.Length; _index++) {
			// Every name must match an active scene object when Init runs, because GameObject.Find
			// returns null otherwise and reading its transform then throws.
			m_points[_index] = GameObject.Find(m_pointNames[_index]).transform;
		}
	}


	public void CheckForDone(float targetRadius)
	{
		float _nearestDistance = 0f;
		// A radius of 0 means none was given, so the configured m_pointRadius is used. A point
		// with its own SphereCollider overrides either value.
		if(targetRadius == 0f) {
			targetRadius = m_pointRadius;
		}
		CheckForObjectsNearPoints (targetRadius, out _nearestDistance);
		if(IsAllies)
		{
			m_unitsReachedCount = (int)StatManagerScript.GetStat(StatsKey.AlliesAtPoint.ToString());
		}
		else
		{
			m_unitsReachedCount = (int)StatManagerScript.GetStat(StatsKey.EnemiesAtPoint.ToString());
		}
		if(ShowInHUD){
			MessageManagerScript.MissionUpdateInfo(m_unitsReachedCount.ToFormat("{0:00}"), m_threshold.ToFormat("{0:00}"), m_hudIndexValue);
		}
		if(IsAllies)
		{
			if (m_unitsReachedCount >= m_threshold)
				OnObjectiveComplete ();
		}
		else
		{
			if (m_unitsReachedCount >= m_threshold)
				OnObjectiveComplete ();
		}
	}

	int CheckForObjectsNearPoints (float defaultRadius,out float nearest,bool sendStatEvents = true)
	{
		int _value = 0;
		StatsKey _key = StatsKey.Count;
		float radius = 0f;
		

		nearest = defaultRadius;

		List<GameObject> _keys = new List<GameObject> ();
		int _rescuedBefore = AlliesRescued.Count;

		foreach (Transform _point in m_points) {
			radius = defaultRadius;
			if(_point != null && _point.GetComponent<Collider>() != null &&_point.GetComponent<Collider>() as SphereCollider != null)
			{
				radius = (_point.GetComponent<Collider>() as SphereCollider).radius;
			}
			nearest = radius;
			Collider[] _colliders = null;
			if(IsAllies)
			{
				_colliders = Physics.OverlapSphere(_point.position,radius).Where(delegate(Collider collider)
				  {
						return (collider.gameObject.activeSelf && MissionManagerScript.IsAlly(collider.gameObject));
					}).ToArray();
				_key = StatsKey.AlliesAtPoint;
			}
			else
			{
				if(_point != null) {
					_colliders = Physics.OverlapSphere (_point.position, radius).Where(delegate(Collider collider) {
						return (collider.gameObject.activeSelf && MissionManagerScript.IsEnemy (collider.gameObject));
					}).ToArray ();
					_key = StatsKey.EnemiesAtPoint;
				}
			}
			if(_colliders != null) {
				for (int index = 0; index < _colliders.Length; index++) {
					Collider _collider = _colliders[index];
					// A unit passes when its type shares at least one set bit with m_unitType, so
					// m_unitType can combine several types; for example, a mask of 0b0101 against
					// a unit type of 0b0100 gives 4 and passes.
					if (((int)m_unitType & (int)TypeInfoScript.UnitTypeOf(_collider.gameObject)) > 0) {
						// _keys holds units seen in this call only, so one unit inside two
						// overlapping spheres is counted once here.
						if(!_keys.Contains(_collider.gameObject)) {
							_keys.Add(_collider.gameObject);
							if(AlliesRescued != null && !AlliesRescued.Contains(_collider.gameObject)) {
								AlliesRescued.Add(_collider.gameObject);
							}
						}
						float _distance = Vector3.Distance (_collider.transform.position, _point.position);
						if (_distance < nearest) {
							nearest = _distance;
						}
						// When this is set, every match is sent OnSuicide, so a unit inside two
						// points' spheres receives it twice. DontRequireReceiver avoids an error
						// when no component handles it.
						if (m_deactivateUnitAtPoint == true) {
							_collider.gameObject.SendMessage ("OnSuicide", SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
		}
		// Allies, and enemies left active, add only the units new to AlliesRescued: with 2
		// recorded before and 3 found, 1 of them already recorded, the stat rises by 2.
		// Deactivated enemies add every unit found in this call. Without stat events, the method
		// returns this scan's distinct count.
		if(sendStatEvents) {
			if(IsAllies) {
				MessageManagerScript.IncStatEvent(_key.ToString(),AlliesRescued.Count - _rescuedBefore);
			}
			else if (m_deactivateUnitAtPoint == true) {
				MessageManagerScript.IncStatEvent(_key.ToString(),_keys.Count);
			} else {
				MessageManagerScript.IncStatEvent(_key.ToString(),AlliesRescued.Count - _rescuedBefore);
			}
			_value = (int)StatManagerScript.GetStat(_key.ToString());
		}else {
			_value = _keys.Count;
		}
		return _value;
	}

	//Target the Enemy Base
	public override void OnObjectiveComplete()
	{
		// This is set before the base call so that AcquiredCount is already current when the
		// completion event fires.
		m_acquiredCount = m_unitsReachedCount;
		base.OnObjectiveComplete();
		//preventing calls twice.
		MessageManagerScript.CheckForPointsReachedList -= CheckForDone;
		
		if(!m_isNeutralObj)
		{
			if(IsAllies) {
				m_missionManager.EndMission(MissionManagerScript.MissionState.Completed);
			}else
				m_missionManager.EndMission(MissionManagerScript.MissionState.Failed_EnemyAtPoint);
		}
	}

	public override void OnMissionEnd(MissionManagerScript.MissionState _endState)
	{
		//preventing calls twice.
		MessageManagerScript.CheckForPointsReachedList -= CheckForDone;
		base.OnMissionEnd (_endState);
	}
	#endregion
}
