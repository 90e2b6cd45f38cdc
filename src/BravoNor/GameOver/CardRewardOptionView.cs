/*
 * One selectable reward slot. It re-dispatches the choose action as
 * RewardChooseButtonClickedSignal and plays animator triggers. When its animator enters the done
 * state, it deactivates its own GameObject and dispatches AnimationDidFinishSignal.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using BravoNor.Common;

namespace BravoNor.GameOver
{
	public class CardRewardOptionView : View
	{
		public GameObject RewardAttachPoint; // Add the CardInspectionPanelView Here
		public Signal RewardChooseButtonClickedSignal = new Signal();
		public Signal AnimationDidFinishSignal = new Signal();

		public GameObject PreVisGameObject;

		private Animator Animator;

		override protected void Awake()
		{
			this.Animator = GetComponent<Animator>();

			StateMachineBehaviourListener listener = GetComponent<StateMachineBehaviourListener>();
			listener.RegisterEnterAction(AnimatorStates.DoneState.Id, HandleAnimationFinished);

			PreVisGameObject.SetActive(false);
		}

		public void HandleChoiceSelected()
		{
			RewardChooseButtonClickedSignal.Dispatch();
		}

		public void PlayAnimation(string animationTriggerName)
		{
			Animator.SetTrigger(animationTriggerName);
		}

		private void HandleAnimationFinished(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
		{
			// The GameObject is deactivated before the signal goes out, so listeners find it
			// already inactive.
			gameObject.SetActive(false);
			AnimationDidFinishSignal.Dispatch();
		}
	}
}
