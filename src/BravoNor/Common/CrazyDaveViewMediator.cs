/*
 * Bridges one CrazyDaveView to the shared signals. The view's intro, outro and input events are
 * forwarded outward, and shared show, message and hide requests are applied to the view.
 * OnRegister and OnRemove add and remove the same set of listeners, so a removed view stops
 * receiving dispatches. Hiding can be gated: when the view's WaitForCutoutClicked is set, a hide
 * request is ignored until a scrim-hole click has arrived.
 */
using strange.extensions.mediation.impl;
using BravoNor.Application;

namespace BravoNor.Common
{
    public class CrazyDaveViewMediator : Mediator
    {
        [Inject]
        public CrazyDaveView View { private get; set; }

        [Inject]
        public CrazyDaveIntroCompleteSignal IntroCompleteSignal { private get; set; }
        [Inject]
        public CrazyDaveOutroCompleteSignal OutroCompleteSignal { private get; set; }
        [Inject]
        public ShowCrazyDaveMessageSignal ShowMessageSignal { private get; set; }
        [Inject]
        public ShowCrazyDaveSignal ShowSignal { private get; set; }
        [Inject]
        public HideCrazyDaveSignal HideSignal { private get; set; }
        [Inject]
        public CrazyDaveTappedSignal TappedSignal { private get; set; }

        [Inject]
        public ScrimHoleObjectClickedSignal ScrimHoleObjectClickedSignal { private get; set; }

        /// <summary>
        /// Set to true on the first scrim-hole click and never cleared, so every later hide request
        /// passes.
        /// </summary>
        bool AllCriteriaToHideMet;

        public override void OnRegister()
        {
            View.IntroCompleteSignal.AddListener (IntroCompleteSignal.Dispatch);
            View.OutroCompleteSignal.AddListener(OutroCompleteSignal.Dispatch);
            View.InputReceivedSignal.AddListener(TappedSignal.Dispatch);
            ShowSignal.AddListener(View.Show);
            HideSignal.AddListener(HandleHideSignalReceived);
            ShowMessageSignal.AddListener(View.ShowMessage);

            ScrimHoleObjectClickedSignal.AddListener(HandleScrimHoleObjectClickedSignalReceived);

        }

        public override void OnRemove()
        {
            // Removal works because method-group delegates with the same target and method compare
            // equal to the ones added in OnRegister.
            View.IntroCompleteSignal.RemoveListener (IntroCompleteSignal.Dispatch);
            View.OutroCompleteSignal.RemoveListener(OutroCompleteSignal.Dispatch);
            View.InputReceivedSignal.RemoveListener(TappedSignal.Dispatch);
            ShowSignal.RemoveListener(View.Show);
            HideSignal.RemoveListener(HandleHideSignalReceived);
            ShowMessageSignal.RemoveListener(View.ShowMessage);

            ScrimHoleObjectClickedSignal.RemoveListener(HandleScrimHoleObjectClickedSignalReceived);
        }

        private void HandleHideSignalReceived ()
        {
            HandleHide();
        }

        /// <summary>
        /// The click records the criterion and also tries to hide right away. A view gated on the
        /// click therefore hides on the click, even if no hide request has come.
        /// </summary>
        private void HandleScrimHoleObjectClickedSignalReceived()
        {
            AllCriteriaToHideMet = true;
            HandleHide();
        }

        private void HandleHide()
        {
            // With WaitForCutoutClicked false, any hide request hides. With it true and no click
            // yet, the request is dropped, not deferred.
            if (AllCriteriaToHideMet || !View.WaitForCutoutClicked)
            {
                View.Hide();
            }
        }
    }
}
