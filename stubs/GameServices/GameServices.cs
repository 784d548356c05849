// Stand-in for the studio's platform game-services wrapper (achievements): not signed in, so each report is only written to the log.
using UnityEngine;

public class GameServices
{
	public static readonly GameServices Instance = new GameServices();

	public void ReportProgress(string achievementId, int progress)
	{
		Debug.Log("GameServices (not signed in): progress " + progress + " on " + achievementId);
	}
}
