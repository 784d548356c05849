/*
 * Three mission objectives each add a handler to a MessageManagerScript event list in Init and
 * watch game events until a threshold is met, then run OnObjectiveComplete. ProjFiredObjective
 * counts projectile events whose name matches its own. TimeObjective watches the mission-duration
 * stat. UnitsRemaining re-reads a remaining-units stat on each deactivation event. Init stores the
 * target in m_thresholdCount and, when the HUD flag is set, pushes a first HUD line. Reset,
 * completion and OnMissionEnd remove the handler, and unless the objective is neutral, completion
 * ends the mission with a state picked per objective.
 */
using System.Extension;
using UnityEngine;
using Utils;

public class ProjFiredObjective : MissionObjectiveBase
{
    /// <summary>
    /// Compared with the projectile name of each event; while null, CheckForDone ignores every
    /// event.
    /// </summary>
    public string   m_projFired;
    /// <summary>
    /// Number of matching projectiles needed; also copied into m_thresholdCount and shown as the
    /// HUD total.
    /// </summary>
    public int      m_count;
    /// <summary>
    /// Chooses the end state: Completed when true, Failed_ProjFired when false.
    /// </summary>
    public bool     m_isWin;

    /// <summary>
    /// Zeroed by Reset and by OnObjectiveComplete, so a reused objective starts counting from zero.
    /// </summary>
    int m_counter = 0;

    void Start()
    {
    }

    void Update()
    {
    }

    #region Override Methods

    public override void Init(MissionManagerScript _missionManager)
    {
        base.Init(_missionManager);
        m_thresholdCount   = m_count;
        // Init must not run twice without a Reset in between, or the handler is added twice and
        // each projectile counts twice.
        MessageManagerScript.ProjectileEventList += CheckForDone;
        // The "{0:00}" pattern shows at least two digits, e.g. a count of 5 becomes "05".
        if (ShowInHUD)
            MessageManagerScript.MissionUpdateInfo(m_counter.ToFormat("{0:00}"), m_count.ToFormat("{0:00}"), m_hudIndexValue);
    }


    public override void Init(PVPLevelController _pvpLevelController)
    {
        base.Init(_pvpLevelController);
        m_thresholdCount = m_count;
        MessageManagerScript.ProjectileEventList += CheckForDone;
        if (ShowInHUD)
            MessageManagerScript.MissionUpdateInfo(m_counter.ToFormat("{0:00}"), m_count.ToFormat("{0:00}"), m_hudIndexValue);
    }


    /// <summary>
    /// With m_count 3, the third matching event raises m_counter to 3, which satisfies the check
    /// below and completes the objective.
    /// </summary>
    public void CheckForDone(string _projName, Transform _target)
    {
        if (m_projFired != null)
        {
            if (_projName == m_projFired)
            {
                m_counter++;

                if (ShowInHUD)
                    MessageManagerScript.MissionUpdateInfo(m_counter.ToFormat("{0:00}"), m_count.ToFormat("{0:00}"), m_hudIndexValue);

                // After completion the counter is zeroed and the handler removed, so this fires
                // once per Init.
                if (m_counter >= m_count)
                {
                    OnObjectiveComplete();
                }
            }
        }
    }

    public override void Reset()
    {
        m_counter = 0;
        // The handler is removed before base.Reset, so no event can change the counter while the
        // base state is reset.
        MessageManagerScript.ProjectileEventList -= CheckForDone;
        base.Reset();
    }

    public override void OnObjectiveComplete()
    {
        // The count is stored before m_counter is cleared on the next line.
        m_acquiredCount = m_counter;
        m_counter       = 0;
        MessageManagerScript.ProjectileEventList -= CheckForDone;

        base.OnObjectiveComplete();

        // Neutral objectives still complete, but they leave the mission running.
        if (!m_isNeutralObj)
        {
            if (m_isWin)
            {
                m_missionManager.EndMission(MissionManagerScript.MissionState.Completed);
            }
            else
            {
                m_missionManager.EndMission(MissionManagerScript.MissionState.Failed_ProjFired);
            }
        }
    }

