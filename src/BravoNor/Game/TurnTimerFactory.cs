/*
 * Creates turn timers as TurnTimerComponent instances added to the context root GameObject. Each
 * gets a sequential id and either a duration or a parameter set.
 */
using BravoNor.Engine;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Game
{
	public class TurnTimerFactory
	{
		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject Root { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		private int NextTimerId;

		public virtual TurnTimer CreateTurnTimer(long duration)
		{
			TurnTimerComponent turnTimer = CreateTurnTimer();
			turnTimer.Duration = duration;
			return turnTimer;
		}

		public virtual TurnTimer CreateTurnTimer(TurnTimerParameters parameters)
		{
			TurnTimerComponent turnTimer = CreateTurnTimer();
			turnTimer.Parameters = parameters;
			return turnTimer;
		}

		private TurnTimerComponent CreateTurnTimer()
		{
			TurnTimerComponent timer = Root.AddComponent<TurnTimerComponent>();
			Logger.LogDebug("TURN_TIMERS", "Creating Turntimer: " + NextTimerId);
			// Post-increment gives the first timer id 0, then 1, 2 and so on. The log line above
			// prints the id about to be assigned.
			timer.Id = NextTimerId++;
			return timer;
		}
	}
}
