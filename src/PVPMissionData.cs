// A PVP battle map: the scene that is loaded for it.
[System.Serializable]
public class PVPMissionData
{
	public string m_SceneName;
}