    public override void OnMissionEnd(MissionManagerScript.MissionState _endState)
    {
        MessageManagerScript.ProjectileEventList -= CheckForDone;
        base.OnMissionEnd(_endState);

    }

    #endregion
}

/// <summary>
/// Survive Time Objective
/// </summary>
public class TimeObjective : MissionObjectiveBase
{
    [SerializeField]
    protected int m_timeLimit;

    #region Public Members

    /// <summary>
    /// Elapsed Time To Survive in the Level
    /// </summary>
    public int TimeLimit
    {
        get { return m_timeLimit; }
        set { m_timeLimit = value; }
    }

    #endregion

    #region Override Methods

    /// <summary>
    /// To Reset The current Objective
    /// </summary>
    public override void Reset()
    {
        MessageManagerScript.SetStatEventList -= CheckForDone;
        base.Reset();
    }

    public override void Init(MissionManagerScript _missionManager)
    {
        base.Init(_missionManager);
        // The limit is compared directly with the elapsed value from the duration stat, so both
        // must use the same unit.
        m_thresholdCount = m_timeLimit;
        MessageManagerScript.SetStatEventList += CheckForDone;
        if (m_showInHUD)
            MessageManagerScript.MissionUpdateInfo(UtilityClass.CovertTimeToString(TimeLimit), null, m_hudIndexValue);
    }

    public override void Init(PVPLevelController _pvpLevelController)
    {
        base.Init(_pvpLevelController);
        m_thresholdCount = m_timeLimit;
        MessageManagerScript.SetStatEventList += CheckForDone;
        if (m_showInHUD)
            MessageManagerScript.MissionUpdateInfo(UtilityClass.CovertTimeToString(TimeLimit), null, m_hudIndexValue);
    }

    /// <summary>
    /// Only the event whose key equals the MissionDuration name is handled; every other stat update
    /// returns at once.
    /// </summary>
    public void CheckForDone(string _missionState, float _timeElapsed)
    {
        if (_missionState != StatsKey.MissionDuration.ToString())
            return;

        if(m_showInHUD)
            MessageManagerScript.MissionUpdateInfo(UtilityClass.CovertTimeToString(TimeLimit - (int)_timeElapsed), null, m_hudIndexValue);

        // The test is strict, so with limit 60 an elapsed value of exactly 60 does not complete;
        // the first value above 60 does.
        if (_timeElapsed > m_timeLimit)
        {
            // Objective Complete
            OnObjectiveComplete();

            // Unsubscribe from using the Message Manager
            MessageManagerScript.SetStatEventList -= CheckForDone;

            // Survive Objective complete
            if (null != m_missionManager && !m_isNeutralObj)
            {
                // Reaching the time limit ends the mission as failed; the null check skips this
                // when Init got no mission manager.
                m_missionManager.EndMission(MissionManagerScript.MissionState.Failed_TimeExpired);
            }
        }
    }

    public override void OnMissionEnd(MissionManagerScript.MissionState _endState)
    {
        MessageManagerScript.SetStatEventList -= CheckForDone;
        base.OnMissionEnd(_endState);
    }

    #endregion Methods
}

/// <summary>
/// Units remaining objective (derives from Objective Base)
/// </summary>
[System.SerializableAttribute]
public class UnitsRemaining : MissionObjectiveBase
{
    /// <summary>
    /// The objective completes once the remaining-units stat is at or below this value.
    /// </summary>
    public int                  m_threshold;
    /// <summary>
    /// Only set to zero here, so the HUD line written by Init shows "00".
    /// </summary>
    int                         m_unitsRemaining;
    public bool                 m_isAllies;
    /// <summary>
    /// Looked up in m_UnitNameDict; the resulting name is the prefix of the stat key read in
    /// CheckForDone.
    /// </summary>
    public TypeInfoScript.UnitType m_unitType;

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public UnitsRemaining()
    {
        m_myType = eObjectiveType.UnitsRemaining;
    }

    #endregion Constructor

    #region Virtual Funtions

