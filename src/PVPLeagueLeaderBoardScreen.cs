/*
 * Shows a PVP league leaderboard that switches between the top list and the list around the
 * player. OnEnable sets Player's shared colours, shows a loading state, refreshes the
 * remaining-time text every second, subscribes LeaderboardCallback and requests the board;
 * OnDisable unsubscribes. The callback builds both player lists and the user's row, shows the top
 * list and calls Initialize. OnToggleTopTen swaps the displayed list.
 */
using I2.Loc;
using ZalreLia.Utilities;
using RG_Async;
using System.Collections.Generic;
using System.Extension;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PVPLeagueLeaderBoardScreen : MonoBehaviour
{
	public int listCount = 10;
	public string userName;
	public string userScore;
	public string userRank;
	public Color serialColor;
	public Color textColor;
	public Color hilightColor;
	public List<Player> players = new List<Player>();
	public string title;
	public string subTitle;
	public Button toggleButton;
	public GameObject userRankingCmd;
	public GameObject messageBoard;
	public GameObject loadingStatus;
	public Sprite leagueImage;

	private bool showingUserRanking;
	public List<Player> playersTopTen = new List<Player>();
	public List<Player> playersUserRanking = new List<Player>();
	private bool hasLeagueImage { get { return leagueImage != null; } }
	string timeRemainingStr = "00:00:00";

	void OnEnable()
	{
		Player._srColor = serialColor;
		Player._nameColor = textColor;
		Player._srHIColor = Player._nameHIColor = hilightColor;

		userName = ScriptLocalization.Get("key_loading");
		userRank = userScore = string.Empty;
		loadingStatus.SetActive(true);
		InvokeRepeating("StartTimeUpdate", 0.0f, 1.0f);
		AsyncController.Instance.LeaderboardCallback += LeaderboardCallback;
		AsyncController.Instance.Currentleaguedata.GetTopNearleaderboard(10, 5, 5);
		title = AsyncController.Instance.Currentleaguedata.currentSelectedleague.name;
		leagueImage = AsyncController.Instance.Currentleaguedata.customConfigdata.GetLeagueSprite();
		subTitle = AsyncController.Instance.Currentleaguedata.customConfigdata.GetLeagueTypeName();
		AsyncController.Instance.Currentleaguedata.SendLeagueRGA("Leaders");
	}
	/// <summary>
	/// Runs only after a complete callback, when players is the top list. If the user's own entry
	/// is in it, the message board is shown; otherwise the button for viewing the user's ranking is
	/// shown.
	/// </summary>
	void Initialize()
	{
		var playerFound = players.FirstOrDefault(p => p.isPlayer);
		showingUserRanking = playerFound.isNotNull();
		if (messageBoard)
		{
			messageBoard.SetActive(showingUserRanking);
		}
		if (userRankingCmd)
		{
			userRankingCmd.SetActive(!showingUserRanking);
		}
	}
	void StartTimeUpdate()
	{
		// A positive remaining time is formatted by ToTime. Zero or less shows the localized
		// event-end text.
		double timeSpan = AsyncController.Instance.Currentleaguedata.currentSelectedleague.timeRemaining;
		timeRemainingStr = timeSpan > 0 ? timeSpan.ToTime() : ScriptLocalization.Get("Key_Event_End");
	}

	public void Share_LeagueLeaderBoardData()
	{
		var shareText = AsyncController.Instance.Currentleaguedata.currentSelectedleague.name;
	}
	public void OnSocialShareComplete(string callbackText)
	{

		ZalreLiaLogs.Log("OnSocialShareComplete Event for Leaderboard Share." + callbackText);
		// A null callback text sends no analytics event.
		if (callbackText != null)
		{
			SendShareRGA(callbackText);
		}
	}

	private void SendShareRGA(string platform)
	{
		var evt = new RGAEvent();
		evt.EventName = "PVP_leaderboard_Native_Share";
		evt.Param_0 = platform;
		ZalreLiaLogs.Log("RGA Event for Leaderboard Share." + platform);
		evt.SendEvent();
	}

	void LeaderboardCallback(RG_GameScores gamescores, string tag)
	{
		// Results for any other league are ignored, since the callback is a shared event.
		if (tag != AsyncController.Instance.Currentleaguedata.currentSelectedleague.id)
		{
			return;
		}
		loadingStatus.SetActive(false);
		// Each missing part sets userName to the error text and leaves the previous list in place.
		// Only a present you entry enables the toggle and switches the display to the top list.
		if (gamescores.isNotNull() == false)
		{
			userName = "Data Error...";
			return;
		}
		{
			var players = new List<Player>();
			if (gamescores.global != null)
			{
				foreach (var score in gamescores.global)
				{
					players.Add(new Player(score.name.ToString(), score.rank.ToString(), score.score.ToString()));
				}
				playersTopTen = players;
			}
			else
			{
				userName = "Data Error...";
			}
			if (gamescores.nearBy != null)
			{
				players = new List<Player>();
				foreach (var score in gamescores.nearBy)
				{
					players.Add(new Player(score.name.ToString(), score.rank.ToString(), score.score.ToString()));
				}
				playersUserRanking = players;
			}
			else
			{
				userName = "Data Error...";
			}
			if (gamescores.you != null)
			{
				Player.userName = userName = gamescores.you.name;

				userScore = gamescores.you.score.ToString();
				// A rank of zero or below means unranked and is displayed as "--".
				if (gamescores.you.rank <= 0)
				{
					userRank = "--";
				}
				else
				{
					userRank = gamescores.you.rank.ToString();
				}
				this.players = playersTopTen;
				toggleButton.interactable = true;
				Initialize();
			}
			else
			{
				userName = "Data Error...";
			}
		}
	}
	/// <summary>
	/// Flips the flag, then shows the nearby list when it becomes true and the top list otherwise.
	/// </summary>
	public void OnToggleTopTen()
	{
		this.players = (showingUserRanking = !showingUserRanking) ? playersUserRanking : playersTopTen;
	}
	void OnDisable()
	{
		// Pairs with the += in OnEnable, so re-enabling does not register the handler twice.
		AsyncController.Instance.LeaderboardCallback -= LeaderboardCallback;
	}
}
