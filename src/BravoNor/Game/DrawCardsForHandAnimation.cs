/*
 * Runs a set of per-card draw animations together as one queued animation. Each card is added with
 * its destination taken from the hand view. On start, every child gets its index and the total
 * count, is hooked up to the group's handlers, and is started. The group counts as complete once
 * it has started and every child reports complete. It dispatches CompleteSignal from each child
 * completion that passes this check, or right after starting if all children are already done.
 * IdleSignal fires when the number of idle notifications reaches the number of children.
 */
using strange.extensions.signal.impl;
using System.Collections.Generic;

namespace BravoNor.Game
{
    public class DrawCardsForHandAnimation : EffectAnimation
    {
        private readonly List<DrawCardAnimation> Animations = new List<DrawCardAnimation>();
        /// <summary>
        /// Incremented once per idle dispatch from any child and never reset.
        /// </summary>
        private int NumIdleAnimations = 0;

        public readonly Signal IdleSignal = new Signal();

        public DrawCardsForHandAnimation()
        {
        }

        public void AddDrawCardAnimation(DrawCardAnimation childAnim, CardView card, HandView hand)
        {
            // The destination is computed when the card is added, from the hand's layout at that
            // moment.
            childAnim.Destination = hand.GetTargetCardPosition(card);
            childAnim.Card = card;
            childAnim.Hand = hand;

            Animations.Add(childAnim);
        }

        /// <summary>
        /// Only affects children already added; any added afterwards keep their own type.
        /// </summary>
        public void SetAnimationType(DrawAnimationType animationType)
        {
            foreach (DrawCardAnimation spdAnimation in Animations)
            {
                spdAnimation.AnimationType = animationType;
            }
        }

        private bool AnimationsAreComplete()
        {
            foreach (DrawCardAnimation spdAnimation in Animations)
            {
                if (!spdAnimation.IsCompleted())
                {
                    return false;
                }
            }
            return true;
        }

        public override bool IsCompleted()
        {
            // The IsStarted guard keeps an unstarted group from reporting complete, which an empty
            // or already-finished child list would otherwise do.
            return IsStarted && AnimationsAreComplete();
        }

        public override bool CanYield()
        {
            // Always false, so a queue walking its list stops here until the group is removed as
            // complete.
            return false;
        }

        protected override void OnStarted()
        {
            StartChildAnimations();
        }

        private void StartChildAnimations()
        {
            for (int i = 0; i < Animations.Count; ++i)
            {
                StartAnimationAt(i);
            }

            // Covers children that finish during their own Start, and the empty case, where no
            // child would ever trigger the check.
            TryDispatchCompleteSignal();
        }

        private void StartAnimationAt(int index)
        {
            DrawCardAnimation SPDAnim = Animations[index];
            SPDAnim.IndexInAnimation = index;
            SPDAnim.NumCardsInAnimation = Animations.Count;
            SPDAnim.CompleteSignal.AddListener(HandleChildAnimationComplete);
            SPDAnim.IdleSignal.AddListener(HandleChildAnimationIsIdle);
            SPDAnim.Start();
        }

        private void HandleChildAnimationIsIdle()
        {
            NumIdleAnimations++;
            // For example, with 4 children the signal fires on the 4th idle notification.
            if (NumIdleAnimations == Animations.Count)
            {
                IdleSignal.Dispatch();
            }
        }

        private void HandleChildAnimationComplete(EffectAnimation animation)
        {
            TryDispatchCompleteSignal();
        }

        private void TryDispatchCompleteSignal()
        {
            if (IsCompleted())
            {
                CompleteSignal.Dispatch(this);
            }
        }

        /// <summary>
        /// Only sets each current child's PauseAfterIdle flag; the group itself does nothing
        /// further.
        /// </summary>
        public void PauseOnIdle()
        {
            foreach (DrawCardAnimation spdAnimation in Animations)
            {
                spdAnimation.PauseAfterIdle = true;
            }
        }

        /// <summary>
        /// Resumes every child; this does not mark the group complete.
        /// </summary>
        public void Finish()
        {
            foreach (DrawCardAnimation spdAnimation in Animations)
            {
                spdAnimation.Resume();
            }
        }
    }
}
