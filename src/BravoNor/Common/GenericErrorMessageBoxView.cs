/*
 * Error box view that animates in and out. Awake subscribes to the exit state of the animator,
 * Start fires the enter trigger, and Hide fires the exit trigger. When the exit state finishes,
 * OnHiddenSignal tells the mediator the box is gone.
 */
using BravoNor.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using Animator = UnityEngine.Animator;

namespace BravoNor.Common
{
	public class GenericErrorMessageBoxView : View
	{
		public TextMeshProUGUI LabelText;
		public TextMeshProUGUI ButtonText;
		public AutomationFindable AutomationFindable;
		[HideInInspector] public GenericErrorMessageBoxParameters Parameters;
		public Signal OnButtonTappedSignal = new Signal();
		public Signal OnHiddenSignal = new Signal();

		private Animator Animator;
		private StateMachineBehaviourListener AnimatorListener;

		public GenericErrorMessageBoxView()
		{
		}

		protected override void Awake()
		{
			base.Awake();
			// Requires an Animator and a StateMachineBehaviourListener on the same GameObject.
			// Without the listener, Awake throws on the next line.
			Animator = GetComponent<Animator>();
			AnimatorListener = GetComponent<StateMachineBehaviourListener>();
			// Registration happens in Awake, before Start fires the enter trigger, so no exit can
			// be missed.
			AnimatorListener.RegisterExitAction(AnimatorStates.ExitState.Id, HandleOutroComplete);
		}

		protected override void Start()
		{
			base.Start();
			Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
		}

		/// <summary>
		/// Only starts the outro. Completion is reported later through OnHiddenSignal.
		/// </summary>
		public void Hide()
		{
			Animator.SetTrigger(AnimatorParameters.ExitTrigger.Id);
		}
		
		private void HandleOutroComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
		{
			OnHiddenSignal.Dispatch();
		}

		public void OnButtonTapped()
		{
			OnButtonTappedSignal.Dispatch();
		}
	}
}
