// ReSharper disable InconsistentNaming

using System.Collections.Generic;
using System.Diagnostics;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;


namespace BravoNor.Common
{
	/// <summary>
	/// Plays queued transitions one at a time, in arrival order. A transition starts only after the
	/// one before it has signalled completion.
	/// </summary>
	public class ScreenTransitionQueue
	{
		[Inject]
		public ChannelLogger Logger { private get; set; }

		private const string LOG_TRANSITION_ENQUEUED_FORMAT = "Enqueueing: {0}";
		private const string LOG_TRANSITION_PLAYING_FORMAT = "Playing: {0}";
		private const string LOG_TRANSITION_COMPLETE_FORMAT = "Completed: {0}";

		/// <summary>
		/// Null whenever nothing is playing; IsTransitionActive reports exactly this.
		/// </summary>
		private ScreenTransition CurrentTransition;
		private readonly Queue<ScreenTransition> Transitions = new Queue<ScreenTransition>();

		/// <summary>
		/// Starts the transition at once if the queue is idle; otherwise it waits behind the
		/// current transition and any queued earlier.
		/// </summary>
		public virtual void Enqueue(ScreenTransition transition)
		{
			Transitions.Enqueue(transition);
			PlayNextTransition();
		}
		
		public bool IsTransitionActive()
		{
			return CurrentTransition != null;
		}

		/// <summary>
		/// Calls to these loggers are removed from builds that do not define the DEBUG symbol.
		/// </summary>
		[Conditional("DEBUG")]
		private void LogTransitionEnqueued(ScreenTransition transition)
		{
			Logger.LogVerbose("SCREEN_LOADER", string.Format(LOG_TRANSITION_ENQUEUED_FORMAT, transition));
		}

		[Conditional("DEBUG")]
		private void LogTransitionPlaying(ScreenTransition transition)
		{
			Logger.LogVerbose("SCREEN_LOADER", string.Format(LOG_TRANSITION_PLAYING_FORMAT, transition));
		}

		[Conditional("DEBUG")]
		private void LogTransitionComplete(ScreenTransition transition)
		{
			Logger.LogVerbose("SCREEN_LOADER", string.Format(LOG_TRANSITION_COMPLETE_FORMAT, transition));
		}

		private void PlayNextTransition()
		{
			bool isNextTransitionReady = CanPlayNextTransition();
			if (isNextTransitionReady)
			{
				CurrentTransition = Transitions.Dequeue();
				// The listener is added before Start, so a transition that completes inside Start
				// still advances the queue.
				CurrentTransition.OnComplete.AddListener(HandleTransitionComplete);
				CurrentTransition.Start();
			}
		}

		private bool CanPlayNextTransition()
		{
			bool isCurrentTransitionFinished = CurrentTransition == null;
			bool isTransitionReady = Transitions.Count > 0;
			return isCurrentTransitionFinished && isTransitionReady;
		}

		/// <summary>
		/// Detaches from the finished transition and clears the slot before PlayNextTransition
		/// runs, because CanPlayNextTransition needs CurrentTransition to be null.
		/// </summary>
		private void HandleTransitionComplete()
		{
			CurrentTransition.OnComplete.RemoveListener(HandleTransitionComplete);
			CurrentTransition = null;
			PlayNextTransition();
		}
	}
}
