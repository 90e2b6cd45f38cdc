/*
 * Combines child effect animations into one. Starting it starts every child at the same time, and
 * it counts as completed, and may yield, only once every child reports completed. With no children
 * it is complete straight away. Children must be added to ChildAnimations before start, since any
 * added later are never started by it.
 */
using System.Collections.Generic;

namespace BravoNor.Game
{
    public class IncrementAllSunAnimation : EffectAnimation
    {
        public IncrementAllSunAnimation()
        {
            ChildAnimations = new List<EffectAnimation>();
        }

        public override bool IsCompleted()
        {
            return AreChildAnimationsComplete();
        }

        public override bool CanYield()
        {
            return AreChildAnimationsComplete();
        }

        public List<EffectAnimation> ChildAnimations { get; private set; }

        protected override void OnStarted()
        {
            foreach (EffectAnimation effectAnimation in ChildAnimations)
            {
                effectAnimation.Start();
            }
        }

        private bool AreChildAnimationsComplete()
        {
            foreach (EffectAnimation effectAnimation in ChildAnimations)
            {
                if (!effectAnimation.IsCompleted())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
