using BravoNor.Game;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// Sets the phase indicator to the new phase, then waits WaitAnimationTime seconds for its
    /// label to change. With CanYieldNow the queue goes on during the wait.
    /// </summary>
    public class UpdatePhaseIndicatorEffectAnimation : EffectAnimation
    {
        public Turn NewPhase;
        public PhaseIndicatorViewComponent PhaseView;
        public float WaitAnimationTime;
        public bool CanYieldNow;

        private float TimeWaited;
        private bool IsComplete;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return CanYieldNow || IsComplete;
        }

        protected override void OnStarted()
        {
            if (PhaseView != null)
            {
                PhaseView.SetPhase(NewPhase);
            }
            TimeWaited = 0f;
        }

        public override void Update()
        {
            if (IsComplete)
            {
                return;
            }
            TimeWaited += Time.deltaTime;
            if (TimeWaited >= WaitAnimationTime)
            {
                IsComplete = true;
                FinishAnimation();
            }
        }
    }
}
