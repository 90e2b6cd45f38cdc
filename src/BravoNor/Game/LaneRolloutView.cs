using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// The rollout shown when a lane is created; CompleteSignal is sent once its intro has played.
	/// </summary>
	public class LaneRolloutView : View
	{
		public readonly Signal CompleteSignal = new Signal();

		public float IntroTime = 1f;

		public void PlayIntro()
		{
			Animator animator = GetComponent<Animator>();
			if (animator != null)
			{
				animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
			}
			StartCoroutine(WaitForIntro());
		}

		private System.Collections.IEnumerator WaitForIntro()
		{
			yield return new WaitForSeconds(IntroTime);
			CompleteSignal.Dispatch();
		}
	}
}
