/*
 * Ends the newest turn timer. It pauses the timer on top of the stack, tells the PvP state machine
 * that the timer will end, and then queues an end-timer animation carrying that timer. The timer
 * is peeked, not popped, so it stays on the stack.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class TurnTimerEndRecordProcessor
	{
		[Inject]
		public EffectAnimationFactory AnimationFactory { private get; set; }
		
		[Inject]
		public EffectAnimationQueue AnimationQueue { private get; set; }

		[Inject]
		public TurnTimerStack TurnTimers { private get; set; }

		[Inject]
		public PvpStateMachine PvpStateMachine { private get; set; }
		
		public virtual void ProcessRecord(Record record)
		{
			TurnTimer timer = TurnTimers.Peek();
			timer.Pause();
			PvpStateMachine.Event(PvpEvent.TimerWillEnd);
			AddAnimation(timer);
		}

		private void AddAnimation(TurnTimer timer)
		{
			EndTurnTimerAnimation endTurnTimerAnimation =
				AnimationFactory.CreateEffectAnimation<EndTurnTimerAnimation>();

			endTurnTimerAnimation.Timer = timer;
			AnimationQueue.AddAnimation(endTurnTimerAnimation);
		}
	}
}
