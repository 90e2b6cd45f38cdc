/*
 * Runs the landing-screen store tutorial when the mediator registers. If the tutorial model says
 * the tutorial should not show, it dispatches the signal that removes the top HUD override and
 * stops listening. Otherwise, after a 0.1 second delay, it plays the view's message list through
 * the message runner and dispatches the seen signal. When the runner reports completion, it
 * unsubscribes and opens the store on the Packs tab.
 */
using BravoNor.Common;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;

namespace BravoNor.Store
{
    public class LandingScreenStoreTutorialViewMediator : Mediator
    {
        [Inject] public LandingScreenStoreTutorialView View { private get; set; }
        [Inject] public CrazyDaveMessageRunner MessageRunner { private get; set; }
        [Inject] public StoreTutorialModel StoreTutorialModel { private get; set; }
        [Inject] public ShowStoreSignal ShowStoreSignal { private get; set; }
        [Inject] public LandingScreenStoreTutorialSeenSignal LandingScreenStoreTutorialSeenSignal { private get; set; }
        [Inject] public RemoveOverrideTopHudConfigSignal RemoveOverrideTopHudConfigSignal { private get; set; }

        public override void OnRegister()
        {
            // The listener is added before the show-or-skip decision and removed on every path
            // that ends the tutorial, and again in OnRemove.
            MessageRunner.CompleteSignal.AddListener(HandleMessagesComplete);
            HandleScreenLoadFinished();
        }

        public override void OnRemove()
        {
            RemoveListeners();
        }

        private void RemoveListeners()
        {
            MessageRunner.CompleteSignal.RemoveListener(HandleMessagesComplete);
        }

        private void HandleScreenLoadFinished()
        {
            if (!StoreTutorialModel.ShouldShowLandingScreenStoreTutorial())
            {
                RemoveOverrideTopHudConfigSignal.Dispatch();
                RemoveListeners();
                return;
            }

            TweenFactory.GetInstance().DelayedCall(0.1f, StartTutorial);
        }

        private void StartTutorial()
        {
            MessageRunner.Start(View.GetMessageList());
            LandingScreenStoreTutorialSeenSignal.Dispatch();
        }

        private void HandleMessagesComplete()
        {
            RemoveListeners();
            ShowStoreSignal.Dispatch(StoreTab.Packs);
        }
    }
}
