// Stand-in for the RG_Async multiplayer client: the records its server keeps and hands to the game (users, logins, scores, sessions, leagues).
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace RG_Async
{
	public class RG_Login
	{
		public string userName, deviceID, FB_ID, GP_ID, FB_Email, FB_PicUrl;
	}

	public class RG_GameData
	{
		public string userName;
		internal Dictionary<string, string> m_data = new Dictionary<string, string>();

		public string GetAttribute(string _key)
		{
			string value;
			return m_data.TryGetValue(_key, out value) ? value : null;
		}
	}

	public class RG_ProfileScores
	{
		public string name, userName;
		public double rank, x1, x2, x3, x4, x5, xp, rp, hp;

		internal void Set(string _key, string _value)
		{
			double value;
			var field = typeof(RG_ProfileScores).GetField(_key);
			if (field != null && field.FieldType == typeof(double) && double.TryParse(_value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
			{
				field.SetValue(this, value);
			}
		}
	}

	public class RG_User
	{
		public string userName, name, firstName, lastName, email;
		public bool bIsBot;
		public RG_ProfileScores profileScores = new RG_ProfileScores();
		public Dictionary<string, string> existingLeagues = new Dictionary<string, string>();
		[JsonProperty("savedData")] internal Dictionary<string, string> m_savedData = new Dictionary<string, string>();

		[JsonIgnore] public RG_GameData gameData { get { return new RG_GameData { userName = userName, m_data = m_savedData }; } }

		// No picture service: no profile picture.
		public Texture2D GetPic()
		{
			return null;
		}
	}

	public class RG_Wallet
	{
		public Dictionary<string, double> currencies = new Dictionary<string, double>();

		public void AddNewCurrency(string _key, double _amount)
		{
			if (!currencies.ContainsKey(_key))
			{
				currencies[_key] = _amount;
			}
		}
	}

	public class RG_Player : RG_User
	{
		public RG_Login login = new RG_Login();
		public bool bIsGuest;
		public RG_Wallet wallet = new RG_Wallet();
		[JsonIgnore] public RG_Sessions sessions = new RG_Sessions();

		[JsonIgnore] public bool IsFBLinked { get { return !string.IsNullOrEmpty(login.FB_ID); } }
		[JsonIgnore] public string picUrl { set { login.FB_PicUrl = value; } }

		public bool IsFBLinkedWith(string _fbID)
		{
			return IsFBLinked && login.FB_ID == _fbID;
		}

		public void LoadPicture(RG_AsyncMultiplayer.RG_Login_Type _type)
		{
			Debug.Log("RG_Async: no picture to load for " + userName + " (" + _type + ")");
		}
	}

	public class RG_Session
	{
		public string from_user, to_user, leagueId, leagueName, fromCustomData, toCustomData;
		public int from_score, to_score;
		public RG_AsyncMultiplayer.RG_Result_Type result;
		[JsonProperty] internal string m_id;
		[JsonProperty] internal bool m_revenged;

		// The sides as the logged-in user sees them.
		[JsonIgnore] public RG_SessionUser UserInfo { get { return new RG_SessionUser(this, to_user == RG_AsyncMultiplayer.UserName ? to_user : from_user); } }
		[JsonIgnore] public RG_SessionUser OppnInfo { get { return new RG_SessionUser(this, to_user == RG_AsyncMultiplayer.UserName ? from_user : to_user); } }
		[JsonIgnore] public string winnerName { get { return new RG_SessionUser(this, result == RG_AsyncMultiplayer.RG_Result_Type.Win ? from_user : to_user).name; } }
		[JsonIgnore] public bool CanTakeRevenge { get { return !m_revenged && result == RG_AsyncMultiplayer.RG_Result_Type.Win && to_user == RG_AsyncMultiplayer.UserName; } }
	}

	public class RG_SessionUser
	{
		RG_Session m_session;
		public readonly string userName;

		internal RG_SessionUser(RG_Session _session, string _userName)
		{
			m_session = _session;
			userName = _userName;
		}

		public string name { get { RG_User user = RG_AsyncMultiplayer.FindUser(userName); return user != null ? user.name : userName; } }
		public bool bIsCreator { get { return userName == m_session.from_user; } }
		public string customData { get { return bIsCreator ? m_session.fromCustomData : m_session.toCustomData; } }

		public RG_User GetUser()
		{
			return RG_AsyncMultiplayer.FindUser(userName) ?? new RG_User { userName = userName, name = userName };
		}

		public Texture2D GetPic()
		{
			return null;
		}
	}

	public class RG_Sessions
	{
		public List<RG_Session> sessionList = new List<RG_Session>();
	}

	public class RG_GameScore
	{
		public string name;
		public int rank;
		public double score;
	}

	public class RG_GameScores
	{
		public List<RG_GameScore> global = new List<RG_GameScore>(), nearBy = new List<RG_GameScore>();
		public RG_GameScore you;
	}

	public class RG_LeagueConfig
	{
		public Dictionary<string, object> data = new Dictionary<string, object>();
	}

	public class RG_LeaderboardScore
	{
		public double score;
		public double? delta;
	}

	public class RG_LeaderboardConfig
	{
		public string id;
		[JsonIgnore] public RG_LeaderboardScore you;
	}

	// A league: made from a template of the leagues file, it runs from startTimeStamp to endTimeStamp (server time, unix seconds).
	public class RG_League
	{
		public string id, name, type_id;
		public long startTimeStamp, endTimeStamp;
		public double durationDays = 7;
		public List<RG_LeagueConfig> customConfigs = new List<RG_LeagueConfig>(), rewardConfigs = new List<RG_LeagueConfig>();
		public List<RG_LeaderboardConfig> leaderboardConfigs = new List<RG_LeaderboardConfig>();
		[JsonProperty] internal bool m_completed;
		[JsonProperty] internal List<string> m_rewarded = new List<string>();

		[JsonIgnore] public RG_AsyncMultiplayer.RG_LeagueStatus Status
		{
			get { return m_completed ? RG_AsyncMultiplayer.RG_LeagueStatus.Completed : RG_AsyncMultiplayer.ServerTime >= startTimeStamp ? RG_AsyncMultiplayer.RG_LeagueStatus.Started : RG_AsyncMultiplayer.RG_LeagueStatus.Upcoming; }
		}
		[JsonIgnore] public double timeRemaining { get { return Math.Max(0, endTimeStamp - RG_AsyncMultiplayer.ServerTime); } }
	}

	public class RG_Leagues
	{
		public List<RG_League> leagueList = new List<RG_League>();
	}

	public class RG_LeagueRewardYou
	{
		public bool DidPlayed;
		public int rank;
	}

	public class RG_LeagueRewardData
	{
		public RG_League league;
		public RG_LeagueRewardYou you = new RG_LeagueRewardYou();
		public bool bIsRewarded;
	}

	public static class RG_ServerLayer
	{
		public static bool IsSandbox { get { return false; } }
	}

	public static class RG_ExternDeclarations
	{
		public enum LogType { Log, Error }

		public static void NativeLog(string _message, LogType _type)
		{
			Debug.Log("RG_Async native: " + _message);
		}
	}
}
