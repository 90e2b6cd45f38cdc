/*
 * Drives the matchmaking background's enter and exit animations through animator triggers. Awake
 * caches and syncs the Animator, which Show and Hide both need.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Matchmaking
{
	public class MatchmakingBackground : MonoBehaviour
	{
		private Animator Animator;
	
		public void Awake()
		{
			Animator = GetComponent<Animator>();
			AnimatorSyncer.SyncAnimator(Animator);
		}

		public void Show()
		{
			Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
		}

		public void Hide()
		{
			Animator.SetTrigger(AnimatorParameters.ExitTrigger.Id);
		}
	}
}
