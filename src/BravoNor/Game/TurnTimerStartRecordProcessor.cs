/*
 * Shared handling for records that start a turn timer. ProcessRecord builds parameters from the
 * record and creates the timer, which is pushed onto the timer stack with NewTimerAdded raised on
 * the PvP state machine. It then queues a start animation holding the timer, its parameters and
 * the subclass's completion signal. Subclasses choose the signal and may extend the parameters.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine.Records;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
	public abstract class TurnTimerStartRecordProcessor
	{
		[Inject]
		public EffectAnimationFactory AnimationFactory { private get; set; }
		
		[Inject]
		public EffectAnimationQueue AnimationQueue { private get; set; }
		
		[Inject]
		public GameModel GameModel { private get; set; }
		
		[Inject]
		public PvpStateMachine PvpStateMachine { private get; set; }
		
		[Inject]
		public TurnTimerStack TurnTimers { private get; set; }
		
		[Inject]
		public TurnTimerFactory TimerFactory { private get; set; }

		public void ProcessRecord(EffectRecord record)
		{
			// Parameters come first because the factory builds the timer from them, and the
			// animation carries the same object.
			TurnTimerParameters parameters = CreateTimerParameters(record);
			TurnTimer timer = CreateTimer(parameters);
			
			StartTurnTimerAnimation animation = AnimationFactory.CreateEffectAnimation<StartTurnTimerAnimation>();
			animation.Timer = timer;
			animation.TimerParameters = parameters;
			animation.TimerCompleteSignal = GetTimerCompleteSignal();
			AnimationQueue.AddAnimation(animation);
		}

		private TurnTimer CreateTimer(TurnTimerParameters parameters)
		{
			TurnTimer timer = TimerFactory.CreateTurnTimer(parameters);
			// The timer is pushed as soon as the record is processed, before its start animation
			// is queued, so TurnTimerEndRecordProcessor can peek it as the newest timer.
			TurnTimers.Push(timer);
			PvpStateMachine.Event(PvpEvent.NewTimerAdded);
			return timer;
		}
		
		protected abstract Signal<TurnTimerParameters> GetTimerCompleteSignal();

		protected virtual TurnTimerParameters CreateTimerParameters(EffectRecord record)
		{
			int targetPlayerId = record.TargetId;
			// Only the local-player flag is set here; a target that is not the local player yields
			// false.
			bool isLocalPlayer = GameModel.IsLocalPlayer(targetPlayerId);

			TurnTimerParameters parameters = new TurnTimerParameters();
			parameters.IsForLocalPlayer = isLocalPlayer;
			return parameters;
		}
	}
}
