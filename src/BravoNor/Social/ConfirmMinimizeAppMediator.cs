/*
 * Mediator for the minimize confirmation dialog. Yes, No and the close button each close the view
 * immediately, and nothing else is done here. Every listener added in OnRegister is removed in
 * OnRemove.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
    public class ConfirmMinimizeAppMediator : Mediator
    {
        [Inject]
        public ConfirmMinimizeAppView View { private get; set; }

        public override void OnRegister()
        {
            base.OnRegister();

            View.OnYesPressedSignal.AddListener(HandleYesPressed);
            View.OnNoPressedSignal.AddListener(HandleNoPressed);
            // The close button is handled the same way as No.
            View.OnCloseButtonClickedSignal.AddListener(HandleNoPressed);
        }

        public override void OnRemove()
        {
            base.OnRemove();

            View.OnYesPressedSignal.RemoveListener(HandleYesPressed);
            View.OnNoPressedSignal.RemoveListener(HandleNoPressed);
            View.OnCloseButtonClickedSignal.RemoveListener(HandleNoPressed);
        }

        private void HandleYesPressed()
        {
            View.CloseImmediately();
        }

        private void HandleNoPressed()
        {
            View.CloseImmediately();
        }
    }
}
