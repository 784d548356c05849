using UnityEngine;

public class AchievementSO : ScriptableObject {

	/// <summary>
	/// Holds a reference to a single achievement asset.
	/// </summary>
	public AchievementData m_achievement;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
