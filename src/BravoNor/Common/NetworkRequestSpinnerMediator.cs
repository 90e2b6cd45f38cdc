/*
 * Shows and hides the foreground network request spinner in response to two global signals. It
 * adds its listeners when registered and removes them when removed, so the view gets no calls once
 * the mediator is gone.
 */
using BravoNor.NetworkRequest;
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
    public class NetworkRequestSpinnerMediator : Mediator
    {
        [Inject]
        public NetworkRequestSpinnerView View { private get; set; }

        [Inject]
        public ShowForegroundNetworkRequestSpinnerSignal ShowForegroundNetworkRequestSpinnerSignal { private get; set; }

        [Inject]
        public HideForegroundNetworkRequestSpinnerSignal HideForegroundNetworkRequestSpinnerSignal { private get; set; }

        public override void OnRegister()
        {
            // These signals are injected rather than owned by the view, so any code that
            // dispatches them drives this spinner.
            this.ShowForegroundNetworkRequestSpinnerSignal.AddListener(this.ShowForegroundNetworkRequestSpinner);
            this.HideForegroundNetworkRequestSpinnerSignal.AddListener(this.HideForegroundNetworkRequestSpinner);
        }

        public override void OnRemove()
        {
            this.ShowForegroundNetworkRequestSpinnerSignal.RemoveListener(this.ShowForegroundNetworkRequestSpinner);
            this.HideForegroundNetworkRequestSpinnerSignal.RemoveListener(this.HideForegroundNetworkRequestSpinner);
        }

        private void ShowForegroundNetworkRequestSpinner()
        {
            // Show and hide only toggle the root object, so repeated calls have no added effect.
            View.ShowForegroundDownloadView();
        }

        private void HideForegroundNetworkRequestSpinner()
        {
            View.HideForegroundDownloadView();
        }
    }
}
