using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Takes the spent sun off the counter at once and lets the queue go on; it completes when the
    /// counter's deduct animation time has passed.
    /// </summary>
    public class DeductSunAnimation : EffectAnimation
    {
        public DebuffInfo Info;
        public SunCountView SunView;

        private float TimeLeft;
        private bool IsComplete;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return IsStarted;
        }

        protected override void OnStarted()
        {
            SunView.DeductSun(Info.AmountDeducted, Info.IsForFacedownCard);
            TimeLeft = SunView.GetDeductAnimationTime();
        }

        public override void Update()
        {
            if (IsComplete)
            {
                return;
            }
            TimeLeft -= Time.deltaTime;
            if (TimeLeft <= 0f)
            {
                IsComplete = true;
                FinishAnimation();
            }
        }
    }
}
