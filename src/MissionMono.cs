using UnityEngine;

/// <summary>
/// Tags a scene object with a mission name and category. Start and Update do nothing.
/// </summary>
public class MissionMono : MonoBehaviour
{
	public string m_missionName;
	public eMissionCategory m_myCategory;
	// Use this for initialization
	void Start ()
	{

	}
	// Update is called once per frame
	void Update ()
	{

	}
}
