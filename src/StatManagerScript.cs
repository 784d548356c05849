using System.Collections.Generic;

/// <summary>
/// Keeps the stats of the mission being played (kills, shots fired, units at points ...), by name.
/// </summary>
public static class StatManagerScript
{
	private static Dictionary<string, float> m_stats = new Dictionary<string, float>();

	public static float GetStat(string _stat)
	{
		float value;
		return m_stats.TryGetValue(_stat, out value) ? value : 0f;
	}

	public static float GetStat(StatsKey _stat)
	{
		return GetStat(_stat.ToString());
	}

	public static void SetStat(string _stat, float _value)
	{
		m_stats[_stat] = _value;
	}
}
