using UnityEngine;

// Runs a campaign mission: keeps the mission's state, gives each objective shown in the HUD its slot, and ends the
// mission once with its result (kept in GlobalManager.lastmissionState and sent on MessageManagerScript.MissionEndEvent).
// Enemy units are tagged "Enemy", allied ones "Ally" (on the unit or a parent of the part hit).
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

	static MissionState s_missionState = MissionState.None;
	int m_hudSlotIndex;

	// The next free slot of the HUD's objective list.
	public int HudSlotIndex
	{
		get { return m_hudSlotIndex++; }
	}

	void Awake()
	{
		SetMissionState(MissionState.InitializingMissionState);
	}

	void Start()
	{
		SetMissionState(MissionState.InProgress);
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
		SingletonManager<GlobalManager>.Get.lastmissionState = _endState;
		MessageManagerScript.MissionEndEvent(_endState);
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
