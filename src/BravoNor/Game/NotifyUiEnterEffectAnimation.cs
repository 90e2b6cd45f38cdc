/*
 * Effect animation that finishes as soon as it starts. It dispatches StartUiIntroSignal, to which
 * NotifyUiMediator subclasses respond with OnEnter, then marks itself complete and reports so on
 * CompleteSignal.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class NotifyUiEnterEffectAnimation : EffectAnimation
    {
        [Inject]
        public StartUiIntroSignal NotificationIntroSignal { private get; set; }

        private bool Complete;

        public override bool IsCompleted()
        {
            return Complete;
        }

        public override bool CanYield()
        {
            return Complete;
        }

        protected override void OnStarted()
        {
            NotificationIntroSignal.Dispatch();
            Complete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
