/*
 * Forces an animator to evaluate one second ahead at once.
 */
using UnityEngine;

namespace BravoNor.Common
{
    public class AnimatorSyncer
    {
        public static void SyncAnimator(Animator animator)
        {
            animator.Update(1f);
        }
    }
}
