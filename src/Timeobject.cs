using System;

/// <summary>
/// One timer of the TimerManager: its key, when it was registered, when it ends, and what to call then.
/// </summary>
[Serializable]
public class Timeobject
{
	public delegate void TimeOverDelegate();

	public string m_key;
	public string m_regTime;
	public string m_endTime;

	[NonSerialized]
	public TimeOverDelegate m_timeOverDelegate;

	public Timeobject()
	{
	}

	public Timeobject(string _key, DateTime _regTime, double _seconds, TimeOverDelegate _callback)
	{
		m_key = _key;
		m_regTime = _regTime.ToString("o");
		m_endTime = _regTime.AddSeconds(_seconds).ToString("o");
		m_timeOverDelegate = _callback;
	}

	public DateTime EndTime
	{
		get { return DateTime.Parse(m_endTime, null, System.Globalization.DateTimeStyles.RoundtripKind); }
	}
}
