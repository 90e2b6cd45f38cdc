/*
 * Keeps turn timers as a stack in which only the top one runs. Pushing pauses the current top, and
 * popping stops the top timer and resumes the one beneath it. The last list element is the top.
 */
using System.Collections.Generic;

namespace BravoNor.Game
{
	public class TurnTimerStack
	{
		private readonly List<TurnTimer> Timers = new List<TurnTimer>();

		private void ResumeTopTimer()
		{
			TurnTimer blocked = Peek();
			if (blocked != null)
			{
				blocked.Resume();
			}
		}

		private void PauseTopTimer()
		{
			TurnTimer current = Peek();
			if (current != null)
			{
				current.Pause();
			}
		}

		public virtual void Push(TurnTimer timer)
		{
			PauseTopTimer();
			Timers.Add(timer);
		}

		public virtual TurnTimer Pop()
		{
			TurnTimer lastTimer = Peek();
			if (lastTimer != null)
			{
				Timers.Remove(lastTimer);
				lastTimer.Stop();
			}

			ResumeTopTimer();
			return lastTimer;
		}

		public TurnTimer Peek()
		{
			return Timers.Count == 0 ? null : Timers[Timers.Count - 1];
		}

		private void StopAll()
		{
			foreach (TurnTimer timer in Timers)
			{
				timer.Stop();
			}
		}

		public virtual void Clear()
		{
			// Clear stops every timer and resumes none.
			StopAll();
			Timers.Clear();
		}

		public virtual void Remove(TurnTimer timer)
		{
			TurnTimer latest = Peek();
			// Removing the top goes through Pop so the next timer resumes. Removing a lower timer
			// neither stops it nor touches the running top.
			if (timer == latest)
			{
				Pop();
			}
			else
			{
				Timers.Remove(timer);
			}
		}
	}
}
