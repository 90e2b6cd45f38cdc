/*
 * Swaps an Animator between two override controllers. HandleEvent installs the alternate
 * controller when its id matches EventId. ResetState fires a trigger and registers SwapAnimators
 * to run when the state listener reports entry into the unanimated state. SwapAnimators arms a
 * short countdown, and Update then restores the original controller and fires the hidden trigger.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Game
{
	public class AlternateAnimatorComponent : MonoBehaviour, CardAvatarAnimationEventListener
	{
		public int EventId;
		public AnimatorOverrideController AlternateController;
		public AnimatorOverrideController OriginalController;
		Animator Animator;

		/// <summary>
		/// -1 means no reset is pending. SwapAnimators sets it to 1, the next Update lowers it to
		/// 0, and the Update after that swaps the controllers and sets it back to -1.
		/// </summary>
		int FramesToWaitToResetAnimator = -1;

		StateMachineBehaviourListener StateListener;

		static readonly AnimationParameter UnanimatedStateTrigger = new AnimationParameter() { Name = "UnanimatedStateTrigger" };
		static readonly AnimationParameter UnanimatedState = new AnimationParameter() { Name = "UnanimatedState" };

		public void Awake()
		{
			Animator = GetComponent<Animator>();
			StateListener = GetComponent<StateMachineBehaviourListener>();
		}

		public void HandleEvent(int eventId)
		{
			if (eventId == EventId)
			{
				Animator.runtimeAnimatorController = AlternateController;
			}
		}

		public void ResetState()
		{
			StateListener.RegisterEnterAction(UnanimatedState.Id, SwapAnimators);
			Animator.SetTrigger(UnanimatedStateTrigger.Id);
		}

		void SwapAnimators(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
		{
			// Unregistering first means a later entry into the unanimated state does not re-arm
			// the countdown.
			StateListener.UnRegisterEnterAction(UnanimatedState.Id, SwapAnimators);
			FramesToWaitToResetAnimator = 1;
		}

		public void Update()
		{
			if (FramesToWaitToResetAnimator == 0)
			{
				Animator.runtimeAnimatorController = OriginalController;
				Animator.SetTrigger(AnimatorParameters.HiddenTrigger.Id);

				FramesToWaitToResetAnimator = -1;
			}

			if (FramesToWaitToResetAnimator > 0)
			{
				FramesToWaitToResetAnimator--;
			}
		}
	}
}
