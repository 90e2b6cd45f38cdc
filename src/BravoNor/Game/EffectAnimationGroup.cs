/*
 * Runs child animations as a single animation. With zero delay all children start at once;
 * otherwise the first starts immediately and each later one starts one more DelayBetweenAnimations
 * after the previous, through delayed calls. The group completes when every child does, and it can
 * yield only if every child can. Each child's completion checks the group and dispatches its
 * CompleteSignal once all are done. Update is forwarded only to children that have started and not
 * finished.
 */
using System.Collections.Generic;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public class EffectAnimationGroup : EffectAnimation
    {
        public float DelayBetweenAnimations;

        [Inject]
        public TweenFactory TweenFactory { private get; set; }

        private readonly List<EffectAnimation> Animations = new List<EffectAnimation>();

        public EffectAnimationGroup()
        {
        }

        public void AddAnimation(EffectAnimation animation)
        {
            Animations.Add(animation);
        }

        /// <summary>
        /// There is no IsStarted check here, so an empty group reports complete even before it
        /// starts.
        /// </summary>
        public override bool IsCompleted()
        {
            foreach (EffectAnimation animation in Animations)
            {
                if (!animation.IsCompleted())
                {
                    return false;
                }
            }
            return true;
        }

        public override bool CanYield()
        {
            foreach (EffectAnimation animation in Animations)
            {
                if (!animation.CanYield())
                {
                    return false;
                }
            }
            return true;
        }

        protected override void OnStarted()
        {
            // Approximately treats delays within floating-point tolerance of zero as no delay.
            if (Mathf.Approximately(0, DelayBetweenAnimations))
            {
                StartAllAnimations();
            }
            else
            {
                StartAnimationsWithDelays();
            }
        }

        public override void Update()
        {
            foreach (EffectAnimation thisAnimation in Animations)
            {
                if (thisAnimation.IsCompleted())
                {
                    continue;
                }
                if(!thisAnimation.IsStarted)
                {
                    continue;
                }

                thisAnimation.Update();
            }
        }

        private void StartAnimationsWithDelays()
        {
            if (Animations.Count == 0)
            {
                return;
            }

            StartAnimation(Animations[0]);

            // The delays add up: with 0.2, children 1, 2 and 3 start at 0.2, 0.4 and 0.6 s.
            var delay = DelayBetweenAnimations;
            for (int i = 1; i < Animations.Count; ++i)
            {
                // Copied into a local inside the loop, so each lambda captures its own child
                // rather than the shared loop index.
                var animation = Animations[i];
                TweenFactory.DelayedCall(delay, () => { StartAnimation(animation); });
                delay += DelayBetweenAnimations;
            }
        }

        private void StartAllAnimations()
        {
            foreach (EffectAnimation animation in Animations)
            {
                StartAnimation(animation);
            }
        }

        private void StartAnimation(EffectAnimation effectAnimation)
        {
            // AddOnce removes the listener after the child's first completion.
            effectAnimation.CompleteSignal.AddOnce(HandleAnimationComplete);
            effectAnimation.Start();
        }

        private void HandleAnimationComplete(EffectAnimation animation)
        {
            if (IsCompleted())
            {
                CompleteSignal.Dispatch(this);
            }
        }

        /// <summary>
        /// Returns the live list, so changes made by the caller affect the group.
        /// </summary>
        public List<EffectAnimation> GetAnimationList() {
            return Animations;
        }

    }
}
