/*
 * Wraps an Animator so every parameter is applied by name as a trigger.
 */
using UnityEngine;

namespace BravoNor.Common
{
    public class AnimatorController
    {
        private readonly Animator Animator;

        public AnimatorController(Animator animator)
        {
            Animator = animator;
        }

        /// <summary>
        /// Virtual, so subclasses can override how a parameter is applied.
        /// </summary>
        public virtual void SetParameter(AnimationParameter parameter)
        {
            Animator.SetTrigger(parameter.Name);
        }
    }
}
