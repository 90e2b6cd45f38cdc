/*
 * Wraps a Stopwatch to give elapsed time in milliseconds or in fractional seconds.
 */
using System;
using System.Diagnostics;

namespace BravoNor.Utilities
{
	public class HighResTimerImpl : HighResTimer
	{
		/// <summary>
		/// Seconds per tick. For example, a frequency of 10,000,000 gives 1e-7, so 5,000,000 ticks
		/// equal 0.5 s.
		/// </summary>
		public static double SecondsPerTick = 1.0 / Convert.ToDouble(System.Diagnostics.Stopwatch.Frequency);
		private readonly System.Diagnostics.Stopwatch Stopwatch = new System.Diagnostics.Stopwatch();
		
		public void Start()
		{
			Stopwatch.Start();
		}

		public void Stop()
		{
			Stopwatch.Stop();
		}

		public void Reset()
		{
			Stopwatch.Reset();
		}

		public long ElapsedMilliseconds
		{
			get
			{
				return Stopwatch.ElapsedMilliseconds;
			}
		}

		public double ElapsedSeconds
		{
			get
			{
				// Uses raw ticks for finer precision than ElapsedMilliseconds.
				return Stopwatch.ElapsedTicks * SecondsPerTick;
			}
		}

	}

}
