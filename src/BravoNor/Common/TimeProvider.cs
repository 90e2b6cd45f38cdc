using System;

namespace BravoNor.Common
{
	/// <summary>
	/// Timing calls return float seconds, and the timestamp call returns a string.
	/// </summary>
	public interface TimeProvider
	{
		float GetUnscaledTime();		// Time independent of the current time scale
		float GetRealTimeSinceStartup();
		String GetCurrentTimeStampString();
	}
}
