/*
 * Converts between the current UTC time and whole seconds since a fixed epoch date.
 */
using System;

namespace IxlaRia
{
	public class TimeHelper
	{
		public static long GetUtcNowUnixTimeInSeconds()
		{
			// The cast truncates, so 90.7 elapsed seconds become 90.
			return (long)DateTime.UtcNow.Subtract(new DateTime(0x7b2, 1, 1)).TotalSeconds;
		}
		public static DateTime GetUtcNowFromUnixTimestamp(long timestamp)
		{
			return new DateTime(0x7b2, 1, 1).AddSeconds((double)timestamp);
		}
	}
}
