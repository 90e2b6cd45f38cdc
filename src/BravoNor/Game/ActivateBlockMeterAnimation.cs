/*
 * Plays a block meter effect in three chained steps. First a tween fills the meter from its
 * current fill to full with the glow on. Then a delayed call holds it full for a set time. Finally
 * a second tween drains it from full to empty with the glow off. Each step starts from the
 * previous step's onComplete, so completion is reported only after the drain ends.
 */
using BravoNor.Utilities;

namespace BravoNor.Game
{
    public class ActivateBlockMeterAnimation : EffectAnimation
    {
        public BlockMeterViewComponent BlockMeter;

        [Inject] public TweenFactory TweenFactory { private get; set; }

        public BlockMeterAnimationProperties AnimProperties;
        private bool IsComplete;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        /// <summary>
        /// This returns true from the start, unlike IsCompleted, which waits for the drain to
        /// finish.
        /// </summary>
        public override bool CanYield()
        {
            return true;
        }

        protected override void OnStarted()
        {
            FillMeter();
        }

        private void FillMeter()
        {
            BlockMeterFillDirection fillDirection = AnimProperties.FillDirection;
            BlockMeter.SetFillDirection(fillDirection);
            BlockMeter.SetGlowActive(true);

            float timeToFillForBlock = AnimProperties.TimeToFillForBlock;
            // The tween starts from the meter's present fill rather than zero, so a partly filled
            // meter only tops up.
            LTDescr tweenDescr = TweenFactory.Value(BlockMeter.gameObject, BlockMeter.SetFillPercentage, BlockMeter.FillPercentage,
               1.0f, timeToFillForBlock);
            tweenDescr.onComplete = DelayDepleteMeter;
        }

        private void DelayDepleteMeter()
        {
            float delay = AnimProperties.TimeToHoldFullMeter;
            TweenFactory.DelayedCall(delay, DepleteMeter);
        }

        private void DepleteMeter()
        {
            BlockMeter.SetGlowActive(false);

            float timeToDeplete = AnimProperties.TimeToDepleteFullMeter;
            // The drain starts from 1.0 because the hold step leaves the meter full.
            LTDescr tweenDescr = TweenFactory.Value(BlockMeter.gameObject, BlockMeter.SetFillPercentage, 1.0f,
                0.0f, timeToDeplete);
            tweenDescr.onComplete = HandleComplete;
        }

        private void HandleComplete()
        {
            // The flag is set before dispatch so that listeners which query IsCompleted see true.
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
