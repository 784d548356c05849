using UnityEngine;

/// <summary>
/// A row of the league leaderboard; the signed-in player's row is highlighted.
/// </summary>
public class Player
{
	public static Color _srColor;
	public static Color _nameColor;
	public static Color _srHIColor;
	public static Color _nameHIColor;
	public static string userName;

	private string m_name;
	private string m_rank;
	private string m_score;

	public Player(string _name, string _rank, string _score)
	{
		m_name = _name;
		m_rank = _rank;
		m_score = _score;
	}

	public bool isPlayer
	{
		get { return m_name == userName; }
	}
}
