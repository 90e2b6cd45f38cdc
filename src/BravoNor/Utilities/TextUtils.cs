/*
 * Formats a byte count with a 1024-based unit suffix, rounded to one decimal; for example, 1536
 * gives "1.5 KB".
 */
using System;

namespace BravoNor.Utilities
{
	public class TextUtils
	{
		public static string FormatBytes(long byteCount)
		{
			string[] suf = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };
			// Zero is handled separately because Log(0) is negative infinity.
			if (byteCount == 0)
				return "0 " + suf[0];
			
			// The absolute value picks the unit, and the sign is put back on the output.
			long bytes = Math.Abs(byteCount);
			int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024.0)));
			double num = Math.Round(bytes / Math.Pow(1024, place), 1);
			return (Math.Sign(byteCount) * num) + " " + suf[place];
		}
	}
}
