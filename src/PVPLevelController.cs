using UnityEngine;

// Runs a PVP attack on another player's base: gives each objective shown in the HUD its slot and ends the attack once
// with its result, as MissionManagerScript does for a campaign mission.
public class PVPLevelController : MonoBehaviour
{
	int m_hudSlotIndex;

	public int HudSlotIndex
	{
		get { return m_hudSlotIndex++; }
	}

	void Start()
	{
		MissionManagerScript.SetMissionState(MissionManagerScript.MissionState.InProgress);
	}

	public void OnMissionEnd(MissionManagerScript.MissionState _endState)
	{
		if (MissionManagerScript.GetMissionState() > MissionManagerScript.MissionState.InProgress)
		{
			return;
		}
		MissionManagerScript.SetMissionState(_endState);
		SingletonManager<GlobalManager>.Get.lastmissionState = _endState;
		MessageManagerScript.MissionEndEvent(_endState);
	}
}
