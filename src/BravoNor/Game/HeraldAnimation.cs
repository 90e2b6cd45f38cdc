/*
 * A composite animation that plays a herald draw animation first and the herald effect animations
 * after it. Starting it starts only the draw animation. When the draw animation goes idle, every
 * herald child is started, and after IDLE_TIME the draw animation is told to finish. The draw
 * animation and each child report to HandleAnimationComplete, and CompleteSignal fires once all of
 * them are complete. CanYield is always false.
 */
using System.Collections.Generic;
using BravoNor.Utilities;

namespace BravoNor.Game
{
    public class HeraldAnimation : EffectAnimation
    {
        [Inject] public TweenFactory Tweener { private get; set; }
        private const float IDLE_TIME = 1.1f;

        public DrawAllCardsAnimation DrawAnimation;
        public readonly List<EffectAnimation> HeraldAnimations = new List<EffectAnimation>();

        public override bool IsCompleted()
        {
            return DrawAnimationIsComplete() && AllHeraldsAreFinished();
        }

        private bool DrawAnimationIsComplete()
        {
            return DrawAnimation.IsCompleted();
        }

        private bool AllHeraldsAreFinished()
        {
            foreach (var heraldAnimation in HeraldAnimations)
            {
                if (!heraldAnimation.IsCompleted())
                {
                    return false;
                }
            }
            return true;
        }

        public override bool CanYield()
        {
            return false;
        }

        protected override void OnStarted()
        {
            DrawAnimation.IdleSignal.AddListener(HandleDrawAnimationIdle);
            DrawAnimation.CompleteSignal.AddListener(HandleAnimationComplete);
            DrawAnimation.Start();
        }

        /// <summary>
        /// Each finished animation unsubscribes itself. The completion check repeats on every
        /// callback, so whichever animation finishes last triggers the dispatch; with no herald
        /// children, that is the draw animation.
        /// </summary>
        private void HandleAnimationComplete(EffectAnimation animation)
        {
            animation.CompleteSignal.RemoveListener(HandleAnimationComplete);
            if (IsCompleted())
            {
                CompleteSignal.Dispatch(this);
            }
        }

        /// <summary>
        /// The idle listener removes itself first, so the children start only once even if idle is
        /// signalled again.
        /// </summary>
        private void HandleDrawAnimationIdle()
        {
            DrawAnimation.IdleSignal.RemoveListener(HandleDrawAnimationIdle);
            foreach (var animation in HeraldAnimations)
            {
                animation.CompleteSignal.AddListener(HandleAnimationComplete);
                animation.Start();
            }
            
            Tweener.DelayedCall(IDLE_TIME, DrawAnimation.Finish);
        }
    }
}
