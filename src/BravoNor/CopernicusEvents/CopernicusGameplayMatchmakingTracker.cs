/*
 * Measures how long matchmaking takes. BeginTracking snapshots the injected stopwatch. EndTracking
 * stores the elapsed time in TimeToMatch, and Init subscribes it to the matchmaking-complete
 * signal, so the measurement ends when that signal fires. CancelTracking only clears the flag, so
 * TimeToMatch keeps the null that BeginTracking set.
 */
using BravoNor.Engine;
using BravoNor.Matchmaking;
using UnityEngine;

namespace BravoNor.CopernicusEvents
{
	public class CopernicusGameplayMatchmakingTracker
	{
		[Inject]
		public ChannelLogger Logger { private get; set; }

		[Inject]
		public Utilities.Stopwatch Stopwatch { private get; set; }
        
		[Inject]
		public MatchmakingCompleteSignal MatchmakingCompleteSignal { private get; set; }

        private bool IsTracking = false;

		public float? TimeToMatch;

		[PostConstruct]
		public void Init()
		{
			MatchmakingCompleteSignal.AddListener(EndTracking);
		}

		public virtual void BeginTracking()
		{
			// A second begin is only logged, not rejected: it restarts the stopwatch and discards
			// the earlier start.
			if(IsTracking)
			{
				Logger.LogError("METRICS", "You started tracking while you're already tracking.");
			}

			IsTracking = true;
			// Reset to null so a cancelled or still running search exposes no earlier result.
			TimeToMatch = null;
			Stopwatch.SnapshotTime();
		}

		public virtual void EndTracking()
		{
			// An end with no begin is logged and returns early, leaving TimeToMatch unchanged.
			if (!IsTracking)
			{
				Logger.LogError("METRICS", "You stopped tracking when you weren't tracking.");
				return;
			}

			IsTracking = false;
			TimeToMatch = Stopwatch.GetElapsedTime();
		}

		public virtual void CancelTracking()
		{
			IsTracking = false;
		}
	}
}
