/*
 * Holds the shared state and lifecycle for mission objectives kept as ScriptableObject assets:
 * serialized keys and flags, the threshold and acquired counts that subclasses fill in, and a
 * completion event. A subclass calls one Init overload to bind a mission manager or PVP controller
 * and take a HUD slot. It calls OnObjectiveComplete when its goal is met, and Reset or
 * OnMissionEnd to wind down. Both Init overloads and Reset clear m_isDone and drop every
 * MissionCompleteEvent subscriber, so listeners must attach after Init.
 */
using UnityEngine;

public class MissionObjectiveBase : ScriptableObject
{
	#region Public variables.
	#endregion

	#region Private variables.

	public delegate void MissionCompleteDel(string _key,int _index);
	public event MissionCompleteDel MissionCompleteEvent;

	[SerializeField]
	protected string m_objectiveKey;

	[SerializeField]
	protected eObjectiveType m_myType;

	[SerializeField]
	protected string m_descriptionKey;

	[SerializeField]
	protected string m_winResultKey;
	
	[SerializeField]
	protected string m_loseResultKey;

	[SerializeField]
	protected string m_iconName;

	[SerializeField]
	protected bool m_isNeutralObj;

	protected bool m_isDone;

	protected float m_thresholdCount;

	protected float m_acquiredCount;

	protected MissionManagerScript m_missionManager;

	protected PVPLevelController m_pvpLevelController;

	[SerializeField]
	protected bool m_showInHUD = true;

	[SerializeField]
	protected Color m_textColor = Color.white;

	/// <summary>
	/// Stays -1 unless Init runs with m_showInHUD set, in which case it takes the controller's
	/// HudSlotIndex. The HUD updates and the completion event pass it along.
	/// </summary>
	protected int m_hudIndexValue = -1;
	
	#endregion
	
	#region Properties.

	public MissionObjectiveBase ()
	{
		m_objectiveKey = null;
	}

	public Color TextColor
	{
		get{ return m_textColor; }
		set{ m_textColor = value; }
	}
	public string WinDescKey
	{
		get{ return m_winResultKey; }
	}

	public string LoseDescKey
	{
		get{ return m_loseResultKey; }
		set{ m_loseResultKey = value; }
	}
	public string ObjectiveKey
	{
		get{ return m_objectiveKey; }
		set{ m_objectiveKey = value; }
	}

	public string DescKey
	{
		get{ return m_descriptionKey; }
		set{ m_descriptionKey = value; }
	}

	public string iconName
	{
		get{ return m_iconName; }
		set{ m_iconName = value; }
	}

	public bool IsDone
	{
		get{ return m_isDone; }
		set{ m_isDone = value; }
	}

	public bool ShowInHUD
	{
		get{ return m_showInHUD; }
	}

	public bool IsNeutralObj
	{
		get{ return m_isNeutralObj; }
	}

	public eObjectiveType MyType
	{
		get{ return m_myType; }
		set{ m_myType = value; }
	}

	public float ThresholdCount
	{
		get{ return m_thresholdCount; }
	}

	public float AcquiredCount
	{
		get{ return m_acquiredCount; }
	}

	public virtual void Init(MissionManagerScript _missionManager)
	{
		// A null manager leaves any earlier m_missionManager in place rather than clearing it.
		if (null != _missionManager) {
			m_missionManager = _missionManager;
		}
		if(m_showInHUD && null != _missionManager)
		{
			m_hudIndexValue = _missionManager.HudSlotIndex;
		}
		m_isDone = false;
		MissionCompleteEvent = null;
	}

	public virtual void Init(PVPLevelController _pvpLevelController)
	{
		m_pvpLevelController = _pvpLevelController;
		if(m_showInHUD)
		{
			m_hudIndexValue = _pvpLevelController.HudSlotIndex;
		}
		m_isDone = false;
		MissionCompleteEvent = null;
	}

	public virtual void Reset()
	{
		m_isDone = false;
		MissionCompleteEvent = null;
	}

	/// <summary>
	/// Raises the objective complete event.
	/// </summary>
	public virtual void OnObjectiveComplete()
	{
		// The m_isDone guard lets the event fire at most once per Init or Reset, and subscribers
		// are dropped right after it fires.
		if(!m_isDone)
		{
			m_isDone = true;
			if(MissionCompleteEvent != null)
			{
				MissionCompleteEvent(ObjectiveKey,m_hudIndexValue);
				MissionCompleteEvent = null;
			}
		}
	}

	public virtual void OnMissionEnd(MissionManagerScript.MissionState _endState)
	{
		MessageManagerScript.MissionEndEventList -= OnMissionEnd;
	}

	#endregion
}
