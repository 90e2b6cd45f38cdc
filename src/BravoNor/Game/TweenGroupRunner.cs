/*
 * Tracks a group of tweens and calls OnComplete once the last of them finishes. AddTween sends
 * each tween's completion to HandleTweenComplete with the tween itself as the argument, which
 * removes it from the running list. Cancel stops every tracked tween, then Reset empties the list
 * and drops OnComplete.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Game
{
    public class TweenGroupRunner
    {
        public Action OnComplete;
        private readonly List<LTDescr> RunningTweens = new List<LTDescr>();

        public void Cancel()
        {
            foreach (LTDescr tween in RunningTweens)
            {
                tween.cancel();
            }

            // Reset clears OnComplete as well, so a cancelled group keeps no completion callback.
            Reset();
        }

        public void Reset()
        {
            RunningTweens.Clear();
            OnComplete = null;
        }

        public void AddTween(LTDescr tween)
        {
            // Replaces any completion callback already set on the tween.
            tween.onCompleteObject = HandleTweenComplete;
            tween.onCompleteParam = tween;

            RunningTweens.Add(tween);
        }

        private void HandleTweenComplete(object tween)
        {
            RunningTweens.Remove((LTDescr) tween);
            // Fires each time the list becomes empty. With two tweens added, the first completion
            // leaves a count of 1, and the second reaches 0 and calls OnComplete.
            if (IsComplete() && OnComplete != null)
            {
                OnComplete();
            }
        }

        private bool IsComplete()
        {
            return 0 == RunningTweens.Count;
        }
    }
}
