/*
 * Plays a card animation by setting a trigger on both frame and avatar. It completes when the
 * avatar's animator exits the state with id State.Id. Start forwards avatar animation events
 * through EventSignal, and End removes both listeners Start registered. If the animator has no
 * parameters, Start dispatches completion at once and registers nothing.
 */
using BravoNor.Common;

using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public class CardTimelinePlayer
	{
		public CardView Card;
		public AnimationParameter AnimParam;
		public AnimationParameter State;
		public readonly Signal CompleteSignal = new Signal();
		public readonly Signal<AnimationEventData> EventSignal = new Signal<AnimationEventData>();

		public void Start()
		{
			var avatar = Card.GetAvatar();
			var animator = avatar.GetAnimator();
			// With no animator parameters, no trigger is set and no exit listener is registered,
			// so completion is dispatched right away.
			if (animator.parameters.Length == 0)
			{
				CompleteSignal.Dispatch();
				return;
			}
			
			var frame = Card.GetFrame();
			frame.SetTrigger(AnimParam);
			avatar.SetTrigger(AnimParam);

			avatar.GetAnimationEventSignal().AddListener(EventSignal.Dispatch);
			avatar.GetStateChangeListener().RegisterExitAction(State.Id, HandleAnimationEnd);
		}

		/// <summary>
		/// The exit arguments are ignored; any exit from the registered state completes the
		/// timeline.
		/// </summary>
		private void HandleAnimationEnd(object unused, StateMachineBehaviourListener.AnimatorEventArgs args)
		{
			CompleteSignal.Dispatch();
		}

		public void End()
		{
			var avatar = Card.GetAvatar();
			avatar.GetStateChangeListener().UnRegisterExitAction(State.Id, HandleAnimationEnd);
			avatar.GetAnimationEventSignal().RemoveListener(EventSignal.Dispatch);
		}
	}
}
