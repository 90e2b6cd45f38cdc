/*
 * Mediator that binds PersistentStoreView to the store's signals and models. OnRegister subscribes
 * to offer-loading, scrollability, tab, badge and pack-opening signals, marks the store as visible
 * and syncs the badge; OnRemove removes each of those listeners and clears the flag. When offers
 * arrive, they are placed into the tabs by placement name, and a closure is built that marks a
 * tab's offers as seen whenever that tab is shown. The closure also recomputes the new-offer count
 * in the aggregator, whose count-changed signal feeds the featured badge. Tab changes from the
 * view's buttons and from ShowStoreTabSignal both end in ShowStoreTab.
 */
using System;
using System.Collections.Generic;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.GameOver;
using BravoNor.PackOpening;
using BravoNor.Purchasing;
using BravoNor.Quests;
using BravoNor.UI;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Store
{
    public sealed class PersistentStoreViewMediator : StoreViewMediator
    {
        /// <summary>
        /// Maps each offer to its instantiated view. It is filled in AddOfferGameObjectToView and
        /// emptied at the start of every load.
        /// </summary>
        private readonly Dictionary<StoreOffer, GameObject> OfferToOfferView = new Dictionary<StoreOffer, GameObject>();

        /// <summary>
        /// Null until the first set of offers is added. Each later load replaces it, so it always
        /// works on the latest StoreOffers.
        /// </summary>
        private Action<StoreTab> MarkOffersAsSeenAction;

        /// <summary>
        /// Nulled by OnScrollerTweenDone and cancelled in OnRemove, so a running focus tween is
        /// stopped when the mediator goes away.
        /// </summary>
        private ScrollRectFocusTweener ActiveTween;

        [Inject]
        public PersistentStoreView View {
            private get;
            set;
        }

        [Inject]
        public UIBehaviorProgressTracker UIBehaviorProgressTracker {
            private get;
            set;
        }

        [Inject]
        public INewStoreOffersTracker NewStoreOffersTracker { private get; set; }

        [Inject]
        public IStoreButtonViewBadgeCountAggregator StoreButtonViewBadgeCountAggregator { private get; set; }

        [Inject]
        public PersistentStoreModel PersistentStoreModel {
            private get;
            set;
        }

        [Inject]
        public RequestStoreContentSignal RequestStoreContentSignal {
            private get;
            set;
        }

        [Inject]
        public OnOffersLoadedSignal OnOffersLoadedSignal {
            private get;
            set;
        }

        [Inject]
        public OnOffersNotAvailableSignal OnOffersNotAvailableSignal {
            private get;
            set;
        }

        [Inject]
        public StoreButtonViewBadgeCountChangedSignal StoreButtonViewBadgeCountChangedSignal {
            private get;
            set;
        }

        [Inject]
        public ShowStoreTabSignal ShowStoreTabSignal {
            private get;
            set;
        }

        [Inject]
        public ChangeStoreScrollabilitySignal ChangeStoreScrollabilitySignal {
            private get;
            set;
        }

        [Inject]
        public StoreTutorialModel StoreTutorialModel {
            private get;
            set;
        }

        [Inject]
        public NotifyGameOverFlowCoordinatorExtraScreenClosedSignal NotifyGameOverFlowCoordinatorExtraScreenClosedSignal {
            private get;
            set;
        }

        [Inject]
        public ChannelLogger ChannelLogger {
            private get;
            set;
        }

        protected override StoreView GetView()
        {
            return View;
        }

        public override void OnRegister()
        {
            base.OnRegister();

            // Set before subscribing, so the model reads as waiting until OnOffersLoaded or
            // OnOffersNotAvailable clears the flag.
            PersistentStoreModel.IsWaitingForOffers = true;
            OnOffersLoadedSignal.AddListener(OnOffersLoaded);
            OnOffersNotAvailableSignal.AddListener(OnOffersNotAvailable);

            ChangeStoreScrollabilitySignal.AddListener(HandleChangeScrollability);
            UnfulfilledReceiptRegisteredSignal.AddListener(OnUnfulfilledReceiptRegistered);
            PackOpeningFinishedSignal.AddListener(HandlePackOpeningFinished);
            View.TabButtonPressedSignal.AddListener(HandleTabSelected);

            ShowStoreTabSignal.AddListener(HandleShowStoreTabSignal);
            
            StoreButtonViewBadgeCountChangedSignal.AddListener(SetFeaturedBadgeCountFromAggregator);

            PersistentStoreModel.PersistentStoreVisible = true;
            PersistentStoreModel.IsLoading = false;
            
            HandlePlayerInventoryUpdated();
            // Brings the featured badge in line with the aggregator's current count now, rather
            // than waiting for the next count-changed signal.
            SetFeaturedBadgeCountFromAggregator();
        }

        public override void OnRemove()
        {
            base.OnRemove();

            OnOffersLoadedSignal.RemoveListener(OnOffersLoaded);
            OnOffersNotAvailableSignal.RemoveListener(OnOffersNotAvailable);

            ChangeStoreScrollabilitySignal.RemoveListener(HandleChangeScrollability);
            UnfulfilledReceiptRegisteredSignal.RemoveListener(OnUnfulfilledReceiptRegistered);
            PackOpeningFinishedSignal.RemoveListener(HandlePackOpeningFinished);
            View.TabButtonPressedSignal.RemoveListener(HandleTabSelected);

            ShowStoreTabSignal.RemoveListener(HandleShowStoreTabSignal);

            StoreButtonViewBadgeCountChangedSignal.RemoveListener(SetFeaturedBadgeCountFromAggregator);

            PersistentStoreModel.PersistentStoreVisible = false;
            PersistentStoreModel.IsLoading = false;

            // A tween is only cancelled if one is in flight; the field is null once a tween has
            // finished.
            if (ActiveTween != null)
            {
                ActiveTween.Cancel();
            }
        }

        private void HandleShowStoreTabSignal(StoreTab tab)
        {
            // Storing the tab also makes it the starting tab the next time ShowStore runs.
            View.DefaultStoreTab = tab;
            ShowStoreTab(tab);
        }

        protected override void HandleMoreInfoButtonClicked(string skuId)
        {
            // While the store tutorial is open, more-info clicks are ignored.
            if (! StoreTutorialModel.IsTutorialOpen)
            {
                base.HandleMoreInfoButtonClicked(skuId);
            }
        }

        protected override void OnOffersLoaded(StoreOffers storeOffers)
        {
            // The flag is cleared before the base handler runs, so anything the base code triggers
            // already sees the wait as over.
            PersistentStoreModel.IsWaitingForOffers = false;
            base.OnOffersLoaded(storeOffers);
        }

        protected override void OnOffersNotAvailable()
        {
            PersistentStoreModel.IsWaitingForOffers = false;
            base.OnOffersNotAvailable();
        }

        protected override void OnGetOffersRetryButtonPressed()
        {
            // A retry puts the model back into the waiting state before the new request goes out.
            PersistentStoreModel.IsWaitingForOffers = true;
            base.OnGetOffersRetryButtonPressed();
        }

        protected override void AddOffersToView(StoreOffers storeOffers)
        {
            // Old mappings are dropped first, so views from a previous load do not stay in the
            // dictionary.
            OfferToOfferView.Clear();
            
            // These placement strings must match the ones handled in AddOfferGameObjectToView and
            // GetPlacementFromStoreTab.
            AddOffersToView("packs", storeOffers);
            AddOffersToView("gems", storeOffers);
            AddOffersToView("featured", storeOffers);

            AddListenerToMarkTabOffersAsSeen(storeOffers);
        }

        private void AddListenerToMarkTabOffersAsSeen(StoreOffers storeOffers)
        {
            // Mark all offers in the current store tab as seen so that the 
            // badges on store tab selectors will disappear when seen.
            MarkOffersAsSeenAction = storeTab =>
            {        
                ChannelLogger.LogDebug("OFFERS", "Marking tab items as seen: " + storeTab);

                string placement = GetPlacementFromStoreTab(storeTab);
                // Only offers with the tab's placement are marked, and offers without a BadgeKey
                // are skipped because the tracker records seen offers by that key.
                var offersForTab = storeOffers.GetOffersByPlacement(placement);
                for (int i = 0; i < offersForTab.Count; i++)
                {
                    var offer = offersForTab[i];
                    if (!String.IsNullOrEmpty(offer.BadgeKey))
                    {
                        NewStoreOffersTracker.MarkAsHasSeenOffer(offer.BadgeKey);
                    }
                }
                // The new-offer count is recomputed over all loaded offers, not just this tab, and
                // written to the aggregator's NewOffers category.
                int count = NewStoreOffersTracker.GetCountOfNewOffers(storeOffers);
                this.StoreButtonViewBadgeCountAggregator.SetCountOfCategory(
                    StoreButtonViewBadgeCountCategory.NewOffers,
                    count);
            };
        }

        /// <summary>
        /// StoreTab.Default and any other unlisted value map to "packs", which matches ShowStore's
        /// fallback tab.
        /// </summary>
        private string GetPlacementFromStoreTab(StoreTab storeTab)
        {
            switch (storeTab)
            {
                case StoreTab.Packs:
                    return "packs";
                case StoreTab.Gems:
                    return "gems";
                case StoreTab.Featured:
                    return "featured";
                default:
                    return "packs";
            }
        }

        private void HandleChangeScrollability(bool isEnabled)
        {
            View.SetScrollingEnabled(isEnabled);
        }

        private void OnScrollerTweenDone()
        {
            ActiveTween = null;
        }

        protected override void AddOfferGameObjectToView(string placement, StoreOffer offer, GameObject offerView)
        {
            // The mapping is recorded even for an unknown placement; in that case the view is not
            // reparented under any tab.
            OfferToOfferView[offer] = offerView;
            switch (placement)
            {
                case "packs":
                    View.AddOfferToPacks(offerView);
                    break;
                case "gems":
                    View.AddOfferToGems(offerView);
                    break;
                case "featured":
                    View.AddOfferToFeatured(offerView);
                    break;
            }
        }

        protected override void ShowStore()
        {
            // Default means no stored preference, so the store opens on packs; otherwise the last
            // tab chosen is reused.
            StoreTab startTab = View.DefaultStoreTab == StoreTab.Default ? StoreTab.Packs : View.DefaultStoreTab;
            ShowStoreTab(startTab);
        }

        protected override void GetStoreOffers()
        {
            Logger.LogDebug("MTX", $"[PersistentStoreViewMediator] GetStoreOffers");
            RequestStoreContentSignal.Dispatch();
        }

        private void HandleTabSelected(StoreTab storeTab)
        {
            // Workaround because the tab button's onClick event is firing even when tabs are disabled....
            if (!Ready) return;
            // Stored so that reopening the store returns to this tab.
            View.DefaultStoreTab = storeTab;
            ShowStoreTab(storeTab);
        }

        protected override void FinishClosing()
        {
            // The progress tracker is told about the close before the game-over flow is signalled
            // that this extra screen is done.
            UIBehaviorProgressTracker.HandleClosedStore();
            NotifyGameOverFlowCoordinatorExtraScreenClosedSignal.Dispatch();
        }

        private void ShowStoreTab(StoreTab storeTab)
        {
            View.ShowTab(storeTab);

            // Before any offers have loaded, only the view switches and no offer is marked as
            // seen.
            if (MarkOffersAsSeenAction != null)
            {        
                MarkOffersAsSeenAction(storeTab);
            }

        }

        private void SetFeaturedBadgeCountFromAggregator()
        {
            // Reads the NewOffers total that the mark-as-seen closure writes; a total of zero or
            // less hides the badge.
            int count = StoreButtonViewBadgeCountAggregator.GetTotalCount(StoreButtonViewBadgeCountCategory.NewOffers);
            View.SetFeaturedOfferNotificationBadgeCount(count);
        }
    }
}
