/*
 * Wraps the Animator for a card's back face. Awake caches the Animator and hands it to the state
 * listener, so the trigger methods rely on Awake having run. Each trigger method fires one trigger
 * directly, with none of the idle speed handling the avatar applies. Overlaps always reports
 * false, so the back never claims a point.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using BravoNor.Common;

namespace BravoNor.Game
{
	[RequireComponent(typeof(Animator))]
	[RequireComponent(typeof(StateMachineBehaviourListener))]
	public class CardBackViewComponent : View, CardBackView, MecanimControlledView, ViewObject
	{
		private Animator Animator;
		private StateMachineBehaviourListener StateChangeListener;

		protected override void Awake()
		{
			base.Awake();
			Animator = GetComponent<Animator>();
			StateChangeListener = GetComponent<StateMachineBehaviourListener>();
			StateChangeListener.SetAnimator(Animator);
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}

		public bool Overlaps(Vector2 point)
		{
			return false;
		}

		public void HandlePlayedToBoard()
		{
			Animator.SetTrigger(global::AnimatorParameters.EnterTrigger.Id);
		}

		public void ShowInHand()
		{
			Animator.SetTrigger(global::AnimatorParameters.HiddenTrigger.Id);
		}

		public void FlipOver()
		{
			Animator.SetTrigger(global::AnimatorParameters.RevealTrigger.Id);
		}

        public Animator GetAnimator()
        {
            return Animator;
        }

        public void SetTrigger(global::AnimationParameter trigger)
        {
			Animator.SetTrigger(trigger.Id);
        }

        public StateMachineBehaviourListener GetStateChangeListener()
        {
            return StateChangeListener;
        }
    }
}
