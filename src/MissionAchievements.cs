/*
 * Counts completed missions that match a category, or, when the category is None, a listed mission
 * key. Init subscribes CheckForDone to the mission-over event. With m_isDistinct set, each mission
 * key counts once, and the counted keys are saved and restored next to the base counter as a
 * ListCount entry plus MissionKey_i entries. On completion it reports, unsubscribes and drops its
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Debug = Dot.Debug;

public class MissionAchievements : AchievementData
{
	public eMissionCategory m_missionCategory;
	public List<string> m_missionKey;
    public bool m_isDistinct;

    List<string> m_completedMissionKeys;
    int m_listCount;

    public MissionAchievements()
	{
		m_action = eActionType.Completed;
	}

    public override void Init(AchCompleteEvent _event, AchProgressEvent _progEvent)
	{
		base.Init(_event, _progEvent);

        MessageManagerScript.MissionOverEventList += CheckForDone;

        // The list exists only when m_isDistinct is set, and every use of it is guarded by that
        // flag.
        if (m_isDistinct) m_completedMissionKeys = new List<string>();
    }

    public void CheckForDone(MissionData _completedMission)
	{
        // Any matches every category, and None switches to matching against m_missionKey.
        if (m_missionCategory != eMissionCategory.None)
        { 
		    if (_completedMission.MissionCategory == m_missionCategory || m_missionCategory == eMissionCategory.Any) {
                // A repeated key does not count twice in distinct mode, so finishing mission "m1"
                // twice adds 1.
                if (!m_isDistinct || (m_isDistinct && !m_completedMissionKeys.Contains(_completedMission.Key)))
                {
                    m_progressCounter++;
                    if (m_isDistinct) m_completedMissionKeys.Add(_completedMission.Key);
                }
            }
        }
        else if (m_missionKey != null && m_missionKey.Count != 0)
        {
            if (m_missionKey.Contains(_completedMission.Key))
            {
                if (!m_isDistinct || (m_isDistinct && !m_completedMissionKeys.Contains(_completedMission.Key)))
                {
                    m_progressCounter++;
                    if (m_isDistinct) m_completedMissionKeys.Add(_completedMission.Key);
                }
            }
        }

        // Progress is reported on every mission-over event, even one that counted nothing.
        ReportProgress();
        if (m_progressCounter >= m_thresholdCount) OnAchComplete();
    }

    public override void LoadAchData()
    {
        base.LoadAchData();

        if (m_isDistinct)
        {
            // This needs the list created by Init, so it must run after Init.
            m_listCount = DataSaveUtility.Instance.GetInt(m_key + "ListCount", m_listCount);
            for (int i = 0; i < m_listCount; i++)
            {
                m_completedMissionKeys.Add(DataSaveUtility.Instance.GetString(m_key + "MissionKey_" + i.ToString(), null));
            }
        }
    }

    public override void SaveAchData()
    {
        base.SaveAchData();

        if (m_isDistinct)
        {
            // The count is written first because it bounds the load loop, so a count of 3 reads
            // MissionKey_0 to MissionKey_2.
            DataSaveUtility.Instance.SetInt(m_key + "ListCount", m_completedMissionKeys.Count);

            for (int i = 0; i < m_completedMissionKeys.Count; i++)
            {
                DataSaveUtility.Instance.SetString(m_key + "MissionKey_" + i.ToString(), m_completedMissionKeys[i]);
            }
        }
    }

    public override void OnAchComplete()
    {
        base.OnAchComplete();
        DeregisterAch();
    }

    public override void DeregisterAch()
    {
        // The handler is unsubscribed before the base clears the callbacks.
        MessageManagerScript.MissionOverEventList -= CheckForDone;

        base.DeregisterAch();
    }
}
