/*
 * Unity component that counts down a turn in real-time milliseconds and dispatches OnComplete with
 * its parameters when time runs out. Start fixes an end time and runs a coroutine that polls each
 * frame. Pause records when it paused, and Resume pushes the end time back by the paused span, so
 * paused time never counts. Stop and Delete end the run without completing it, and only Stop
 * dispatches OnStopped.
 */
using System.Collections;
using strange.extensions.signal.impl;
using UnityEngine;
using System;

namespace BravoNor.Game
{
	public class TurnTimerComponent : MonoBehaviour, TurnTimer
	{
		private readonly Signal StoppedSignal = new Signal();
		private readonly Signal<TurnTimerParameters> CompleteSignal = new Signal<TurnTimerParameters>();

		/// <summary>
		/// Both values are milliseconds since startup, as returned by GetCurrentTime.
		/// </summary>
		private long EndTime;
		private long PauseTime;
		private bool IsRunning;
		private bool IsPaused;
		public TurnTimerParameters Parameters;
		public int Id;

		public Signal OnStopped
		{
			get { return StoppedSignal; }
		}

		public Signal<TurnTimerParameters> OnComplete
		{
			get { return CompleteSignal; }
		}

		public long Duration { get; set; }
		public bool IsMarkedForDestruction { get; protected set; }

		public void Start()
		{
			IsRunning = true;
			EndTime = GetCurrentTime() + Duration;
			StartCoroutine(RunTimer());
		}

		public void Pause()
		{
			if (IsRunning && !IsPaused)
			{
				IsPaused = true;
				PauseTime = GetCurrentTime();
			}
		}

		public void Resume()
		{
			if (IsPaused)
			{
				IsPaused = false;
				// For example, pausing at 10000 and resuming at 13000 with EndTime 20000 moves
				// EndTime to 23000. The remaining 10000 ms is unchanged.
				long timeElapsedPaused = GetCurrentTime() - PauseTime;
				EndTime += timeElapsedPaused;
			}

			// If a running timer's end has already passed, resuming completes it right away.
			if (IsRunning && !IsPaused && GetTimeRemaining() <= 0)
			{
				CompleteTimer();
			}
		}

		public void Stop()
		{
			IsRunning = false;
			IsPaused = false;
			StoppedSignal.Dispatch();
		}

		private IEnumerator RunTimer()
		{
			// The loop keeps waiting while paused, even after EndTime has passed, because Resume
			// will shift EndTime forward.
			while (IsPaused || GetCurrentTime() < EndTime)
			{
				yield return null;
			}

			// IsRunning is false after Stop, Delete or an earlier completion. In those cases the
			// coroutine exits without dispatching OnComplete.
			if (IsRunning)
			{
				CompleteTimer();
			}
		}

		private void CompleteTimer()
		{
			IsRunning = false;
			CompleteSignal.Dispatch(Parameters);
		}

		public long GetTimeRemaining()
		{
			return Math.Max(EndTime - GetCurrentTime(), 0);
		}

		public long GetDuration()
		{
			return Duration;
		}

		private long GetCurrentTime()
		{
			// Use realtimeSinceStartup since that value will not be affected by changes to our time
			// scale.
			return Mathf.FloorToInt(Time.realtimeSinceStartup * 1000);
		}

		public bool GetIsPaused()
		{
			return IsPaused;
		}

		public void Delete()
		{
			IsRunning = false;
			IsMarkedForDestruction = true;
			DestroyImmediate(this);
		}

		public int GetId()
		{
			return Id;
		}

		/// <summary>
		/// Added time is ignored while the timer is paused or not running.
		/// </summary>
		public void IncreaseTime(long millisecondsToAdd)
		{
			if (IsRunning && !IsPaused)
			{
				EndTime += millisecondsToAdd;
			}
		}
	}
}
