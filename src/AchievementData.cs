/*
 * Holds one achievement's settings and its running progress, and saves the progress counter and
 * completion flag through DataSaveUtility under keys built from m_key. Init has to run before
 * loading or saving because it sets m_key and resets the state. Subclasses raise
 * m_progressCounter, call ReportProgress, and call OnAchComplete once the threshold is reached.
 * DeregisterAch sends a final 100 and then clears both callbacks, so later calls raise nothing.
 */
using UnityEngine;

public class AchievementData : ScriptableObject {

	private const string CompleteStatus = "IsComplete";
	private const string ProgressStatus = "Progress";

	public delegate void AchCompleteEvent(string _key);

	public delegate void AchProgressEvent(string _key, int _progress);

	public string m_name;
	public string m_iosKey;
	public string m_androidKey;
	public string m_amazonKey;
	public new eObjectType m_object;
	public eActionType m_action;
	public int m_thresholdCount;

	protected int m_progressCounter;
	protected bool m_isComplete;
	protected string m_key;

	private AchCompleteEvent m_achCompleteEventDel;
	private AchProgressEvent m_achProgressEventDel;

	//Called for Onetime initialization
	public virtual void Init(AchCompleteEvent _event, AchProgressEvent _progEvent)
	{
		// m_key is the prefix for both saved entries, and it is always taken from m_androidKey.
		m_key = m_androidKey;
		m_isComplete = false;
		m_progressCounter = 0;
		// Because these use +=, calling Init twice adds each handler twice and each event then
		// fires twice.
		m_achCompleteEventDel += _event;
		m_achProgressEventDel += _progEvent;
	}

	//Call to save Achievement data
	public virtual void SaveAchData()
	{
		// With a key of "ach_kill", the counter is stored as "ach_killProgress" and the flag as
		// "ach_killIsComplete".
		DataSaveUtility.Instance.SetInt(m_key + ProgressStatus, m_progressCounter);
		DataSaveUtility.Instance.SetBool(m_key + CompleteStatus, m_isComplete);
	}

	//Call to load Achievement data
	public virtual void LoadAchData()
	{
		// The current values are passed as defaults, so when nothing is saved the 0 and false set
		// by Init are kept.
		m_progressCounter = DataSaveUtility.Instance.GetInt(m_key + ProgressStatus, m_progressCounter);
		m_isComplete = DataSaveUtility.Instance.GetBool(m_key + CompleteStatus, m_isComplete);
		// An achievement loaded as complete immediately reports 100 and drops its callbacks.
		if(m_isComplete) DeregisterAch();
	}

	// called when achievement is complete
	public virtual void OnAchComplete()
	{
		m_isComplete = true;
		if (m_achCompleteEventDel != null) m_achCompleteEventDel(m_key);
	}

	// called when progress is changed on any achievement
	public virtual void ReportProgress()
	{
		// Float division avoids integer truncation, so 3 of 10 gives 30, while 12 of 10 gives 120
		// and is clamped to 100 below.
		int progress = (int)((float)m_progressCounter / (float)m_thresholdCount * 100f);
		if (progress > 100) progress = 100;
		if (progress < 0) progress = 0;
        if (m_achProgressEventDel != null) m_achProgressEventDel(m_key, progress);
    }

	//Called if the achievement is complete
	public virtual void DeregisterAch()
	{
        // The final 100 is sent before the callbacks are cleared.
        if (m_achProgressEventDel != null) m_achProgressEventDel(m_key, 100);
        m_achCompleteEventDel = null;
		m_achProgressEventDel = null;

	}
}
