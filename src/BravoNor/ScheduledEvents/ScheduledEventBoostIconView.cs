/*
 * Shows the event boost icon: full or not-full animator state, boost quantity text, full and
 * not-full messaging, and a recharge countdown on the timer label. Entering the animator's full
 * and empty states raises OnBecomeFullSignal and OnBecomeEmptySignal.
 * SetTimerCountdownFromCurrentEvent only dispatches a request. The mediator answers it by calling
 * SetManualTimerCountdown with the provider's refresh time. SetTimerFull removes any countdown and
 * clears the label.
 */
using System;
using BravoNor.Common;
using BravoNor.Utilities;
using strange.extensions.signal.api;
using TMPro;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.Serialization;

namespace BravoNor.ScheduledEvents
{
	public class ScheduledEventBoostIconView : View
	{
		public Animator Animator;
		public StateMachineBehaviourListener StateMachineBehaviourListener;
		public string IsFullAnimParam;
		public string SnapAnimTrigger;
		public string FullStateName;
		public string EmptyStateName;
		
		public Signal OnBecomeFullSignal = new Signal();
		public Signal OnBecomeEmptySignal = new Signal();
		public Signal<System.Action> OnSetTimerFromCurrentEventRequestedSignal = new Signal<System.Action>();
		
		public LocalizedTextSetter TimerLabel;
		public string BoostRechargingLocKey;
		public string BoostRechargingLocKeyWhenMaxBoostsIsOne;
		
		public GameObject BoostsFullMessaging;
		public GameObject BoostsNotFullMessaging;
		public SettableText QuantityAvailableSettableText;
		public TextMeshProUGUI QuantityAvailableText;

		protected override void Awake()
		{
			// A TextMeshPro field, when assigned, replaces whatever SettableText was set, so
			// SetBoostsAvailable writes through it.
			if (QuantityAvailableText != null)
			{
				QuantityAvailableSettableText = new TextMeshProUguiSettableText(QuantityAvailableText);
			}
			
			base.Awake();

			// State wiring needs both the animator and the listener. Without either, the two
			// signals fire only through TriggerVisuallyDepleted (empty) or not at all (full).
			if (Animator != null && StateMachineBehaviourListener != null)
			{
				WireAnimStateToSignal(FullStateName, OnBecomeFullSignal);
				WireAnimStateToSignal(EmptyStateName, OnBecomeEmptySignal);
			}
		}
		
		private void WireAnimStateToSignal(string stateName, Signal signal)
		{
			// The state name is cast to AnimationParameter to get the id that the listener matches
			// on state entry.
			var fullStateId = ((AnimationParameter)stateName).Id;
			StateMachineBehaviourListener.RegisterEnterAction(fullStateId, (sender, args) => signal.Dispatch());
		}
		
		public void SetBoostsAvailable(bool isFull, string quantityAvailableText, bool instant)
		{
			if (QuantityAvailableSettableText != null)
			{
				QuantityAvailableSettableText.SetText(quantityAvailableText);
			}
			BoostsNotFullMessaging.SetActive(!isFull);
			BoostsFullMessaging.SetActive(isFull);

			if (Animator != null)
			{
				Animator.SetBool(IsFullAnimParam, isFull);
				// Snap skips the transition, so the icon jumps straight to the full or empty pose
				// instead of animating there.
				if (instant)
				{
					Animator.SetTrigger(SnapAnimTrigger);
					Animator.Update(0); // Force an update to ensure this happens through the subsequent game change event
				}
			}
		}

		public void SetTimerFull()
		{
			if (TimerLabel == null)
			{
				return;
			}

			// Removing the countdown component stops it updating the label after it has been
			// cleared.
			var existingUpdater = TimerLabel.gameObject.GetComponent<FormattedCountDownTextUpdaterView>();
			if (existingUpdater != null)
			{
				Destroy(existingUpdater);
			}
			
			TimerLabel.SetText(string.Empty);
		}

		public void SetTimerCountdownFromCurrentEvent(System.Action onExpired)
		{
			OnSetTimerFromCurrentEventRequestedSignal.Dispatch(onExpired);
		}

		public void SetManualTimerCountdown(DateTime endTime, int maxBoosts, Action onExpired)
		{
			if (TimerLabel != null)
			{
				TimerLabel.SetText(string.Empty);
				// An existing countdown component is reused and reconfigured, so repeated calls
				// don't stack updaters.
				var formattedCountDownTextUpdaterView = TimerLabel.gameObject.GetOrAddComponent<FormattedCountDownTextUpdaterView>();
				// A maximum of exactly one boost, or fewer, selects the alternate recharging text
				// key.
				formattedCountDownTextUpdaterView.FormatPatternKey = maxBoosts > 1
					? BoostRechargingLocKey
					: BoostRechargingLocKeyWhenMaxBoostsIsOne;
				formattedCountDownTextUpdaterView.SettableText = TimerLabel.SettableText;
				// AddOnce makes onExpired run at most once for this countdown.
				formattedCountDownTextUpdaterView.CountDownCompleteSignal.AddOnce(onExpired);
				formattedCountDownTextUpdaterView.SetEndOfCountdown(endTime);
			}
		}

		public void TriggerVisuallyDepleted()
		{
			OnBecomeEmptySignal.Dispatch();
		}
	}
}
