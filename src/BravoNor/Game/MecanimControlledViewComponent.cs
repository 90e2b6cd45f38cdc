using BravoNor.Common;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Game
{
	// Animator is required to have a state machine behavior registered to it since mecanim
	// state changes are listened to in listeners attached to the same game object  
	[RequireComponent(typeof(Animator))]
	[RequireComponent(typeof(StateMachineBehaviourListener))]
	public class MecanimControlledViewComponent : View, MecanimControlledView
	{
		private StateMachineBehaviourListener StateMachineBehaviourListener;
		
		private Animator Animator;
		
		protected override void Awake()
		{
			base.Awake();
			Animator = GetComponent<Animator>();
			StateMachineBehaviourListener = GetComponent<StateMachineBehaviourListener>();
		}
		
		public void UpdateAnimator()
		{
			Animator avatarAnimator = GetAnimator();
			AnimatorSyncer.SyncAnimator(avatarAnimator);
		}

		public void SendTrigger(AnimationParameter parameter)
		{
			Animator.SetTrigger(parameter.Id);
		}

		public Animator GetAnimator()
		{
			// Handles calls that come before Awake has run.
			if (Animator == null)
			{
				Animator = GetComponent<Animator>();
			}
			
			return Animator;
		}

		public void SetTrigger(AnimationParameter trigger)
		{
			Animator.SetTrigger(trigger.Id);
		}

		public StateMachineBehaviourListener GetStateChangeListener()
		{
			return StateMachineBehaviourListener;
		}
	}
}
