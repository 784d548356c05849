using UnityEngine;
using System;
using Utils;

/// <summary>
/// Loads achievement assets from Resources, initialises and loads each one, and forwards progress
/// to GameServices.
/// </summary>
public class AchievementManager {
    AchievementData[] m_allAchievements;

    KillAchievement[] m_allKillAchs = null;
	MissionAchievements[] m_allMissionAchs = null;

	public AchievementManager()
	{
        //Load all data from the resources
        m_allKillAchs = (KillAchievement[])UtilityClass.LoadAll<KillAchievement>("Achievements/" + eActionType.Killed.ToString());
		m_allMissionAchs = (MissionAchievements[])UtilityClass.LoadAll<MissionAchievements>("Achievements/" + eActionType.Completed.ToString());

        //Check what what kind of action, this achievement is based on
        DistinguishAchievementsOnActionBasis(m_allKillAchs);
		DistinguishAchievementsOnActionBasis(m_allMissionAchs);

    }

	//Function to call initialize function of the achievement depending on the "Action it depend on"
	//and Assign delegates
	void DistinguishAchievementsOnActionBasis(AchievementData[] _achs)
	{
        // Each achievement is initialised and loaded before its action handler runs, so the
        // handler sees the saved progress.
        foreach (AchievementData achievement in _achs)
        {
            //Initializing all achievements
            InitializeAchievements(achievement);

			//Based on "action" associated with achievement, prcess it further
			switch (achievement.m_action)
			{
				case eActionType.Killed:	ActionTypeKilled(achievement); break;
				case eActionType.Fired:		ActionTypeFired(achievement); break;
				case eActionType.Defended:  ActionTypeDefended(achievement); break;
				case eActionType.Completed: ActionTypeCompleted(achievement); break;
				case eActionType.Collected: ActionTypeCollected(achievement); break;
				case eActionType.Joined:	ActionTypeJoined(achievement); break;
				case eActionType.Bought:	ActionTypeBought(achievement); break;
			}
		}
	}

	void InitializeAchievements(AchievementData _achievement)
	{
		// Init has to come first. It resets the counters and subscribes, then the load overwrites
		// them with saved values. If the order were reversed, saved progress would be wiped, and a
		// completed achievement would stay subscribed.
		_achievement.Init(OnAchievementComplete, OnAchievementProgress);
		_achievement.LoadAchData();
	}

	void ActionTypeKilled(AchievementData _achievement)
	{
		
	}

	void ActionTypeFired(AchievementData _achievement)
	{
		
	}

	void ActionTypeDefended(AchievementData _achievement)
	{
		
	}

	void ActionTypeCompleted(AchievementData _achievement)
	{
		
	}

	void ActionTypeCollected(AchievementData _achievement)
	{
		
	}

	void ActionTypeJoined(AchievementData _achievement)
	{
		
	}

	void ActionTypeBought(AchievementData _achievement)
	{
		
		
	}

	void AssignDelegates()
	{

	}

	//Call to save all achievement data
	public void SaveAllAchData()
	{
		// Only these two lists are saved, the same two filled in the constructor.
		SaveAchievementData(m_allKillAchs);
		SaveAchievementData(m_allMissionAchs);
	}

	public void SaveAchievementData(AchievementData[] _achs)
	{
		foreach (AchievementData ach in _achs)
		{
			ach.SaveAchData();
		}
	}

	// callback when an achievement is complete
	void OnAchievementComplete(string _achKey)
	{
	}

	//Callback when ever achievement progress is made a particular step further
	private void OnAchievementProgress(string _achid, int _progress)
	{
		// Receives the achievement key and a percentage clamped to 0..100.
		GameServices.Instance.ReportProgress(_achid, _progress);
	}
}
