/*
 * Plays a charge text over a block meter as an effect animation. On start it spawns a prefab
 * chosen by the charged amount and fires the prefab's Animator. It completes once the animator
 * exits any of three enter states, which also destroys the text. When no prefab is mapped for the
 * amount, it completes at once and shows nothing.
 */
using UnityEngine;
using System;

using strange.extensions.mediation.impl;
using BravoNor.Common;

namespace BravoNor.Game
{
	public class BlockMeterTextAnimation : EffectAnimation
	{
		[Inject]
		public ResourceInstantiator ResourceInstantiator { private get; set; }

		[Inject]
		public ObjectLifecycleManager Terminator { private get; set; }

		public float AmountCharged;
		public BlockMeterViewComponent BlockMeter;
		public BlockMeterAnimationProperties AnimProperties;
		public bool IsLocal;

		private bool IsComplete = false;
		private GameObject ChargeText;
		private StateMachineBehaviourListener Listener;

		public override bool IsCompleted()
		{
			return IsComplete;
		}

		public override bool CanYield() { return true; }

		protected override void OnStarted()
		{
			ShowText();
		}

		private void ShowText()
		{
			// AmountCharged is truncated toward zero before the lookup, so 2.7 selects the prefab
			// for 2.
			string prefab = AnimProperties.GetPrefabFromChargeAmount((int)AmountCharged);
			if (string.IsNullOrEmpty(prefab.Trim()))
			{
				HandleComplete();
				return;
			}

			ChargeText = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(prefab, BlockMeter.gameObject);
			ChargeText.transform.localPosition = AnimProperties.TextLocationOffset;

			Listener = ChargeText.GetComponent<StateMachineBehaviourListener>();
			// An exit from any of these three enter states runs DestroyText.
			Listener.RegisterExitAction(AnimatorStates.EnterState.Id, DestroyText);
	        Listener.RegisterExitAction(AnimatorStates.EnterLocalState.Id, DestroyText);
	        Listener.RegisterExitAction(AnimatorStates.EnterOpponentState.Id, DestroyText);

	        Animator animator = ChargeText.GetComponent<Animator> ();
	        animator.SetBool(AnimatorParameters.IsLocal.Id, IsLocal);
			animator.SetTrigger (AnimatorParameters.EnterTrigger.Id);
	    }

		private void DestroyText(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
		{
			// The handlers are removed before the text is destroyed, so later exits can't call
			// DestroyText again on an object that is already gone.
			Listener.UnRegisterExitAction(AnimatorStates.EnterState.Id, DestroyText);
	        Listener.UnRegisterExitAction(AnimatorStates.EnterLocalState.Id, DestroyText);
	        Listener.UnRegisterExitAction(AnimatorStates.EnterOpponentState.Id, DestroyText);

	        Terminator.Destroy(ChargeText);

			HandleComplete();
		}

		private void HandleComplete()
		{
			IsComplete = true;
			CompleteSignal.Dispatch(this);
		}
	}
}
