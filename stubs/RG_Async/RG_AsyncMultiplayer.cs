// Stand-in for the RG_Async multiplayer backend: an in-process server that keeps users, saved data, scores, sessions and leagues in memory and in a JSON file under persistentDataPath, and answers each request by its events on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace RG_Async
{
	public class RG_AsyncMultiplayer : MonoBehaviour
	{
		public enum RG_Login_Type { None, Guest, UserName, Facebook, Google }
		public enum RG_Result_Type { Win, Loss }
		public enum RG_Role_Type { Normal, Test, Guest }
		public enum RG_LeagueStatus { Upcoming, Started, Completed }

		public static event Action<int, string, string> OnNetworkFailureEvent, OnServerErrorEvent, OnAsyncFailedEvent, OnCreateLoginFailureEvent, OnUpdateUserNameFailureEvent,
			OnLoginFailureEvent, OnSearchProfilesFailureEvent, OnGetMyGameScoreFailureEvent, OnLinkAccountFailureEvent, OnGetUsersFailureEvent, OnGetSessionsFailureEvent,
			OnSendSessionFailureEvent, OnGetProfileFailureEvent, OnOpponentSelectedFailureEvent, OnUpdatePlayerSavedDataFailureEvent, OnGetUserSavedDataFailureEvent,
			OnGetRunningLeaguesFailureEvent, OnGetFutureLeaguesFailureEvent, OnGetNearByGameScoresFailureEvent, OnGetProfileScoresFailureEvent, OnUpdateProfileScoresFailureEvent;
		public static event Action<string> OnNetworkSuccessEvent;
		public static event Action<string, string> OnUserLockedEvent, OnServerUnderMaintenanceEvent, OnUpdateUserNameSuccessEvent;
		public static event Action<double, string> OnAsyncSuccessEvent;
		public static event Action<RG_Player, string> OnCreateLoginSuccessEvent, OnLoginSuccessEvent;
		public static event Action<List<RG_Login>, string> OnSearchProfilesSuccessEvent;
		public static event Action<RG_GameScore, string> OnGetMyGameScoreSuccessEvent;
		public static event Action<RG_Login_Type, string> OnLinkAccountSuccessEvent;
		public static event Action<List<RG_User>, string> OnGetUsersSuccessEvent;
		public static event Action<RG_Sessions, List<RG_Session>, string> OnGetSessionsSuccessEvent;
		public static event Action<RG_Session, int, string> OnSendSessionSuccessEvent;
		public static event Action<RG_User, string> OnGetProfileSuccessEvent;
		public static event Action<RG_Session, RG_User, string> OnOpponentSelectedSuccessEvent;
		public static event Action<RG_User, Dictionary<string, object>, string> OnUpdatePlayerSavedDataSuccessEvent, OnGetUserSavedDataSuccessEvent;
		public static event Action<RG_Leagues, List<RG_League>, string> OnGetRunningLeaguesSuccessEvent, OnLeaguesUpcomingEvent, OnGetFutureLeaguesSuccessEvent, OnLeaguesStartedEvent, OnLeaguesCompletedEvent;
		public static event Action<RG_League, RG_LeagueStatus, RG_LeagueStatus, string> OnLeagueStatusChangedEvent;
		public static event Action<List<RG_LeagueRewardData>> OnCanProcessLeagueRewards;
		public static event Action<RG_GameScores, string> OnGetNearByGameScoresSuccessEvent;
		public static event Action<RG_ProfileScores, string> OnGetProfileScoresSuccessEvent, OnUpdateProfileScoresSuccessEvent;

		// What the server keeps, saved whole after each change.
		class Store
		{
			public List<RG_Player> users = new List<RG_Player>();
			public List<RG_Session> sessions = new List<RG_Session>();
			public List<RG_League> leagues = new List<RG_League>();
			public Dictionary<string, Dictionary<string, double>> scores = new Dictionary<string, Dictionary<string, double>>();
		}

		const string c_serverFile = "rg_async_server.json", c_loginKey = "RG_ASYNC_LOGIN", c_loginTypeKey = "RG_ASYNC_LOGIN_TYPE";
		static Store s_store = new Store();
		static string s_storeFile;
		static readonly DateTime s_startUtc = DateTime.UtcNow;
		Coroutine m_networkCheck, m_polling;

		public static RG_AsyncMultiplayer Instance { get; private set; }
		public RG_Player CurrentPlayer { get; private set; }
		public RG_League CurrentLeague { get; private set; }
		public bool IsNewProfile { get; private set; }
		public bool IsUserLoggedIn { get { return CurrentPlayer != null; } }

		// This machine's id, the same for every run and data folder.
		public static string DeviceID
		{
			get
			{
				byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return BitConverter.ToString(hash, 0, 8).Replace("-", string.Empty).ToLowerInvariant();
			}
		}
		public static string UserName { get { return PlayerPrefs.GetString(c_loginKey, string.Empty); } }
		public static RG_Login_Type LoginType { get { return (RG_Login_Type)PlayerPrefs.GetInt(c_loginTypeKey, (int)RG_Login_Type.UserName); } }
		public static bool IsLoginCreated { get { return !string.IsNullOrEmpty(UserName); } }
		// Server clock: the wall clock at start, moved on by game time.
		internal static long ServerTime { get { return ConvertToUnixTimestamp(s_startUtc.AddSeconds(Time.time)); } }
		static string ServerFile { get { return Path.Combine(Application.persistentDataPath, c_serverFile); } }

		public static void Init()
		{
			if (Instance == null)
			{
				GameObject runner = new GameObject("RG_AsyncMultiplayer");
				DontDestroyOnLoad(runner);
				Instance = runner.AddComponent<RG_AsyncMultiplayer>();
			}
			if (s_storeFile != ServerFile)
			{
				s_storeFile = ServerFile;
				s_store = File.Exists(ServerFile) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(ServerFile)) : new Store();
				// The server's own players (bots such as the tutorial's rival), from the ServerBots data file.
				foreach (RG_Player bot in ZalreLia.SdkData.Json<List<RG_Player>>("ServerBots.json").Where(b => FindUser(b.userName) == null))
				{
					bot.bIsBot = true;
					bot.login.userName = bot.userName;
					s_store.users.Add(bot);
				}
			}
			Instance.Answer("Init", () => Raise(OnAsyncSuccessEvent, (double)ServerTime, "Init"));
		}

		public static long ConvertToUnixTimestamp(DateTime _date)
		{
			return (long)(_date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
		}

		public static string GetUniqueID()
		{
			return "Guest" + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		public static string GetName(string _userName, string _firstName, string _lastName, string _email)
		{
			string name = ((_firstName ?? string.Empty) + " " + (_lastName ?? string.Empty)).Trim();
			return name.Length > 0 ? name : _userName;
		}

		internal static RG_Player FindUser(string _userName)
		{
			return s_store.users.Find(u => u.userName == _userName);
		}

		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(ServerFile, JsonConvert.SerializeObject(s_store, Formatting.Indented));
		}

		static void Raise<A, B>(Action<A, B> _event, A _a, B _b)
		{
			if (_event != null)
			{
				_event(_a, _b);
			}
		}

		static void Fail(Action<int, string, string> _event, string _error, string _tag)
		{
			if (_event != null)
			{
				_event(-1, _error, _tag);
			}
		}

		// Every request answers on a later frame; with GAME_SERVER_OFFLINE=1 the device is online but the server is not: it answers the server error instead.
		void Answer(string _request, Action _answer)
		{
			if (Environment.GetEnvironmentVariable("GAME_SERVER_OFFLINE") == "1")
			{
				Debug.Log("RG_Async: " + _request + ": server unreachable");
				_answer = () => Fail(OnServerErrorEvent, "E_SERVER_UNREACHABLE", _request);
			}
			StartCoroutine(NextFrame(_answer));
		}

		static IEnumerator NextFrame(Action _action)
		{
			yield return null;
			_action();
		}

		void LogIn(RG_Player _player, bool _isNew)
		{
			CurrentPlayer = _player;
			IsNewProfile = _isNew;
			SaveLogin(_player.userName);
			_player.sessions = SessionsOf(_player.userName, 20);
		}

		public void SaveLogin(string _userName)
		{
			PlayerPrefs.SetString(c_loginKey, _userName);
			PlayerPrefs.SetInt(c_loginTypeKey, (int)RG_Login_Type.UserName);
			PlayerPrefs.Save();
		}

		public void Logout()
		{
			CurrentPlayer = null;
			CurrentLeague = null;
		}

		public void CreateLogin(string _userName, RG_Login_Type _type, Hashtable _userData, RG_GameData _gameData, string _parentUserName, string _tag, List<string> _roles)
		{
			Answer("CreateLogin", () =>
			{
				if (string.IsNullOrEmpty(_userName) || FindUser(_userName) != null)
				{
					Fail(OnCreateLoginFailureEvent, string.IsNullOrEmpty(_userName) ? "E_INVALID_USERNAME" : "E_PROFILE_EXISTS", _tag);
					return;
				}
				RG_Player player = new RG_Player { userName = _userName, firstName = _userData["firstName"] as string, lastName = _userData["lastName"] as string, email = _userData["Email"] as string };
				player.name = GetName(_userName, player.firstName, player.lastName, player.email);
				player.bIsGuest = _roles != null && _roles.Contains(RG_Role_Type.Guest.ToString());
				player.login.userName = _userName;
				player.login.deviceID = DeviceID;
				player.profileScores.userName = _userName;
				player.profileScores.name = player.name;
				s_store.users.Add(player);
				Save();
				LogIn(player, true);
				Raise(OnCreateLoginSuccessEvent, player, _tag);
				Raise(OnLoginSuccessEvent, player, _tag);
			});
		}

		public void Login(string _userName, RG_Login_Type _type, string _tag = null)
		{
			Answer("Login", () =>
			{
				RG_Player player = FindUser(_userName);
				if (player == null)
				{
					Fail(OnLoginFailureEvent, "E_NO_PROFILE", _tag);
					return;
				}
				LogIn(player, false);
				Raise(OnLoginSuccessEvent, player, _tag);
			});
		}

		public void SeachProfiles(Dictionary<string, string> _search)
		{
			Answer("SearchProfiles", () =>
			{
				List<RG_Login> found = s_store.users.Select(u => u.login).Where(l => _search.All(kv => kv.Value == (kv.Key == "device_id" ? l.deviceID : kv.Key == "fbid" ? l.FB_ID : l.userName))).ToList();
				Raise(OnSearchProfilesSuccessEvent, found, "SearchProfiles");
			});
		}

		public void UpdateDeviceID(string _deviceID, string _userName, RG_Login_Type _type)
		{
			Answer("UpdateDeviceID", () =>
			{
				RG_Player player = FindUser(_userName);
				if (player != null)
				{
					player.login.deviceID = _deviceID;
					Save();
				}
			});
		}

		public void RegisterDeviceToken(string _token)
		{
			Debug.Log("RG_Async: device token registered");
		}

		public void UpdateProfile(Dictionary<string, string> _profile)
		{
			Answer("UpdateProfile", () =>
			{
				RG_Player player = CurrentPlayer;
				if (player == null)
				{
					return;
				}
				string value;
				if (_profile.TryGetValue("firstName", out value)) player.firstName = value;
				if (_profile.TryGetValue("lastName", out value)) player.lastName = value;
				if (_profile.TryGetValue("FB_PicUrl", out value)) player.login.FB_PicUrl = value;
				if (_profile.TryGetValue("FB_Email", out value)) player.login.FB_Email = value;
				if (_profile.TryGetValue("device_id", out value)) player.login.deviceID = value;
				player.name = GetName(player.userName, player.firstName, player.lastName, player.email);
				Save();
			});
		}

		public void UpdateUserName(string _newUserName, string _tag)
		{
			Answer("UpdateUserName", () =>
			{
				RG_Player player = CurrentPlayer;
				if (player == null || string.IsNullOrEmpty(_newUserName) || (_newUserName != player.userName && FindUser(_newUserName) != null))
				{
					Fail(OnUpdateUserNameFailureEvent, player != null && !string.IsNullOrEmpty(_newUserName) ? "E_PROFILE_EXISTS" : "E_INVALID_USERNAME", _tag);
					return;
				}
				string old = player.userName;
				foreach (RG_Session session in s_store.sessions)
				{
					if (session.from_user == old) session.from_user = _newUserName;
					if (session.to_user == old) session.to_user = _newUserName;
				}
				foreach (Dictionary<string, double> board in s_store.scores.Values.Where(b => b.ContainsKey(old)))
				{
					board[_newUserName] = board[old];
					board.Remove(old);
				}
				player.userName = player.login.userName = player.profileScores.userName = _newUserName;
				player.name = player.profileScores.name = GetName(_newUserName, player.firstName, player.lastName, player.email);
				player.bIsGuest = false;
				SaveLogin(_newUserName);
				Save();
				Raise(OnUpdateUserNameSuccessEvent, _newUserName, _tag);
			});
		}

		public void LinkFBAccount(string _fbID, string _email, string _picUrl, string _tag = null)
		{
			Link(RG_Login_Type.Facebook, _fbID, _email, _picUrl, _tag);
		}

		public void LinkGPAccount(string _gpID, string _email, string _picUrl, string _tag = null)
		{
			Link(RG_Login_Type.Google, _gpID, _email, _picUrl, _tag);
		}

		void Link(RG_Login_Type _type, string _id, string _email, string _picUrl, string _tag)
		{
			Answer("LinkAccount", () =>
			{
				bool taken = s_store.users.Exists(u => u != CurrentPlayer && (_type == RG_Login_Type.Facebook ? u.login.FB_ID : u.login.GP_ID) == _id);
				if (CurrentPlayer == null || string.IsNullOrEmpty(_id) || taken)
				{
					Fail(OnLinkAccountFailureEvent, taken ? "E_ACCOUNT_LINKED" : "E_INVALID_ACCOUNT", _tag);
					return;
				}
				if (_type == RG_Login_Type.Facebook)
				{
					CurrentPlayer.login.FB_ID = _id;
					CurrentPlayer.login.FB_Email = _email;
					CurrentPlayer.login.FB_PicUrl = _picUrl;
				}
				else
				{
					CurrentPlayer.login.GP_ID = _id;
				}
				Save();
				Raise(OnLinkAccountSuccessEvent, _type, _tag);
			});
		}

		public void CreditWallet(string _userName, Dictionary<string, double> _currencies)
		{
			Answer("CreditWallet", () =>
			{
				RG_Player player = FindUser(_userName);
				if (player != null)
				{
					player.wallet.currencies = new Dictionary<string, double>(_currencies);
					Save();
				}
			});
		}

		public void UpdatePlayerSavedData(Dictionary<string, string> _data, string _tag)
		{
			Answer("UpdatePlayerSavedData", () =>
			{
				if (CurrentPlayer == null)
				{
					Fail(OnUpdatePlayerSavedDataFailureEvent, "E_NOT_LOGGED_IN", _tag);
					return;
				}
				foreach (KeyValuePair<string, string> kv in _data)
				{
					CurrentPlayer.m_savedData[kv.Key] = kv.Value;
				}
				Save();
				OnUpdatePlayerSavedDataSuccessEvent?.Invoke(CurrentPlayer, _data.ToDictionary(kv => kv.Key, kv => (object)kv.Value), _tag);
			});
		}

		public void GetUserSavedData()
		{
			GetUserSavedData(CurrentPlayer != null ? CurrentPlayer.userName : UserName, null, string.Empty);
		}

		// A user unknown to the server answers the "no saved data" failure (-130001).
		public void GetUserSavedData(string _userName, List<string> _keys, string _tag)
		{
			Answer("GetUserSavedData", () =>
			{
				RG_Player player = FindUser(_userName);
				if (player == null)
				{
					OnGetUserSavedDataFailureEvent?.Invoke(-130001, "E_NO_SAVED_DATA", _tag);
					return;
				}
				OnGetUserSavedDataSuccessEvent?.Invoke(player, player.m_savedData.ToDictionary(kv => kv.Key, kv => (object)kv.Value), _tag);
			});
		}

		public void GetProfileScores(string _userName, string _tag)
		{
			Answer("GetProfileScores", () =>
			{
				RG_Player player = FindUser(_userName);
				if (player == null)
				{
					Fail(OnGetProfileScoresFailureEvent, "E_NO_PROFILE", _tag);
					return;
				}
				Raise(OnGetProfileScoresSuccessEvent, player.profileScores, _tag);
			});
		}

		public void UpdateProfileScores(string _userName, Dictionary<string, string> _scores, string _tag = null)
		{
			Answer("UpdateProfileScores", () =>
			{
				RG_Player player = FindUser(_userName);
				if (player == null)
				{
					Fail(OnUpdateProfileScoresFailureEvent, "E_NO_PROFILE", _tag);
					return;
				}
				foreach (KeyValuePair<string, string> kv in _scores)
				{
					player.profileScores.Set(kv.Key, kv.Value);
				}
				Save();
				Raise(OnUpdateProfileScoresSuccessEvent, player.profileScores, _tag);
			});
		}

		// Match making: the other stored users that have saved game data.
		public void GetUsers(int _limit)
		{
			Answer("GetUsers", () =>
			{
				List<RG_User> users = s_store.users.Where(u => u != CurrentPlayer && u.m_savedData.Count > 0).Take(_limit).Cast<RG_User>().ToList();
				Raise(OnGetUsersSuccessEvent, users, "GetUsers");
			});
		}

		public void SelectOpponent(string _userName, RG_League _league, string _tag)
		{
			Answer("SelectOpponent", () =>
			{
				RG_Player opponent = FindUser(_userName);
				if (opponent == null || CurrentPlayer == null)
				{
					Fail(OnOpponentSelectedFailureEvent, "E_NO_PROFILE", _tag);
					return;
				}
				RG_Session session = new RG_Session { m_id = Guid.NewGuid().ToString("N"), from_user = CurrentPlayer.userName, to_user = opponent.userName, leagueId = _league != null ? _league.id : null, leagueName = _league != null ? _league.name : null };
				OnOpponentSelectedSuccessEvent?.Invoke(session, opponent, _tag ?? string.Empty);
			});
		}

		public void TakeRevenge(RG_Session _session, string _tag)
		{
			Answer("TakeRevenge", () =>
			{
				RG_Player opponent = FindUser(_session.from_user);
				if (opponent == null || CurrentPlayer == null || !_session.CanTakeRevenge)
				{
					Fail(OnOpponentSelectedFailureEvent, "E_NO_REVENGE", _tag);
					return;
				}
				_session.m_revenged = true;
				Save();
				RG_Session session = new RG_Session { m_id = Guid.NewGuid().ToString("N"), from_user = CurrentPlayer.userName, to_user = opponent.userName, leagueId = _session.leagueId, leagueName = _session.leagueName };
				OnOpponentSelectedSuccessEvent?.Invoke(session, opponent, _tag);
			});
		}

		// Keeps the played session; its scores go to the league's leaderboard.
		public void SendSession(RG_Session _session, string _tag)
		{
			Answer("SendSession", () =>
			{
				if (!s_store.sessions.Contains(_session))
				{
					s_store.sessions.Add(_session);
				}
				RG_League league = s_store.leagues.Find(l => l.id == _session.leagueId);
				if (league != null && league.leaderboardConfigs.Count > 0)
				{
					AddScore(league.leaderboardConfigs[0].id, _session.from_user, _session.from_score);
					if (_session.to_score != 0)
					{
						AddScore(league.leaderboardConfigs[0].id, _session.to_user, _session.to_score);
					}
				}
				Save();
				OnSendSessionSuccessEvent?.Invoke(_session, s_store.sessions.Count, _tag);
			});
		}

		static void AddScore(string _board, string _userName, double _score)
		{
			if (!s_store.scores.ContainsKey(_board))
			{
				s_store.scores[_board] = new Dictionary<string, double>();
			}
			double score;
			s_store.scores[_board].TryGetValue(_userName, out score);
			s_store.scores[_board][_userName] = Math.Max(0, score + _score);
		}

		static RG_Sessions SessionsOf(string _userName, int _count)
		{
			return new RG_Sessions { sessionList = s_store.sessions.Where(s => s.from_user == _userName || s.to_user == _userName).Reverse().Take(_count).ToList() };
		}

		public void GetSessions(int _count)
		{
			Answer("GetSessions", () =>
			{
				if (CurrentPlayer == null)
				{
					Fail(OnGetSessionsFailureEvent, "E_NOT_LOGGED_IN", "GetSessions");
					return;
				}
				CurrentPlayer.sessions = SessionsOf(CurrentPlayer.userName, _count);
				OnGetSessionsSuccessEvent?.Invoke(CurrentPlayer.sessions, CurrentPlayer.sessions.sessionList, "GetSessions");
			});
		}

		// Leaderboard: the best scores, the ones around the user's rank, and the user's own.
		public void GetNearByGameScores(string _board, int _count, int _higher, int _lower, string _tag)
		{
			Answer("GetNearByGameScores", () =>
			{
				List<RG_GameScore> ranked = Ranked(_board);
				int mine = ranked.FindIndex(s => CurrentPlayer != null && s.name == CurrentPlayer.name);
				RG_GameScores scores = new RG_GameScores { global = ranked.Take(_count).ToList() };
				scores.you = mine >= 0 ? ranked[mine] : new RG_GameScore { name = CurrentPlayer != null ? CurrentPlayer.name : UserName };
				scores.nearBy = mine >= 0 ? ranked.Skip(Math.Max(0, mine - _higher)).Take(Math.Min(mine, _higher) + 1 + _lower).ToList() : new List<RG_GameScore>();
				Raise(OnGetNearByGameScoresSuccessEvent, scores, _tag);
			});
		}

		public void GetMyGameScores(string _board, string _tag)
		{
			Answer("GetMyGameScores", () =>
			{
				RG_GameScore mine = Ranked(_board).Find(s => CurrentPlayer != null && s.name == CurrentPlayer.name);
				Raise(OnGetMyGameScoreSuccessEvent, mine ?? new RG_GameScore { name = CurrentPlayer != null ? CurrentPlayer.name : UserName }, _tag);
			});
		}

		static List<RG_GameScore> Ranked(string _board)
		{
			Dictionary<string, double> board;
			if (_board == null || !s_store.scores.TryGetValue(_board, out board))
			{
				return new List<RG_GameScore>();
			}
			int rank = 0;
			return board.OrderByDescending(kv => kv.Value).Select(kv => new RG_GameScore { name = FindUser(kv.Key) != null ? FindUser(kv.Key).name : kv.Key, score = kv.Value, rank = ++rank }).ToList();
		}

		public void SelectLeague(RG_League _league)
		{
			CurrentLeague = _league;
			if (_league != null && CurrentPlayer != null)
			{
				CurrentPlayer.existingLeagues[_league.type_id] = _league.id;
				Save();
			}
		}

		public void GetRunningLeagues_RG()
		{
			Answer("GetRunningLeagues", () =>
			{
				List<RG_League> started;
				UpdateLeagues(out started);
				List<RG_League> running = s_store.leagues.Where(l => l.Status == RG_LeagueStatus.Started).ToList();
				OnGetRunningLeaguesSuccessEvent?.Invoke(new RG_Leagues { leagueList = running }, running, "GetRunningLeagues");
			});
		}

		// Ends the leagues whose time is over (telling the player of their rewards) and starts a league from each template of the leagues file that has none running.
		void UpdateLeagues(out List<RG_League> _started)
		{
			long now = ServerTime;
			List<RG_League> completed = s_store.leagues.Where(l => !l.m_completed && l.endTimeStamp <= now).ToList();
			completed.ForEach(l => l.m_completed = true);
			_started = new List<RG_League>();
			string file = ZalreLia.SdkData.Read("Leagues");
			foreach (RG_League league in JsonConvert.DeserializeObject<List<RG_League>>(file ?? "[]"))
			{
				if (!s_store.leagues.Exists(l => l.type_id == league.type_id && !l.m_completed))
				{
					league.id = league.type_id + "_" + now;
					league.startTimeStamp = now;
					league.endTimeStamp = now + (long)(league.durationDays * 86400);
					league.leaderboardConfigs = new List<RG_LeaderboardConfig> { new RG_LeaderboardConfig { id = league.id + "_leaderboard" } };
					s_store.leagues.Add(league);
					_started.Add(league);
				}
			}
			List<RG_LeagueRewardData> rewards = new List<RG_LeagueRewardData>();
			foreach (RG_League league in s_store.leagues)
			{
				foreach (RG_LeaderboardConfig board in league.leaderboardConfigs)
				{
					RG_GameScore mine = Ranked(board.id).Find(s => CurrentPlayer != null && s.name == CurrentPlayer.name);
					board.you = new RG_LeaderboardScore { score = mine != null ? mine.score : 0, delta = mine != null ? mine.score : (double?)null };
				}
				if (league.m_completed && CurrentPlayer != null && !league.m_rewarded.Contains(CurrentPlayer.userName) && league.leaderboardConfigs.Count > 0)
				{
					RG_GameScore mine = Ranked(league.leaderboardConfigs[0].id).Find(s => s.name == CurrentPlayer.name);
					league.m_rewarded.Add(CurrentPlayer.userName);
					rewards.Add(new RG_LeagueRewardData { league = league, you = new RG_LeagueRewardYou { DidPlayed = mine != null, rank = mine != null ? mine.rank : 0 } });
				}
			}
			Save();
			foreach (RG_League league in completed)
			{
				OnLeagueStatusChangedEvent?.Invoke(league, RG_LeagueStatus.Started, RG_LeagueStatus.Completed, "LeagueStatus");
			}
			if (completed.Count > 0)
			{
				OnLeaguesCompletedEvent?.Invoke(new RG_Leagues { leagueList = completed }, completed, "LeaguesCompleted");
			}
			if (rewards.Count > 0 && OnCanProcessLeagueRewards != null)
			{
				OnCanProcessLeagueRewards(rewards);
			}
		}

		public void StartAutoNetworkCheck(int _seconds)
		{
			StopAutoNetworkCheck();
			m_networkCheck = StartCoroutine(Every(_seconds, () => Answer("NetworkCheck", () => OnNetworkSuccessEvent?.Invoke("NetworkCheck"))));
		}

		public void StopAutoNetworkCheck()
		{
			if (m_networkCheck != null)
			{
				StopCoroutine(m_networkCheck);
				m_networkCheck = null;
			}
		}

		// Polls the server's notices: leagues that start or end.
		public void StartPollingNotifications(int _seconds, Action _callback)
		{
			if (m_polling != null)
			{
				StopCoroutine(m_polling);
			}
			m_polling = StartCoroutine(Every(_seconds, () => Answer("PollNotifications", () =>
			{
				List<RG_League> started;
				UpdateLeagues(out started);
				if (started.Count > 0)
				{
					OnLeaguesStartedEvent?.Invoke(new RG_Leagues { leagueList = started }, started, "LeaguesStarted");
				}
				if (_callback != null)
				{
					_callback();
				}
			})));
		}

		static IEnumerator Every(int _seconds, Action _action)
		{
			while (true)
			{
				yield return new WaitForSeconds(Math.Max(1, _seconds));
				_action();
			}
		}
	}
}
