using System;
using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Time texts for timers.
	/// </summary>
	public static class StringOperations
	{
		/// <summary>
		/// Seconds as hh:mm:ss (_format 0) or with units, 1h 05m / 4m 10s (any other _format).
		/// </summary>
		public static string ConvertToTimeString(this float _seconds, int _format = 0)
		{
			TimeSpan span = TimeSpan.FromSeconds(Math.Max(0f, _seconds));
			int hours = (int)span.TotalHours;
			if (_format == 0)
			{
				return string.Format("{0:00}:{1:00}:{2:00}", hours, span.Minutes, span.Seconds);
			}
			return hours > 0 ? string.Format("{0}h {1:00}m", hours, span.Minutes) : string.Format("{0}m {1:00}s", span.Minutes, span.Seconds);
		}
	}
}
