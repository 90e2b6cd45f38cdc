/*
 * Drives the pack preview screen's lifecycle. On registration it instantiates the preview view,
 * generates a presentation from the context's pack IDs, sets the header, and has the controller
 * set up the view and load resources. When loading completes, it marks the view ready, plays the
 * slide-in after two frames, and waits once for dismissal. Dismissal plays the slide-out and pops
 * the screen when that animation finishes.
 */
using System.Collections;
using BravoNor.Common;
using BravoNor.Engine.Utilities;
using strange.extensions.mediation.impl;

namespace BravoNor.Store
{
    public class PackPreviewScreenMediator : Mediator
    {
        private const string PACK_COULD_INCLUDE_LOCKEY = "PACK_COULD_INCLUDE";
        private const string PACK_WILL_INCLUDE_LOCKEY = "PACK_WILL_INCLUDE";
        
        [Inject] public PackPreviewScreen View { private get; set; }
        [Inject] public PackPreviewScreenController PackPreviewScreenController { private get; set; }
        [Inject] public PackPreviewPresentationGenerator PackPreviewPresentationGenerator { private get; set; }
        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public IRoutineRunner RoutineRunner { private get; set; }

        private PackPreviewScreenView PackPreviewScreenView;

        public override void OnRegister()
        {
            PackPreviewScreenView = View.InstantiatePackPreviewScreen();
            var packIds = View.GetContext().PackIds;
            var presentation = PackPreviewPresentationGenerator.GeneratePresentation(packIds);
            // The header depends only on the presentation, so it is set before the controller
            // fills the view.
            SetHeaderBasedOnPresentation(presentation);
            PackPreviewScreenController.Setup(PackPreviewScreenView, presentation);
            PackPreviewScreenController.LoadResources(HandleLoadComplete);
        }

        private void HandleLoadComplete()
        {
            View.SignalViewIsReady();

            // The coroutine yields two frames before sliding in.
            RoutineRunner.StartCoroutine(StupidDelayThenShow());
            
            // AddOnce means a single dismissal is handled, so the slide-out and screen pop cannot
            // be triggered twice.
            View.OnDismissedSignal.AddOnce(HandleDismissed);
        }

        private IEnumerator StupidDelayThenShow()
        {
            yield return null;
            yield return null;
            View.EntranceAnimation.PlaySlideIn();
        }

        private void HandleDismissed()
        {
            // The listener is attached before the slide-out plays, so the finished signal is not
            // missed.
            View.EntranceAnimation.SlideOutAnimFinishedSignal.AddListener(HandleSlideOutDone);
            View.EntranceAnimation.PlaySlideOut();
        }

        private void HandleSlideOutDone()
        {
            ScreenLoader.PopScreen();
        }

        /// <summary>
        /// Uses the "will include" key only when every group is guaranteed. A presentation with no
        /// groups also counts as guaranteed only.
        /// </summary>
        private void SetHeaderBasedOnPresentation(PackPreviewPresentation presentation)
        {
            bool onlyGuaranteed = true;
            foreach (var group in presentation.Groups)
            {
                if (!group.GuaranteedGroup)
                {
                    onlyGuaranteed = false;
                    break;
                }
            }

            PackPreviewScreenView.HeaderLabel.SetKey(onlyGuaranteed ? PACK_WILL_INCLUDE_LOCKEY : PACK_COULD_INCLUDE_LOCKEY);
        }
    }
}
