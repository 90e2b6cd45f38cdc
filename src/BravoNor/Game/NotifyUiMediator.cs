/*
 * Base mediator that calls the subclass's OnEnter each time StartUiIntroSignal is dispatched while
 * the mediator is registered; the listener is added in OnRegister and removed in OnRemove.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
    public abstract class NotifyUiMediator : Mediator
    {
        [Inject]
        public StartUiIntroSignal NotificationIntroSignal { private get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            NotificationIntroSignal.AddListener(HandleSignal);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            NotificationIntroSignal.RemoveListener(HandleSignal);
        }

        private void HandleSignal()
        {
            OnEnter();
        }

        protected abstract void OnEnter();
    }
}
