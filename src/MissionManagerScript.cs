using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

// Runs a campaign mission: inits the mission's objectives (each shown in the HUD gets its slot, where their counters go),
// keeps the mission's clock (the MissionDuration stat), pauses and resumes the game, and ends the mission once with its
// result: kept in GlobalManager (lastmissionState, won or lost, the objective that decided it, the objectives for the
// result screen) and shown by the result banner. Enemy units are tagged "Enemy", allied ones "Ally" (on the unit or a
// parent of the part hit).
public class MissionManagerScript : MonoBehaviour
{
	// In the order a mission goes through; every state after InProgress ends it.
	public enum MissionState
	{
		None,
		Invalid,
		InitializingMissionState,
		InProgress,
		Completed,
		Completed_Survival,
		Failed,
		Fail,
		Failed_AlliesDefeated,
		Failed_AlliesKilled,
		Failed_DroneKilled,
		Failed_EnemyAtPoint,
		Failed_ProjFired,
		Failed_TimeExpired,
		Aborted,
		GameOver
	}

	public List<MissionObjectiveBase> m_objectives = new List<MissionObjectiveBase>();
	public Text[] m_objectiveSlots;
	public ResultScreen m_resultScreen;

	static MissionState s_missionState = MissionState.None;
	List<MissionObjectiveBase> m_hudObjectives = new List<MissionObjectiveBase>();
	int m_hudSlotIndex;
	bool m_ended;
	float m_startTime;

	// The next free slot of the HUD's objective list.
	public int HudSlotIndex
	{
		get { return m_hudSlotIndex++; }
	}

	void Awake()
	{
		Time.timeScale = 1f;
		SetMissionState(MissionState.InitializingMissionState);
		MessageManagerScript.MissionUpdateInfoEventList += OnMissionUpdateInfo;
		MessageManagerScript.MissionEndEventList += MissionEnded;
		MessageManagerScript.PauseGameEventList += OnPause;
		MessageManagerScript.UnPauseGameEventList += OnUnPause;
	}

	protected virtual void Start()
	{
		SetMissionState(MissionState.InProgress);
		SingletonManager<GlobalManager>.Get.lastmissionState = MissionState.InProgress;
		SingletonManager<GlobalManager>.Get.LastCompleteObjective = null;
		m_startTime = Time.time;
		MessageManagerScript.SetStatEvent(StatsKey.MissionDuration.ToString(), 0f);
		foreach (MissionObjectiveBase _objective in m_objectives)
		{
			_objective.Reset();
			if (_objective.ShowInHUD)
			{
				m_hudObjectives.Add(_objective);
			}
			InitObjective(_objective);
			MessageManagerScript.MissionEndEventList += _objective.OnMissionEnd;
		}
		InvokeRepeating("UpdateMissionDuration", 1f, 1f);
	}

	protected virtual void InitObjective(MissionObjectiveBase _objective)
	{
		_objective.Init(this);
	}

	void UpdateMissionDuration()
	{
		MessageManagerScript.SetStatEvent(StatsKey.MissionDuration.ToString(), Time.time - m_startTime);
	}

	void OnMissionUpdateInfo(string _current, string _target, int _hudIndex)
	{
		if (_hudIndex >= 0 && _hudIndex < m_objectiveSlots.Length)
		{
			m_objectiveSlots[_hudIndex].text = ScriptLocalization.Get(m_hudObjectives[_hudIndex].DescKey) + " " + (_target == null ? _current : _current + "/" + _target);
		}
	}

	void OnPause()
	{
		Time.timeScale = 0f;
	}

	void OnUnPause()
	{
		Time.timeScale = 1f;
	}

	public static MissionState GetMissionState()
	{
		return s_missionState;
	}

	public static void SetMissionState(MissionState _state)
	{
		s_missionState = _state;
	}

	public void EndMission(MissionState _endState)
	{
		if (s_missionState > MissionState.InProgress)
		{
			return;
		}
		SetMissionState(_endState);
		MessageManagerScript.MissionEndEvent(_endState);
	}

	// Whoever ends the mission (an objective, a unit, the pause menu's quit, which counts as aborted): the result, then the banner.
	void MissionEnded(MissionState _endState)
	{
		if (m_ended)
		{
			return;
		}
		m_ended = true;
		CancelInvoke("UpdateMissionDuration");
		if (_endState == MissionState.Invalid)
		{
			_endState = MissionState.Aborted;
		}
		SetMissionState(_endState);
		GlobalManager _globalManager = SingletonManager<GlobalManager>.Get;
		_globalManager.lastmissionState = _endState;
		bool _won = _endState == MissionState.Completed || _endState == MissionState.Completed_Survival;
		_globalManager.SetMissionWonOrLoss(_won);
		_globalManager.m_ResultScreenObjectives.Clear();
		foreach (MissionObjectiveBase _objective in m_objectives)
		{
			if (_objective.IsDone && !_objective.IsNeutralObj && _endState != MissionState.Aborted)
			{
				_globalManager.LastCompleteObjective = _objective;
			}
			if (_objective.ShowInHUD)
			{
				_globalManager.m_ResultScreenObjectives.Add(new GlobalManager.ResultScreenObjectives { status = _objective.IsDone, iconName = _objective.iconName, ProgressVal = _objective.AcquiredCount, MaxProgressVal = _objective.ThresholdCount, Desc = _objective.DescKey });
			}
		}
		m_resultScreen.SetPlayEndAnimation(_endState);
		if (!_won)
		{
			m_resultScreen.ShowReasonToLose(m_resultScreen.ingameToresultdelay_lost);
		}
	}

	protected virtual void OnDestroy()
	{
		MessageManagerScript.MissionUpdateInfoEventList -= OnMissionUpdateInfo;
		MessageManagerScript.MissionEndEventList -= MissionEnded;
		MessageManagerScript.PauseGameEventList -= OnPause;
		MessageManagerScript.UnPauseGameEventList -= OnUnPause;
		foreach (MissionObjectiveBase _objective in m_objectives)
		{
			_objective.OnMissionEnd(s_missionState);
			_objective.Reset();
		}
	}

	public static bool IsAlly(GameObject _unit)
	{
		return HasSideTag(_unit, "Ally");
	}

	public static bool IsEnemy(GameObject _unit)
	{
		return HasSideTag(_unit, "Enemy");
	}

	static bool HasSideTag(GameObject _unit, string _tag)
	{
		for (Transform _part = _unit.transform; _part != null; _part = _part.parent)
		{
			if (_part.gameObject.tag == _tag)
			{
				return true;
			}
		}
		return false;
	}
}
