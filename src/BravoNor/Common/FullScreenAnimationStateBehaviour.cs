/*
 * Animator state behaviour that drives full-screen card animation. On state entry it resets the
 * parent CardViewComponent's scale to one, moves it to ScreenPosition and starts its full-screen
 * animation. On state exit it stops that animation.
 */
using BravoNor.Game;
using UnityEngine;

namespace BravoNor.Common
{
	public class FullScreenAnimationStateBehaviour : StateMachineBehaviour
	{
		public Vector3 ScreenPosition;

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			CardViewComponent cardViewComponent = animator.GetComponentInParent<CardViewComponent>();
			// If the animator has no CardViewComponent in its parents, entering the state does
			// nothing.
			if (cardViewComponent == null)
			{
				return;
			}

			cardViewComponent.transform.localScale = Vector3.one;
			// ScreenPosition is applied as a world position, not a local one.
			cardViewComponent.transform.position = ScreenPosition;
			cardViewComponent.StartFullscreenAnimation();
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			base.OnStateExit(animator, stateInfo, layerIndex);

			CardViewComponent cardViewComponent = animator.GetComponentInParent<CardViewComponent>();
			if (cardViewComponent != null)
			{
				cardViewComponent.StopFullscreenAnimation();
			}
		}
	}
}
