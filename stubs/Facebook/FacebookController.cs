// Stand-in for the studio's Facebook wrapper: never signed in, a login answers cancelled, app events go to the log.
using System;
using UnityEngine;

public class FacebookController
{
	public static readonly FacebookController Instance = new FacebookController();
	public string m_UserID, m_Username, m_FirstName, m_LastName, m_Email, m_ProfilePictureURL;

	public void FBInit()
	{
		Debug.Log("Facebook: initialised, not signed in");
	}

	public bool IsUserLoggedIn()
	{
		return false;
	}

	public string DisplayName()
	{
		return m_Username;
	}

	public void Login(Action<bool> callback)
	{
		Debug.Log("Facebook: login cancelled");
		if (callback != null)
		{
			callback(false);
		}
	}

	public void Logout()
	{
		Debug.Log("Facebook: logout");
	}

	public void LogAppLaunched()
	{
		Debug.Log("Facebook event: app launched");
	}

	public void LogAchievedLevelEvent(int level)
	{
		Debug.Log("Facebook event: achieved level " + level);
	}

	public void LogInitiatedCheckoutEvent(string id, string currency, int num_items, bool paymentinfo_avail, string curCode, double value)
	{
		Debug.Log("Facebook event: initiated checkout " + id + " x" + num_items + " " + value + " " + curCode + " (" + currency + ")");
	}
}
