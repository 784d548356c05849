using System;

/// <summary>
/// When to ask the player to rate the game ("Rate") or like its page ("FacebookLike"): counts the sessions since the
/// last ask and the times asked, and stops once the player did it.
/// </summary>
public class AppRatingLikeUsManager
{
	private const int SessionsBeforeAsking = 3;

	private string m_name;
	private int m_sessionCount;
	private int m_popupCount;

	/// <summary>
	/// Opens the popup that asks.
	/// </summary>
	public Action RatingSystemInvoke { set; private get; }

	public AppRatingLikeUsManager(string _name)
	{
		m_name = _name;
		m_sessionCount = DataSaveUtility.Instance.GetInt(m_name + "_SessionCount", 0);
		m_popupCount = DataSaveUtility.Instance.GetInt(m_name + "_PopupCount", 0);
	}

	public int SessionCount
	{
		get { return m_sessionCount; }
	}

	public int PopupCount
	{
		get { return m_popupCount; }
	}

	private bool IsDone
	{
		get { return DataSaveUtility.Instance.GetBool(m_name + "_DONE"); }
	}

	public void SessionStart(bool _newSession)
	{
		if (_newSession)
		{
			m_sessionCount++;
			Save();
		}
	}

	/// <summary>
	/// The player said "later": count the sessions again from now.
	/// </summary>
	public void AskedForSession()
	{
		m_sessionCount = 0;
		Save();
	}

	public void IncPopupCount()
	{
		m_popupCount++;
		Save();
	}

	public void SetAppAsRated()
	{
		DataSaveUtility.Instance.SetBool(m_name + "_DONE", true);
	}

	/// <summary>
	/// Asks (through RatingSystemInvoke) when not done yet and enough sessions passed, or always with _ignoreSessions.
	/// </summary>
	public bool ValidateConditions(bool _ignoreSessions)
	{
		if (IsDone || (!_ignoreSessions && m_sessionCount < SessionsBeforeAsking) || RatingSystemInvoke == null)
		{
			return false;
		}
		RatingSystemInvoke();
		return true;
	}

	private void Save()
	{
		DataSaveUtility.Instance.SetInt(m_name + "_SessionCount", m_sessionCount);
		DataSaveUtility.Instance.SetInt(m_name + "_PopupCount", m_popupCount);
	}
}
