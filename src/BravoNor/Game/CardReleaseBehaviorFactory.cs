/*
 * The factory builds one CardReleaseExecutor in Initialize, and Create returns that same instance
 * each time, or null before Initialize. On release, the executor dispatches the released signal
 * and then sends OnDragReleased to the hand state machine.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public class CardReleaseBehaviorFactory
	{
		[Inject]
		public CardInHandReleasedSignal CardInHandReleasedSignal { private get; set; }

		private LocalHandViewComponent View;
		private CardInHandStateMachine StateMachine;
		private CardReleaseExecutor ExecuteImmediately;

		public void Initialize(LocalHandViewComponent view, CardInHandStateMachine stateMachine)
		{
			View = view;
			StateMachine = stateMachine;
			ExecuteImmediately = new CardReleaseExecutor(CardInHandReleasedSignal, StateMachine, View);
		}

		public VectorExecutable Create()
		{
			return ExecuteImmediately;
		}

	}

	public class CardReleaseExecutor : VectorExecutable
	{
		private readonly CardInHandReleasedSignal CardInHandReleasedSignal;
		private readonly CardInHandStateMachine StateMachine;
		private readonly LocalHandViewComponent View;

		public CardReleaseExecutor(CardInHandReleasedSignal cardInHandReleasedSignal, CardInHandStateMachine stateMachine, LocalHandViewComponent view)
		{
			CardInHandReleasedSignal = cardInHandReleasedSignal;
			StateMachine = stateMachine;
			View = view;
		}

		public void Execute(Vector3 releasePosition)
		{
			// UpdateDraggedCardPosition subtracts DragCollisionOffset, so it is added back here.
			// For example, a release at (2,0,0) with offset (0,1,0) dispatches (2,1,0). The signal
			// fires before the state machine event, so listeners run before StopDraggingCard
			// clears the selection.
			CardInHandReleasedSignal.Dispatch(releasePosition + View.DragCollisionOffset);
			StateMachine.Event(CardInHandStateMachine.DragEvent.OnDragReleased);
		}
	}
}
