/*
 * Converts between DateTime and Unix epoch seconds or milliseconds, and clamps a date to a range.
 * Outgoing conversions go through UTC, and incoming ones return UTC DateTimes.
 */
using System;

namespace BravoNor.Engine.Utilities
{
	public static class DateTimeUtils
	{
		public static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// ToUniversalTime treats Kind Unspecified as local time, so unmarked dates shift by the
		/// local offset.
		/// </summary>
		public static double ToEpochTimeSeconds(this DateTime date)
		{
			return (date.ToUniversalTime() - Epoch).TotalSeconds;
		}

		public static long ToEpochTimeSecondsInt64(this DateTime date)
		{
			// The cast truncates toward zero: 1.9 s gives 1, and a time 1.5 s before the epoch
			// gives -1.
			return (long)(date.ToUniversalTime() - Epoch).TotalSeconds;
		}

		public static DateTime UnixTimestampInMillisToDateTime(this long millisecondsSinceEpoch)
		{
			// The result keeps Epoch's UTC kind.
			return Epoch.AddMilliseconds(millisecondsSinceEpoch);
		}
		public static DateTime UnixTimestampInSecondsToDateTime(this long secondsSinceEpoch)
		{
			return Epoch.AddSeconds(secondsSinceEpoch);
		}
		public static double ToEpochTimeMillis(this DateTime date)
		{
			return (date.ToUniversalTime() - Epoch).TotalMilliseconds;
		}	
		public static long ToEpochTimeMillisInt64(this DateTime date)
		{
			return (long)(date.ToUniversalTime() - Epoch).TotalMilliseconds;
		}

		/// <summary>
		/// Assumes min &lt;= max; otherwise a date below min returns min even when min exceeds max.
		/// </summary>
		public static DateTime Clamp(DateTime date, DateTime min, DateTime max)
		{
			if (date < min)
				return min;

			if (date > max)
				return max;

			return date;
		}
	}
}
