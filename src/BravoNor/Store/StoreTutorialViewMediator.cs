/*
 * Runs the in-store tutorial for its view. When offers load, it checks the model and either stands
 * down or places the scrim over the tutorial pack, starts the guide messages, locks store
 * scrolling and reports the tutorial as seen. The overlay animates in only after the messages
 * finish. A purchase attempt or a store error closes the tutorial, restoring scrolling and the
 * normal top HUD. The model's IsTutorialOpen flag tracks registration.
 */
using BravoNor.Common;
using BravoNor.Purchasing;
using BravoNor.UI;
using strange.extensions.mediation.impl;


namespace BravoNor.Store
{
    public class StoreTutorialViewMediator : Mediator
    {
        [Inject]
        public StoreTutorialView View
        {
            private get;
            set;
        }

        [Inject]
        public CrazyDaveMessageRunner MessageRunner
        {
            private get;
            set;
        }

        [Inject]
        public StoreTutorialModel StoreTutorialModel
        {
            private get;
            set;
        }

        [Inject]
        public HandlePurchaseOrPopGemStoreSignal PurchaseAttemptedSignal
        {
            private get;
            set;
        }
        
        [Inject]
        public ShowGenericErrorMessageBoxSignal ShowGenericErrorMessageBoxSignal
        {
            private get;
            set;
        }

        [Inject]
        public OnOffersLoadedSignal OnOffersLoadedSignal
        {
            private get;
            set;
        }

        [Inject]
        public ChangeStoreScrollabilitySignal ChangeStoreScrollabilitySignal
        {
            private get;
            set;
        }

        [Inject]
        public StoreTutorialSeenSignal StoreTutorialSeenSignal
        {
            private get;
            set;
        }

        [Inject]
        public RemoveOverrideTopHudConfigSignal RemoveOverrideTopHudConfigSignal
        {
            private get;
            set;
        }


        [Inject]
        public BackButtonSignal BbSignal
        {
            private get;
            set;
        }

        /// <summary>
        /// Listeners are added here and taken off together by RemoveListeners, so each handler
        /// added must also appear there.
        /// </summary>
        public override void OnRegister()
        {
            StoreTutorialModel.IsTutorialOpen = true;

            OnOffersLoadedSignal.AddListener(HandleOffersLoaded);
            MessageRunner.CompleteSignal.AddListener(HandleMessagesComplete);
            PurchaseAttemptedSignal.AddListener(HandlePurchaseAttempted);
            ShowGenericErrorMessageBoxSignal.AddListener(HandleErrorDisplayedInStore);
            BbSignal.AddListener(BackButtonLaunchDetected);
        }

        /// <summary>
        /// Back only restores the normal top HUD; the listeners and scroll lock are left as they
        /// are.
        /// </summary>
        private void BackButtonLaunchDetected()
        {
            RemoveOverrideTopHudConfigSignal.Dispatch();
        }

        public override void OnRemove()
        {
            StoreTutorialModel.IsTutorialOpen = false;
            RemoveListeners();

        }

        private void RemoveListeners()
        {
            OnOffersLoadedSignal.RemoveListener(HandleOffersLoaded);
            MessageRunner.CompleteSignal.RemoveListener(HandleMessagesComplete);
            PurchaseAttemptedSignal.RemoveListener(HandlePurchaseAttempted);
            ShowGenericErrorMessageBoxSignal.RemoveListener(HandleErrorDisplayedInStore);
            BbSignal.RemoveListener(BackButtonLaunchDetected);
        }

        /// <summary>
        /// When the tutorial should not run, the HUD override is dropped and every listener
        /// removed, so later purchases or errors in this store do not reach the hide path.
        /// </summary>
        private void HandleOffersLoaded(StoreOffers offers)
        {
            if (!StoreTutorialModel.ShouldShowStoreTutorial())
            {
                RemoveOverrideTopHudConfigSignal.Dispatch();
                RemoveListeners();

                return;
            }

            StoreOffer tutorialOffer = StoreTutorialModel.GetTutorialOffer();
            var packOffers = offers.GetOffersByPlacement(StoreOffers.PACKS_PLACEMENT);
            // IndexOf returns -1 when the tutorial offer is not among the pack offers, and Max
            // turns that into 0, the first slot. Example: tutorial offer third in packs gives
            // index 2.
            int index = System.Math.Max(packOffers.IndexOf(tutorialOffer), 0);
            View.SetScrimToPositionInStore(index);

            // Only the offers listener is dropped here, so a second offers load does not restart
            // the messages; the purchase, error and back listeners stay active.
            OnOffersLoadedSignal.RemoveListener(HandleOffersLoaded);
            MessageRunner.Start(View.GetMessageList());
            ChangeStoreScrollabilitySignal.Dispatch(false);
            StoreTutorialSeenSignal.Dispatch();
        }

        private void HandlePurchaseAttempted(PurchaseRequest purchaseRequest)
        {
            HideTutorial();
        }

        private void HandleErrorDisplayedInStore(GenericErrorMessageBoxParameters obj)
        {
            HideTutorial();
        }

        /// <summary>
        /// Undoes everything the start did: restores the top HUD, stops listening, re-enables
        /// scrolling and plays the exit animation.
        /// </summary>
        private void HideTutorial()
        {
            RemoveOverrideTopHudConfigSignal.Dispatch();

            RemoveListeners();
            ChangeStoreScrollabilitySignal.Dispatch(true);
            View.Hide();
        }

        private void HandleMessagesComplete()
        {
            MessageRunner.CompleteSignal.RemoveListener(HandleMessagesComplete);
            View.Show();
        }
    }
}
