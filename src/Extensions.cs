using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Number and time texts for the UI, and a random pick from a list.
/// </summary>
public static class Extensions
{
	private static System.Random m_random = new System.Random();

	/// <summary>
	/// A number shortened with its unit: 950, 1.5K, 2.25M, 3B (_decimals digits after the point at most).
	/// </summary>
	public static string ToUnit(this float _value, float _decimals = 1f)
	{
		string format = "0." + new string('#', (int)_decimals);
		float abs = Math.Abs(_value);
		if (abs >= 1000000000f)
		{
			return (_value / 1000000000f).ToString(format) + "B";
		}
		if (abs >= 1000000f)
		{
			return (_value / 1000000f).ToString(format) + "M";
		}
		if (abs >= 1000f)
		{
			return (_value / 1000f).ToString(format) + "K";
		}
		return _value.ToString(format);
	}

	public static string ToUnit(this int _value, float _decimals = 1f)
	{
		return ((float)_value).ToUnit(_decimals);
	}

	public static string ToFormat(this int _value, string _format)
	{
		return string.Format(_format, _value);
	}

	/// <summary>
	/// Seconds as hh:mm:ss, with the days in front when there are any.
	/// </summary>
	public static string ToTime(this double _seconds)
	{
		TimeSpan span = TimeSpan.FromSeconds(Math.Max(0.0, _seconds));
		string time = string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
		return span.Days > 0 ? span.Days + "d " + time : time;
	}

	public static T Random<T>(this IEnumerable<T> _items)
	{
		List<T> list = _items.ToList();
		return list[m_random.Next(list.Count)];
	}
}
