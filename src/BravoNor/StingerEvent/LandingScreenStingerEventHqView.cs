/*
 * Landing screen button for the event headquarters. It requires an Animator and a
 * StateMachineBehaviourListener and caches both in Awake. Clicks are relayed through
 * ButtonClickedSignal, and ShowAsUnlocked fires the "UnlockImmediately" animator trigger.
 */
namespace BravoNor.StingerEvent {
	using BravoNor.Common;
	using UnityEngine;
	using strange.extensions.mediation.impl;
	using strange.extensions.signal.impl;

	[RequireComponent(typeof(StateMachineBehaviourListener))]
	[RequireComponent(typeof(Animator))]
	public class LandingScreenStingerEventHqView : View {
		public Signal ButtonClickedSignal = new Signal();
		
		static readonly AnimationParameter UnlockImmediatelyHeadquartersAnimationTrigger = "UnlockImmediately";

		/// <summary>
		/// NonSerialized keeps Unity from serializing this field; its value comes from Awake
		/// instead.
		/// </summary>
		[System.NonSerialized]
		public Animator Animator;

		[System.NonSerialized]
		public StateMachineBehaviourListener StateMachineBehaviorListener;

		protected override void Awake()
		{
			base.Awake();
			Animator = GetComponent<Animator>();
			StateMachineBehaviorListener = GetComponent<StateMachineBehaviourListener>();
		}

		public void HandleButtonClicked() {
			ButtonClickedSignal.Dispatch();
		}

		public void ShowAsUnlocked() {
			// The null check skips the trigger when this is called before Awake has cached the
			// Animator.
			if (Animator != null) {
				Animator.SetTrigger(UnlockImmediatelyHeadquartersAnimationTrigger.Id);
			}
		}
	}
}
