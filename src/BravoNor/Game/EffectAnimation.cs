/*
 * Base class for animations run by the effect queue. Start sets IsStarted, then calls the
 * subclass's OnStarted. Subclasses report progress through IsCompleted and CanYield, and call
 * FinishAnimation to clear tracked tweens and dispatch CompleteSignal. Cancel marks the animation
 * cancelled, cancels every tween in RunningTweens and then calls OnCanceled.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public abstract class EffectAnimation
    {
        public bool IsStarted { get; private set; }

        public bool IsCancelled { get; private set; }

        protected EffectAnimation()
        {
            IsStarted = false;
        }

        public void Start()
        {
            // Set before OnStarted, so a subclass that completes during OnStarted already counts
            // as started; DrawCardsForHandAnimation's IsCompleted relies on this.
            IsStarted = true;
            OnStarted();
        }

        public abstract bool IsCompleted();

        public abstract bool CanYield();

        public virtual void Update()
        {
        }

        public void Cancel()
        {
            IsCancelled = true;
            // Cancels and then clears the tracked tweens before the subclass's OnCanceled runs.
            CancelRunningTweens();
            OnCanceled();
        }

        protected virtual void CancelRunningTweens()
        {
            foreach (var tween in RunningTweens)
            {
                tween.cancel();
            }

            RunningTweens.Clear();
        }

        protected abstract void OnStarted();

        public readonly Signal<EffectAnimation> CompleteSignal = new Signal<EffectAnimation>();
        /// <summary>
        /// Subclasses add their tweens here so that Cancel can stop them.
        /// </summary>
        protected readonly List<LTDescr> RunningTweens = new List<LTDescr>();

        protected virtual void OnCanceled()
        {
        }

        public virtual string Print()
        {
            return GetType().ToString();
        }

        protected void FinishAnimation()
        {
            RunningTweens.Clear();
            CompleteSignal.Dispatch(this);
        }
    }
}
