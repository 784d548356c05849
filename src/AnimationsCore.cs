/*
 * Anim holds one timed event for an animated object, and AnimRepeat and AnimStartInfo hold value
 * and duration data for it. SetAnimation must run first: it takes the target GameObject from
 * EventToFire's target, resets the repeat index and clears the fired flag. After that,
 * CheckAndFireEvent fires EventToFire once, as soon as the given time reaches the start time. It
 * can first activate the target, depending on the visibility flag set by
 * SetAnimPlayOnVisibilityCheck. OnFinished runs the finished event only while no repeat entries
 * remain. SetLaunchVisibility reads the parent, so Parent must be assigned before it is called.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class Anim
{
#region internal information
	[SerializeField]
	private string m_name;
	[SerializeField]
	public EventDelegate EventToFire;

	[SerializeField]
	public EventDelegate EventToFireOnAnimationFinished;

	[SerializeField]
	private float m_startTime;
	[SerializeField]
	private string m_groupName;

	[SerializeField]
	private string m_clipName;

    [SerializeField]
    private List<AnimRepeat> m_animRepeat;
    private int m_animRepeatIndex = 0;

    private EventDelegate m_Finish;

	private GameObject m_animGo;

	private bool m_isEventFired = false;
	private bool m_isVisibleAtStart;

    private AnimStartInfo m_animInitialInfo;

    private AnimationsCustom m_parentRef;
	#endregion

    #region public methods
    public GameObject AnimGO 
	{
		get{ return m_animGo; }
		set {m_animGo = value;}
	}

	public bool IsGOAlreadyVisible 
	{
		get{ return m_isVisibleAtStart; }
		set {m_isVisibleAtStart = value;}
	}

    public AnimationsCustom Parent
    {
        set { m_parentRef = value; }
    }

    public float AnimStartTime 
	{
		get{ return m_startTime; }
		set {m_startTime = value;}
	}

    public bool IsToRepeatAnim 
	{
		get 
		{
            // A null repeat list counts as no repeats, so the result is false.
            if (m_animRepeat != null && m_animRepeatIndex < m_animRepeat.Count)
            {
			return true;}
			return false;
		}
	}

	public void RemoveCollider()
	{
		// The collider is only disabled when EventToFire is set. m_animGo must already be assigned
		// by SetAnimation.
		if(EventToFire!=null)
		{
			BoxCollider collider = m_animGo.GetComponent<BoxCollider>();
			if(collider!=null)
			{
				collider.enabled = false;
			}
		}
	}

	public void CheckAndFireEvent(float _time)
	{
		// This fires at most once per Reset. For example, with a start time of 2.0, a time of 1.5
		// does nothing, 2.0 fires the event, and later calls are skipped.
		if( !m_isEventFired && (m_startTime <= _time) )
		{
            FireEvent();
		}
	}

	public void FireEvent()
	{
		// The target is activated before Execute, so the event runs on an active object.
		if(m_isVisibleAtStart)
		{
			m_animGo.SetActive(true);
		}
		EventToFire.Execute ();
		PlayAudio ();
		m_isEventFired = true;
	}

	public void SetAnimation()
	{
		m_animGo = EventToFire.target.gameObject;
        m_Finish = new EventDelegate (OnFinished);
        m_animRepeatIndex = 0;
		Reset ();
	}

	public void Reset()
	{
		m_isEventFired = false;
	}

    private void StoreInitialValues()
    {
    }

	public void SetAnimPlayOnVisibilityCheck(bool a_isToCheck)
	{
		// When checking, the object's current hierarchy state is recorded. Otherwise it is treated
		// as visible, so FireEvent will activate it.
		if (a_isToCheck) 
		{
			if(m_animGo.activeInHierarchy)
			{
				m_isVisibleAtStart = true;
			}
			else
			{
				m_isVisibleAtStart = false;
			}
		} 
		else 
		{
			m_isVisibleAtStart = true;
		}
	}

	public void SetLaunchVisibility()
	{
		// This needs Parent to be set beforehand.
		if(m_parentRef.IsDisableGOBeforeLaunch)
		{
			m_animGo.SetActive (false);
		}
	}

	public void OnFinished()
	{
        if (IsToRepeatAnim)
        {
        }
        else
        {
            if (EventToFireOnAnimationFinished != null)
            {
                EventToFireOnAnimationFinished.Execute();
            }
        }

	}

    #endregion

    #region private methods
    private void PlayAudio()
    {
    }
    #endregion

}

[System.Serializable]
public class AnimRepeat
{
    [SerializeField]
    private Vector4 m_nextValue;
    [SerializeField]
    private float m_duration;

    public Vector4 NextValue 
    {
        get { return m_nextValue; }
        set { m_nextValue =value; }
    }

    public float Duration
    {
        get { return m_duration; }
        set { m_duration = value; }
    }

}

class AnimStartInfo
{
    public Vector4 m_from;
    public Vector4 m_to;
    public float m_duration;
}
