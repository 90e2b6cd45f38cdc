/*
 * Animates FaderView between hidden (0) and shown (1) over real time read from TimeProvider. A
 * show or hide request stores which completion signal to fire and starts a linear lerp from the
 * current value; LateUpdate advances it each frame, pushes the value through SetColorAlpha and
 * fires the stored signal once the end time passes.
 */
using BravoNor.Common;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.api;
using strange.extensions.signal.impl;

namespace BravoNor.UI
{
    public class FaderViewMediator : Mediator
    {
        [Inject]
        public FaderView View { private get; set; }

        [Inject]
        public TimeProvider TimeProvider { private get; set; }

        private float Start;
        private float Current;
        private float Target;

        private float LerpStartTime;
        private float LerpEndTime;

        /// <summary>
        /// False while a lerp is running; LateUpdate does nothing once it is true.
        /// </summary>
        bool ReachedTarget;

        private Signal OnReachedTargetSignal;

        public override void OnRegister()
        {
            this.View.ShowRequestedSignal.AddListener(this.HandleShowRequested);
            this.View.HideRequestedSignal.AddListener(this.HandleHideRequested);

            float startingAlpha = this.View.StartShown ? 1f : 0f;
            // With both lerp times at -1, the first LateUpdate finds the time past the end,
            // applies the starting alpha and fires nothing, as no completion signal is stored yet.
            this.SnapTo(startingAlpha);
        }

        public override void OnRemove()
        {
            this.View.ShowRequestedSignal.RemoveListener(this.HandleShowRequested);
            this.View.HideRequestedSignal.RemoveListener(this.HandleHideRequested);
        }

        private void HandleShowRequested()
        {
            // A later request replaces this, so an interrupted show never fires
            // BecameFullyShownSignal.
            this.OnReachedTargetSignal = this.View.BecameFullyShownSignal;
            this.StartLerpTo(1f, this.View.ShowFaderTime);
        }

        private void HandleHideRequested()
        {
            this.OnReachedTargetSignal = this.View.BecameFullyHiddenSignal;
            this.StartLerpTo(0f, this.View.HideFaderTime);
        }

        private void StartLerpTo(float target, float time)
        {
            this.LerpStartTime = this.TimeProvider.GetRealTimeSinceStartup();
            this.LerpEndTime = this.LerpStartTime + time;

            // Starts from the current value, so hiding at 0.6 runs 0.6 to 0 over the full
            // HideFaderTime.
            this.Start = this.Current;
            this.Target = target;

            this.ReachedTarget = false;
        }

        private void LateUpdate()
        {
            if (!this.ReachedTarget)
            {
                float realTimeSinceStartup = this.TimeProvider.GetRealTimeSinceStartup();

                float progress = CalcInterpolator(realTimeSinceStartup, ref this.ReachedTarget);

                float newAlpha = this.Start + (this.Target - this.Start) * progress;

                this.View.SetColorAlpha(newAlpha);

                this.Current = newAlpha;

                if(this.ReachedTarget)
                {
                    if(this.OnReachedTargetSignal != null)
                    {
                        this.OnReachedTargetSignal.Dispatch();
                    }
                }
            }
        }

        private float CalcInterpolator(float currentTime, ref bool reachedTarget)
        {
            if (currentTime < this.LerpStartTime)
            {
                return 0;
            }

            // Checked before the division, so a zero duration finishes on the next frame instead
            // of dividing by zero.
            if(currentTime >= this.LerpEndTime)
            {
                reachedTarget = true;
                return 1f;
            }

            // Linear progress: starting at 10 with a 0.5 duration, time 10.25 gives 0.5.
            return (currentTime - this.LerpStartTime) / (this.LerpEndTime - this.LerpStartTime);
        }

        private void SnapTo(float alpha)
        {
            this.Start = this.Current = this.Target = alpha;
            this.LerpStartTime = -1;
            this.LerpEndTime = -1;
        }
    }
}
