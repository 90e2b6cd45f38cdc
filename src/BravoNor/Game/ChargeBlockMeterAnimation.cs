/*
 * Plays the charge step of a block meter. It fires the life counter's charge trigger and then
 * tweens the meter's fill from its current percentage to TargetPercentage. BlockMeter,
 * AnimProperties, LifeCounterAnimator and TargetPercentage must be set before start. The animation
 * completes when the tween ends.
 */
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public class ChargeBlockMeterAnimation : EffectAnimation
    {
        private static readonly AnimationParameter ChargeTrigger = new AnimationParameter
        {
            Name = "ChargeTrigger"
        };

        [Inject]
        public TweenFactory TweenFactory { private get; set; }

        public BlockMeterViewComponent BlockMeter;
        public BlockMeterAnimationProperties AnimProperties;
        public Animator LifeCounterAnimator;
        public float TargetPercentage;

        private bool IsComplete;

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
            LifeCounterAnimator.SetTrigger(ChargeTrigger.Id);
            FillMeter();
        }

        private void FillMeter()
        {
            BlockMeterFillDirection fillDirection = AnimProperties.FillDirection;
            BlockMeter.SetFillDirection(fillDirection);

            // The full fill time is used whatever the distance. Going from 0.2 to 0.3 takes as
            // long as going from 0 to 1.
            float fullTimeSeconds = AnimProperties.TimeToFill;

            // The tween is tied to the meter's game object and passes each interpolated value to
            // SetFillPercentage.
            LTDescr tween = TweenFactory.Value(BlockMeter.gameObject,
                                              BlockMeter.SetFillPercentage,
                                              BlockMeter.FillPercentage,
                                              TargetPercentage,
                                              fullTimeSeconds);
            // Completion follows the tween, not the animator trigger.
            tween.onComplete = HandleComplete;
        }

        private void HandleComplete()
        {
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
