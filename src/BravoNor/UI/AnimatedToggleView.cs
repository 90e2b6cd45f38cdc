/*
 * Drives a tab-switch animation by firing one Animator trigger per tab.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace BravoNor.UI
{
    public class AnimatedToggleView : View
    {
        public Animator Animator;
        public string AnimatorBoolValue;

        /// <summary>
        /// The trigger names must match parameters on the Animator controller, or the calls have no
        /// visible effect.
        /// </summary>
        public void PacksTabSelected()
        {
            Animator.SetTrigger("PacksTabSelected");
        }

        public void GemsTabSelected()
        {
            Animator.SetTrigger("GemsTabSelected");
        }

        public void FeaturedTabSelected()
        {
            Animator.SetTrigger("FeaturedTabSelected");
        }
    }
}
