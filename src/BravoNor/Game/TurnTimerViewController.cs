/*
 * Displays one turn timer and plays a tick sound as its whole seconds change. StartObservingTimer
 * detaches from any earlier timer, attaches to the new one and activates the view adapter. The
 * timer's OnStopped signal detaches it again. Each frame, while observing an unpaused timer, it
 * passes the remaining and total milliseconds to the adapter and checks the audio.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Game
{
	public class TurnTimerViewController : View
	{
		public bool IsForLocalPlayer;
		public bool IsForMulligans;
		public string SoundEvent;

		private TurnTimer Timer;
		private TurnTimerViewAdapter ViewAdapter;
		private SoundManager SoundManager;
		private int LastTime;

		protected override void Awake()
		{
			base.Awake();
			ViewAdapter = GetComponent<TurnTimerViewAdapter>();
			SoundManager = global::SoundManager.GetInstance();
		}

		public void StartObservingTimer(TurnTimer timer)
		{
			StopObservingTimer();
			SetTimer(timer);
			ViewAdapter.Activate();
			UpdateView();
		}

		private void SetTimer(TurnTimer timer)
		{
			Timer = timer;
			Timer.OnStopped.AddListener(StopObservingTimer);
			// LastTime is seeded with the current value, so no tick plays on the first frame.
			LastTime = GetCurrentSecondsRemaining();
		}

		private int GetCurrentSecondsRemaining()
		{
			// Rounds up. For example, 4200 ms gives 4.2 and then 5, so the count stays at 5 until
			// the remaining time reaches 4000 ms.
			float secondsRemaining = Timer.GetTimeRemaining() * 0.001f;
			return Mathf.CeilToInt(secondsRemaining);
		}

		public void StopObservingTimer()
		{
			if (Timer != null)
			{
				Timer.OnStopped.RemoveListener(StopObservingTimer);
				Timer = null;
			}

			ViewAdapter.Deactivate();
		}

		public void Update()
		{
			if (Timer == null)
			{
				return;
			}

			if (Timer.GetIsPaused())
			{
				return;
			}

			UpdateView();
			UpdateAudio();
		}

		private void UpdateView()
		{
			if (Timer.IsMarkedForDestruction)
			{
				return;
			}

			long remainingMilliseconds = Timer.GetTimeRemaining();
			long durationMilliseconds = Timer.GetDuration();
			ViewAdapter.UpdateTime(remainingMilliseconds, durationMilliseconds);
		}

		private void UpdateAudio()
		{
			int currentTime = GetCurrentSecondsRemaining();
			if (LastTime != currentTime)
			{
				// Sends the whole-second count to the countdown audio parameter and plays
				// SoundEvent once for each change.
				SoundManager.GlobalStatUpdate(AudioRTPCList.PVPCOUNTDOWNTIMERRTPC, currentTime);
				SoundManager.GenericSoundEvent(SoundEvent, gameObject);

				LastTime = currentTime;
			}
		}
	}
}
