/*
 * Runs effect animations in order, once per Update. The walk goes from the front of the list:
 * cancelled animations are dropped, unstarted ones are started along with their sound event, then
 * each is updated and removed once complete. The walk moves on only while the current animation
 * can yield, so the first one that cannot yield holds back all later ones. Animations inserted at
 * the front are also started at the beginning of the next Update, even if the walk stops before
 * reaching them. Cancelled animations leave the list on the next Update.
 */
using System.Collections.Generic;
using BravoNor.Common;

namespace BravoNor.Game
{
    public class EffectAnimationQueue
    {
        private readonly SoundEventExecutor SoundExecutor;

        /// <summary>
        /// The [Construct] attribute marks this constructor as the one the injector uses.
        /// </summary>
        [Construct]
        public EffectAnimationQueue(SoundEventExecutor soundExecutor)
        {
            SoundExecutor = soundExecutor;
        }

        public EffectAnimationQueue()
        {
        }

        protected readonly List<EffectAnimation> Animations = new List<EffectAnimation>();
        private readonly List<EffectAnimation> FrontAnimations = new List<EffectAnimation>();

        public bool IsEmpty()
        {
            return Animations.Count == 0;
        }

        /// <summary>
        /// Returns true when the queue is empty.
        /// </summary>
        public bool CanYield()
        {

            foreach (EffectAnimation anim in Animations)
            {
                if (!anim.CanYield())
                {
                    return false;
                }
            }
            return true;
        }

        public virtual void AddAnimation(EffectAnimation animation)
        {
            Animations.Add(animation);
        }

        public virtual void AddAnimationToFrontOfQueue(EffectAnimation animation)
        {
            // Also recorded in FrontAnimations. If A and then B are inserted, B sits at 0 and A at
            // 1, and A is still started even when B cannot yield.
            Animations.Insert(0, animation);
            FrontAnimations.Add(animation);
        }

        [Profiled]
        public void Update()
        {
            StartFrontAnimations();

            int index = 0;

            // The index advances only past animations that can yield; after a removal the next
            // animation shifts into the same index, so it stays put.
            while (Animations.Count > index)
            {
                EffectAnimation currentAnimation = Animations[index];

                if (currentAnimation.IsCancelled)
                {
                    Animations.Remove(currentAnimation);
                    continue;
                }

                if (!currentAnimation.IsStarted)
                {
                    StartAnimation(currentAnimation);
                }

                // A newly started animation also gets its first Update in the same frame.
                currentAnimation.Update();

                if (currentAnimation.IsCompleted())
                {
                    Animations.Remove(currentAnimation);
                    continue;
                }

                if (currentAnimation.CanYield())
                {
                    index++;
                    continue;
                }

                // The current animation is running and cannot yield, so nothing behind it is
                // started or updated this frame.
                break;
            }
        }

        private void StartFrontAnimations()
        {
            for (var i = 0; i < FrontAnimations.Count; i++)
            {
                var animation = FrontAnimations[i];
                // Skips front animations that have already started or been cancelled.
                if (ShouldStartAnimation(animation))
                {
                    StartAnimation(FrontAnimations[i]);
                }
            }

            // Cleared on every Update, so each front animation is started from here at most once.
            FrontAnimations.Clear();
        }
        
        private bool ShouldStartAnimation(EffectAnimation animation)
        {
            return !animation.IsStarted && !animation.IsCancelled;
        }

        [Profiled]
        private void StartAnimation(EffectAnimation currentAnimation)
        {
            currentAnimation.Start();
            // The sound event runs after the animation has started.
            SoundExecutor.Execute(currentAnimation);
        }

        public void CancelAllRunningAnimations()
        {
            for (int i = 0; i < Animations.Count; ++i)
            {
                var animation = Animations[i];
                // Animations that have not started are left as they are, and the walk in Update
                // will still start them later.
                if (!animation.IsStarted)
                {
                    continue;
                }
                if (animation.IsCancelled)
                {
                    continue;
                }

                animation.Cancel();
            }
        }

        /// <summary>
        /// Builds a debug listing such as "0 : &lt;type name&gt;", one line per queued animation.
        /// </summary>
        public override string ToString()
        {
            int numAnims = Animations.Count;
            string animQueueString = GetType().Name + ":\n";
            animQueueString += "Number of Animations: " + numAnims + "\n";
            int i;
            for (i = 0; i < numAnims; ++i)
            {
                animQueueString += i + " : " + Animations[i].Print() + "\n";
            }

            return animQueueString;
        }

    }
}
