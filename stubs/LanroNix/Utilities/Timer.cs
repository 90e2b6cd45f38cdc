// Stands in for the maker's shared library LanroNix.Utilities: ITimer and Timer, a timeout measured
// on the UTC clock.
using System;

namespace LanroNix.Utilities
{
	public interface ITimer
	{
		void Start(int timeoutInSeconds);
		bool TimeoutExceeded();
	}

	public class Timer : ITimer
	{
		private DateTime deadline = DateTime.MinValue;

		// A timer that was never started counts as timed out.
		public void Start(int timeoutInSeconds)
		{
			deadline = DateTime.UtcNow.AddSeconds(timeoutInSeconds);
		}

		public bool TimeoutExceeded()
		{
			return DateTime.UtcNow >= deadline;
		}
	}
}
