/*
 * Restarts the assigned property animation when bumped, and does nothing if no animator is
 * assigned.
 */
namespace BravoNor.UI
{
    using UnityEngine;

    public class HudCollectionIconView : MonoBehaviour
    {
        public SimplePropertyAnimator Animator;

        public void Bump()
        {
            if (Animator != null)
                Animator.StartAnimation();
        }
    }
}
