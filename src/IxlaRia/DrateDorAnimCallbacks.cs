/*
 * Clears individual boolean parameters on the referenced Animator, one flag per method.
 * ResetBackToDefaultFlag clears all five flags (Reset, Error, Verifying, Success, CodeSent) at
 * once. Animator must be assigned before any call.
 */
using UnityEngine; 

namespace IxlaRia
{
	public class DrateDorAnimCallbacks : MonoBehaviour
	{
		public Animator Animator;

        public void ResetVerifyingState()
		{
			Animator.SetBool("Verifying", false);
		}

		public void ResetErrorState()
		{
			Animator.SetBool("Error", false);
		}

		public void ResetBackToDefaultFlag()
		{
			Animator.SetBool("Reset", false);
            Animator.SetBool("Error", false);
            Animator.SetBool("Verifying", false);
            Animator.SetBool("Success", false);
            Animator.SetBool("CodeSent", false);
        }

		public void ResetSuccessConfirmation()
		{
			Animator.SetBool("Success", false);
		}

		public void ResetAuthCodeResendFlag()
		{
			Animator.SetBool("CodeSent", false);
		}
	}
}
