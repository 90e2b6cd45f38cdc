/*
 * Removes hidden sun from a counter view one unit at a time, spread over the view's deduct
 * animation time. OnStarted reads the hidden amount and schedules one delayed DeductSun per unit.
 * Each call deducts one unit, and the last one marks the animation complete and dispatches
 * CompleteSignal. CanYield is true from the start, while IsCompleted waits for the last deduction.
 */
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public class UnhideSunAnimation : EffectAnimation
    {
        public SunCountView View;

        private int HiddenAmount;

		private bool IsComplete;
	
		[Inject]
		public TweenFactory TweenFactory { private get; set; }
		
        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return true;
        }

        protected override void OnStarted()
        {
            // The amount must be positive, because completion happens only when DeductSun counts
            // it down to zero.
            HiddenAmount = View.GetHiddenAvailableSun();

            float animTime = View.GetDeductAnimationTime();
            // The calls are spaced evenly: with 1.0 seconds and 4 hidden sun, they run at 0, 0.25,
            // 0.5 and 0.75 seconds.
            float deductPerHiddenSunTime = animTime / HiddenAmount;

            for (int i = 0; i < HiddenAmount; i++)
            {
                TweenFactory.DelayedCall(deductPerHiddenSunTime * i, DeductSun);
            }
        }

        private void DeductSun()
        {
            View.DeductHiddenSun(1);
            HiddenAmount -= 1;

            // Completion follows the local countdown, so it depends only on the number of
            // scheduled calls, not on the view's own count.
            if(HiddenAmount == 0)
            {
                IsComplete = true;
                CompleteSignal.Dispatch(this);
            }
        }
    }
}
