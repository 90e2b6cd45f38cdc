/*
 * Plays its animations one after another through a private EffectAnimationQueue. OnStarted hands
 * the first animation to the queue and ticks it once. Each completion removes the head of the list
 * and starts the next; when the list is empty, the sequence marks itself complete and dispatches
 * its own CompleteSignal. Update only ticks the private queue, so the owner must keep calling it.
 */
using BravoNor.Common;
using System.Collections.Generic;

namespace BravoNor.Game
{
    /// <summary>
    /// Effect animation type that runs a series of animations in sequence.
    /// </summary>
    public class SequencedEffectAnimation : EffectAnimation
    {
        readonly EffectAnimationQueue AnimationQueue;
        readonly List<EffectAnimation> Animations;
        bool IsComplete;
        /// <summary>
        /// While true, IsCompleted and CanYield stay false even after every animation has finished.
        /// </summary>
        public bool IsBlocking;
        
        public SequencedEffectAnimation(SoundEventExecutor soundExecutor)
        {
            AnimationQueue = new EffectAnimationQueue(soundExecutor);
            Animations = new List<EffectAnimation>();
        }

        /// <summary>
        /// Adds an animation to the end of the sequence.
        /// </summary>
        public void AddAnimation(EffectAnimation animation)
        {
            Animations.Add(animation);
        }

        /// <summary>
        /// Adds a sequence of animations to the sequence of animations.
        /// </summary>
        public void AddAnimations(IEnumerable<EffectAnimation> animations)
        {
            Animations.AddRange(animations);
        }

        public override bool IsCompleted()
        {
            return IsComplete && !IsBlocking;
        }

        public override bool CanYield()
        {
            return IsComplete && !IsBlocking;
        }

        protected override void OnStarted()
        {
            StartNextAnimation();
            Update(); // start play immediately
        }

        public override void Update()
        {
            AnimationQueue.Update();
        }

        void StartNextAnimation()
        {
            // A sequence started with no animations completes at once.
            if (Animations.Count == 0)
            {
                IsComplete = true;
                CompleteSignal.Dispatch(this);
                return;
            }

            EffectAnimation animation = Animations[0];
            animation.CompleteSignal.AddListener(HandleAnimationComplete);
            AnimationQueue.AddAnimation(animation);
        }

        void HandleAnimationComplete(EffectAnimation animation)
        {
            animation.CompleteSignal.RemoveListener(HandleAnimationComplete);

            // Index 0 is always the running animation, because only the head of the list is ever
            // handed to the queue.
            Animations.RemoveAt(0);
            StartNextAnimation();
        }
    }
}
