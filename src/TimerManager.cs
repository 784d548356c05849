using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timers by key (upgrades, grind cool-downs, intel generation, offers ...): remaining time, a call when one runs out,
/// saved with the player prefs and restored at the next start. Time runs from the date given at creation on by the game's clock.
/// </summary>
public class TimerManager
{
	public enum eUnitType
	{
		SECONDS,
		MINUTES,
		HOURS
	}

	private const string SaveKey = "TimerManager";
	private const string ClockKey = "TimerManagerClock";

	private List<Timeobject> m_timers = new List<Timeobject>();
	private DateTime m_startTime;
	private float m_startRealtime;
	private Timeobject m_current;

	public TimerManager(DateTime _currentTime)
	{
		RefreshCurrentTime(_currentTime);
	}

	/// <summary>
	/// The timer whose time-over call is running, or the one ended early by RemoveTimerForKey (its caller then runs the
	/// time-over call itself, as the grind unlock does).
	/// </summary>
	public Timeobject Current
	{
		get { return m_current; }
	}

	public DateTime CurrentTime
	{
		get { return m_startTime.AddSeconds(Time.realtimeSinceStartup - m_startRealtime); }
	}

	/// <summary>
	/// Restores the timers and the clock saved by SaveData; their calls come back when the game registers the same keys again.
	/// </summary>
	public void Init()
	{
		string json = DataSaveUtility.Instance.GetString(SaveKey);
		if (!string.IsNullOrEmpty(json))
		{
			m_timers = DataSaveUtility.Instance.Create<List<Timeobject>>(json) ?? new List<Timeobject>();
		}
		string clock = DataSaveUtility.Instance.GetString(ClockKey);
		if (!string.IsNullOrEmpty(clock))
		{
			RefreshCurrentTime(DateTime.Parse(clock, null, System.Globalization.DateTimeStyles.RoundtripKind));
		}
	}

	public void SaveData(TimerManager _manager)
	{
		DataSaveUtility.Instance.SetString(SaveKey, DataSaveUtility.Instance.ToJson(_manager.m_timers));
		DataSaveUtility.Instance.SetString(ClockKey, _manager.CurrentTime.ToString("o"));
		DataSaveUtility.Instance.SaveAllPrefs();
	}

	/// <summary>
	/// Sets the clock to the given date, never back in time.
	/// </summary>
	public void RefreshCurrentTime(DateTime _currentTime)
	{
		if (m_startTime == default(DateTime) || _currentTime > CurrentTime)
		{
			m_startTime = _currentTime;
			m_startRealtime = Time.realtimeSinceStartup;
		}
	}

	public void AdjustTimer()
	{
		Update();
	}

	/// <summary>
	/// Registers a timer of _value units under _key. An existing timer of that key keeps its time and gets the new call,
	/// unless _override asks for a new timer.
	/// </summary>
	public void RegisterTimeEvent(string _key, Timeobject.TimeOverDelegate _callback, eUnitType _unitType, float _value = 0f, bool _override = false)
	{
		Timeobject timer = GetTimer(_key);
		if (timer != null && !_override)
		{
			timer.m_timeOverDelegate = _callback;
			return;
		}
		m_timers.Remove(timer);
		double seconds = _unitType == eUnitType.HOURS ? _value * 3600.0 : _unitType == eUnitType.MINUTES ? _value * 60.0 : _value;
		m_timers.Add(new Timeobject(_key, CurrentTime, seconds, _callback));
	}

	public void RemoveTimerForKey(string _key)
	{
		Timeobject timer = GetTimer(_key);
		if (timer != null)
		{
			m_timers.Remove(timer);
			m_current = timer;
		}
	}

	public bool IsKeyExist(ref string _key)
	{
		return GetTimer(_key) != null;
	}

	public float GetTimeRemainingInSeconds(string _key)
	{
		Timeobject timer = GetTimer(_key);
		if (timer == null)
		{
			return 0f;
		}
		return Math.Max(0f, (float)(timer.EndTime - CurrentTime).TotalSeconds);
	}

	/// <summary>
	/// Calls and removes the timers that ran out and have a call.
	/// </summary>
	public void Update()
	{
		DateTime now = CurrentTime;
		for (int i = 0; i < m_timers.Count; i++)
		{
			Timeobject timer = m_timers[i];
			if (timer.m_timeOverDelegate != null && timer.EndTime <= now)
			{
				m_timers.RemoveAt(i);
				m_current = timer;
				timer.m_timeOverDelegate();
				m_current = null;
				i = -1;
			}
		}
	}

	private Timeobject GetTimer(string _key)
	{
		return m_timers.Find(t => t.m_key == _key);
	}
}

// The timer utility's namespace, which UpgradeScreen imports; TimerManager and Timeobject themselves are global.
namespace Timer
{
}