    public override void Init(MissionManagerScript _missionManager)
    {
        base.Init(_missionManager);
        m_thresholdCount = m_threshold;
        MessageManagerScript.GameObjectDeactivatedEventList += CheckForDone;
        if (ShowInHUD)
            MessageManagerScript.MissionUpdateInfo(m_unitsRemaining.ToFormat("{0:00}"), m_threshold.ToFormat("{0:00}"), m_hudIndexValue);
    }

    public override void Init(PVPLevelController _pvpLevelController)
    {
        base.Init(_pvpLevelController);
        m_thresholdCount = m_threshold;
        MessageManagerScript.GameObjectDeactivatedEventList += CheckForDone;
        if (ShowInHUD)
            MessageManagerScript.MissionUpdateInfo(m_unitsRemaining.ToFormat("{0:00}"), m_threshold.ToFormat("{0:00}"), m_hudIndexValue);
    }

    public override void Reset()
    {
        // Here base.Reset runs before the handler is removed, the reverse of
        // ProjFiredObjective.Reset.
        base.Reset();
        MessageManagerScript.GameObjectDeactivatedEventList -= CheckForDone;
        m_unitsRemaining = 0;
    }
    /// <summary>
    /// To Check if objective is complete
    /// </summary>
    /// <param name="_killedObject">GameObject that was killed</param>
    public void CheckForDone(GameObject _killedObject)
    {
        // Runs on every deactivation event, whatever object was deactivated, and re-reads the stat
        // instead of counting events.
        if (m_isAllies)
        {
            float stat = StatManagerScript.GetStat(TypeInfoScript.m_UnitNameDict[m_unitType] + StatsKey.AlliesRemaining);
            if (ShowInHUD)
                MessageManagerScript.MissionUpdateInfo(((int)stat).ToFormat("{0:00}"), m_threshold.ToFormat("{0:00}"), m_hudIndexValue);

            // With m_threshold 0, the objective completes when the allies stat for this unit type
            // falls to 0.
            if (StatManagerScript.GetStat(TypeInfoScript.m_UnitNameDict[m_unitType] + StatsKey.AlliesRemaining) <= m_threshold)
            {
                OnObjectiveComplete();
            }
        }
        else
        {
            string tempVar = TypeInfoScript.m_UnitNameDict[m_unitType] + StatsKey.EnemiesRemaining;
            float stat = StatManagerScript.GetStat(tempVar);
            if (ShowInHUD)
                MessageManagerScript.MissionUpdateInfo(((int)stat).ToFormat("{0:00}"), m_threshold.ToFormat("{0:00}"), m_hudIndexValue);

            if (stat <= m_threshold)
            {
                OnObjectiveComplete();
            }
        }
    }

    public override void OnObjectiveComplete()
    {
        base.OnObjectiveComplete();

        if (!m_isNeutralObj)
        {
            // Allies reaching the threshold fails the mission, while enemies reaching it completes
            // it; the remaining count is stored after EndMission.
            if (m_isAllies)
            {
                m_missionManager.EndMission(MissionManagerScript.MissionState.Failed_AlliesDefeated);
                m_acquiredCount = StatManagerScript.GetStat(TypeInfoScript.m_UnitNameDict[m_unitType] + StatsKey.AlliesRemaining);
            }
            else
            {
                m_missionManager.EndMission(MissionManagerScript.MissionState.Completed);
                m_acquiredCount = StatManagerScript.GetStat(TypeInfoScript.m_UnitNameDict[m_unitType] + StatsKey.EnemiesRemaining);
            }
        }
        // The handler is removed for neutral objectives too, so no further events reach this
        // objective.
        MessageManagerScript.GameObjectDeactivatedEventList -= CheckForDone;
    }

    /// <summary>
    /// Called when mission ends
    /// </summary>
    /// <param name="_endState">Mission end state</param>
    public override void OnMissionEnd(MissionManagerScript.MissionState _endState)
    {
        MessageManagerScript.GameObjectDeactivatedEventList -= CheckForDone;
        base.OnMissionEnd(_endState);
    }

    #endregion
}
