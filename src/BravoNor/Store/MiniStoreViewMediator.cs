/*
 * Mediator for the mini store. On register it sets the title from the config's localization key
 * and asks MiniStoreService for offers matching the config's offer ids. Results come back through
 * a private signal whose Dispatch is the service callback. HandleStoreOffersGenerated then
 * rebuilds the view: it clears old offers, adds one game object per offer, shows the store and
 * hides loading. On failure it falls back to the base's not-available handling. The remaining
 * overrides adjust the base purchase flow for this store.
 */
using System.Collections.Generic;
using BravoNor.CopernicusEvents;
using BravoNor.PackOpening;
using BravoNor.Purchasing;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Store
{
    public sealed class MiniStoreViewMediator : StoreViewMediator
    {
        [Inject] public MiniStoreView View { private get; set; }
        [Inject] public MiniStoreService MiniStoreService { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject] public UIBehaviorProgressTracker UIBehaviorProgressTracker { private get; set; }

        /// <summary>
        /// Its Dispatch serves as the service's completion callback, which routes results to
        /// HandleStoreOffersGenerated while the listener is registered.
        /// </summary>
        private readonly Signal<bool, IList<StoreOffer>> StoreOffersGeneratedSignal = new Signal<bool, IList<StoreOffer>>();

        protected override StoreView GetView()
        {
            return View;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            StoreOffersGeneratedSignal.AddListener(HandleStoreOffersGenerated);
            UpdateTitle();
            GetStoreOffers();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            StoreOffersGeneratedSignal.RemoveListener(HandleStoreOffersGenerated);
        }

        private void UpdateTitle() {
            // A missing or empty key gives an empty title and skips the localization lookup.
            if (string.IsNullOrEmpty(View.Config.TitleLocalizationKey))
            {
                View.SetTitle(string.Empty);
            }
            else
            {
                var title = LocalizationMapper.TranslateString(View.Config.TitleLocalizationKey);
                View.SetTitle(title);
            }
        }

        /// <summary>
        /// Left empty: offers reach the view through HandleStoreOffersGenerated instead of these
        /// base hooks.
        /// </summary>
        protected override void AddOffersToView(StoreOffers storeOffers)
        {
        }

        protected override void AddOfferGameObjectToView(string placement, StoreOffer storeOffer, GameObject offerView)
        {
        }

        protected override void ShowStore()
        {
            View.ShowStore();
        }

        protected override void GetStoreOffers()
        {
            MiniStoreService.GenerateStoreOffersFromScriptableOfferIds(View.Config.OfferIds, StoreOffersGeneratedSignal.Dispatch);
        }

        protected override void OnBeforeHandlePurchaseOrPopGemStoreSignal(PurchaseRequest purchaseRequest)
        {
            // Stamps this store's consumed-currency source on the request before the base handles
            // it.
            purchaseRequest.GameCurrencyConsumedSource = View.Config.GameCurrencyConsumedSource;
        }

        protected override InitializePackOpeningSceneFromPlayerInventoryConfig GetPackOpeningConfig()
        {
            // Pack opening is shown with ShowAsOverlay off rather than as an overlay.
            var config = new InitializePackOpeningSceneFromPlayerInventoryConfig
            {
                ShowAsOverlay = false
            };
            return config;
        }

        protected override void HandlePurchaseRequestComplete()
        {
            Logger.LogDebug("MTX", "[MiniStoreViewMediator] HandlePurchaseRequestComplete");
            // This path only clears the in-flight flag and reruns the fulfillment check; the
            // offers already shown stay in place.
            RequestInFlight = false;
            CheckForFulfillmentAndReadyStoreWhenDone();
        }

        private void HandleStoreOffersGenerated(bool isSuccess, IList<StoreOffer> storeOffers)
        {
            // Old offers are cleared on both outcomes, so after a failure the parent is emptied
            // once the frame ends.
            View.ClearExistingOffers();
            if (isSuccess)
            {
                foreach (var storeOffer in storeOffers)
                {
                    var storeOfferGameObject = GameObjectForStoreOffer(storeOffer);
                    View.AddOffer(storeOfferGameObject);
                }

                ShowStore();
                View.HideLoading();
                CheckForFulfillmentAndReadyStoreWhenDone();
            }
            else
            {
                OnOffersNotAvailable();
            }
        }

        protected override void FinishClosing()
        {
            UIBehaviorProgressTracker.HandleClosedStore();
        }
    }
}
