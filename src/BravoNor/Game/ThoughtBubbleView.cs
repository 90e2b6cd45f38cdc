/*
 * Thought bubble view whose visibility is an Animator bool and whose tint is set on its sprite
 * renderer. SetIsVisible always stores the value but pushes it only once Awake has found the
 * Animator. Awake then re-applies the stored value, so visibility set before Awake is not lost.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
using BravoNor.Common;
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
    public class ThoughtBubbleView : View
    {
        public SpriteRenderer Image;

        private Animator Animator;
        
        protected override void Awake()
        {
            base.Awake();
            
            this.Animator = this.GetComponent<Animator>();
            AnimatorSyncer.SyncAnimator(this.Animator);

            SetIsVisible(this.IsVisible);
        }

        private bool IsVisible;
        
        public void SetIsVisible(bool isVisible)
        {
            this.IsVisible = isVisible;
            if (null != this.Animator)
            {
                this.Animator.SetBool(AnimatorParameters.IsVisible.Id, this.IsVisible);
            }
        }

        public void SetColor(Color color)
        {
            this.Image.color = color;
        }
    }
}
