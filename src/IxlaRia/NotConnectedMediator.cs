/*
 * Handles the not-connected screen's Try Again button: it re-dispatches the connection gate signal
 * with the response stored on the view, then closes the view. The listener is added in OnRegister
 * and removed in OnRemove.
 */
using strange.extensions.mediation.impl;

namespace IxlaRia
{
    public class NotConnectedMediator : ScreenMediator
    {
        [Inject]
        public NotConnectedView View { get; set; }

        [Inject]
        public SocialNetworkConnectionGateSignal SocialNetworkConnectionGateSignal { get; set; }


        public override void OnRegister()
        {
            base.OnRegister();
            View.OnTryAgainButtonClickedSignal.AddListener(OnTryAgainButtonClicked);
        }

        private void OnTryAgainButtonClicked()
        {
            // View.Response is sent before the view is closed.
            SocialNetworkConnectionGateSignal.Dispatch(View.Response);
            View.Close();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnTryAgainButtonClickedSignal.RemoveListener(OnTryAgainButtonClicked);
        }
    }
}
