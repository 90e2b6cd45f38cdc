/*
 * Abstract base mediator for store screens: it wires the view's buttons and the shared buy and
 * more-info signals, then turns loaded offers into prefab views. Subclasses supply the view, the
 * layout and how offers are fetched. After offers are shown,
 * CheckForFulfillmentAndReadyStoreWhenDone runs a loop. Pending purchase receipts are fulfilled
 * first, and the check runs again when that finishes. Unopened booster packs are then opened in an
 * overlay. Only when neither remains is the store enabled. A purchase started from a buy button
 * re-enters the same check when it completes.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Core;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.Purchasing;
using BravoNor.PackOpening;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Store
{
    public abstract class StoreViewMediator : Mediator
    {
        protected const string STORE_OFFER_IMAGES_BASE_PATH = "Prefabs/UI/Store/OfferImages/";

        /// <summary>
        /// Backing field for the lazy View property; filled by GetView on first access and reused
        /// after that.
        /// </summary>
        private StoreView ViewField;

        /// <summary>
        /// Set while a purchase or fulfillment dispatch is waiting for its completion callback, and
        /// cleared by that callback before the store is checked again.
        /// </summary>
        protected bool RequestInFlight;
        /// <summary>
        /// Written only through SetStoreInteractionEnabled; false while a purchase, fulfillment or
        /// pack-opening step is pending.
        /// </summary>
        protected bool Ready;

        [Inject]
        public StringFormatter StringFormatter
        {
            private get;
            set;
        }

        [Inject]
        public CardSetCollectedCounterPlaceholderReplacer CardSetCollectedCounterPlaceholderReplacer
        {
            private get;
            set;
        }

        [Inject]
        public ShowPackPreviewFromPlatformSkuSignal ShowPackPreviewFromPlatformSkuSignal
        {
            private get;
            set;
        }

        [Inject]
        public NimbleNetwork NimbleNetwork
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
        public ScreenLoader ScreenLoader
        {
            protected get;
            set;
        }

        [Inject]
        public ResourceInstantiator ResourceInstantiator
        {
            protected get;
            set;
        }

        [Inject]
        public HandlePurchaseOrPopGemStoreSignal HandlePurchaseOrPopGemStoreSignal
        {
            protected get;
            set;
        }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder
        {
            protected get;
            set;
        }

        [Inject]
        public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal
        {
            protected get;
            set;
        }

        [Inject]
        public UnopenedPacksService UnopenedPacksService
        {
            protected get;
            set;
        }

        [Inject]
        public UnfulfilledPurchaseTracker UnfulfilledPurchaseTracker
        {
            protected get;
            set;
        }

        [Inject]
        public HandleFulfillAllUnfulfilledPurchasesSignal HandleFulfillAllUnfulfilledPurchasesSignal
        {
            protected get;
            set;
        }

        [Inject]
        public UnfulfilledReceiptRegisteredSignal UnfulfilledReceiptRegisteredSignal
        {
            protected get;
            set;
        }

        [Inject]
        public ChannelLogger Logger
        {
            protected get;
            set;
        }

        [Inject]
        public InitializePackOpeningSceneFromPlayerInventorySignal InitializePackOpeningSceneFromPlayerInventorySignal
        {
            protected get;
            set;
        }

        [Inject]
        public PackOpeningFinishedSignal PackOpeningFinishedSignal
        {
            protected get;
            set;
        }

        protected StoreView View
        {
            get
            {
                // GetView is called at most once while it returns non-null; a null result is
                // retried on the next access.
                if (ViewField == null)
                {
                    ViewField = GetView();
                }

                return ViewField;
            }
        }

        /// <summary>
        /// One signal instance is shared by every offer view built here, so any offer's buy button
        /// reaches HandleBuyButtonClicked.
        /// </summary>
        protected readonly BuyButtonClickedForSkuSignal BuyButtonClickedForSkuSignal = new BuyButtonClickedForSkuSignal();

        /// <summary>
        /// Shared the same way as the buy signal, routing every offer's more-info click to
        /// HandleMoreInfoButtonClicked.
        /// </summary>
        protected readonly Signal<string> MoreInfoClickedForSkuSignal = new Signal<string>();

        protected abstract StoreView GetView();

        protected abstract void ShowStore();

        protected abstract void GetStoreOffers();

        protected abstract void AddOffersToView(StoreOffers storeOffers);

        /// <summary>
        /// Placement comes from the key of StoreOffers.OffersByPlacement that the offer was listed
        /// under.
        /// </summary>
        protected abstract void AddOfferGameObjectToView(string placement, StoreOffer storeOffer, GameObject offerView);

        public override void OnRegister()
        {
            // The first View access here is what triggers GetView, so a subclass's view must be
            // available by registration time.
            View.ShowLoading();

            BuyButtonClickedForSkuSignal.AddListener(HandleBuyButtonClicked);
            MoreInfoClickedForSkuSignal.AddListener(HandleMoreInfoButtonClicked);
            PlayerInventoryModifiedSignal.AddListener(HandlePlayerInventoryUpdated);
            PackOpeningFinishedSignal.AddListener(HandlePackOpeningFinished);
            View.CloseButtonPressedSignal.AddListener(OnCloseButtonPressed);
            View.GetOffersRetryButtonPressedSignal.AddListener(OnGetOffersRetryButtonPressed);
        }

        public override void OnRemove()
        {
            // Removes exactly the six listeners added in OnRegister, so a removed mediator no
            // longer reacts to inventory or pack-opening signals.
            BuyButtonClickedForSkuSignal.RemoveListener(HandleBuyButtonClicked);
            MoreInfoClickedForSkuSignal.RemoveListener(HandleMoreInfoButtonClicked);
            PlayerInventoryModifiedSignal.RemoveListener(HandlePlayerInventoryUpdated);
            PackOpeningFinishedSignal.RemoveListener(HandlePackOpeningFinished);
            View.CloseButtonPressedSignal.RemoveListener(OnCloseButtonPressed);
            View.GetOffersRetryButtonPressedSignal.RemoveListener(OnGetOffersRetryButtonPressed);
        }

        /// <summary>
        /// Hook run after the screen has been popped by the close button; empty by default.
        /// </summary>
        protected virtual void FinishClosing()
        {
        }

        protected virtual void OnOffersLoaded(StoreOffers storeOffers)
        {
            // Old offer views are cleared before the new ones are added, so reloading does not
            // duplicate offers.
            View.ClearExistingOffers();
            AddOffersToView(storeOffers);
            ShowStore();
            View.HideLoading();

            // The store stays non-interactive until this check finds no pending receipts and no
            // unopened packs.
            CheckForFulfillmentAndReadyStoreWhenDone();
        }

        protected virtual void OnOffersNotAvailable()
        {
            View.HideLoading();
            View.ShowOfflineMessage();
        }

        protected virtual void OnGetOffersRetryButtonPressed()
        {
            // Swaps the offline message back to the loading indicator before asking the subclass
            // to fetch again.
            View.HideOfflineMessage();
            View.ShowLoading();
            GetStoreOffers();
        }

        protected void SetStoreInteractionEnabled(bool isEnabled)
        {
            Ready = isEnabled;
        }

        protected void CheckForFulfillmentAndReadyStoreWhenDone()
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] CheckForFulfillmentAndReadyStoreWhenDone");

            IList<PurchaseReceipt> unfulfilledPurchaseReceipts = UnfulfilledPurchaseTracker.GetUnfulfilledPurchaseReceipts();
            // A null or empty receipt list both count as nothing to fulfil.
            if (unfulfilledPurchaseReceipts != null && unfulfilledPurchaseReceipts.Count > 0)
            {
                Logger.LogDebug("MTX", "[StoreViewMediator] unfulfilledPurchaseReceipts.Count == " + unfulfilledPurchaseReceipts.Count + " -> StartFulfillmentRequest");
                // The store becomes interactive only after HandleFulfillmentRequestCompleted
                // re-runs this check and finds the list empty.
                StartFulfillmentRequest();
            }
            else
            {
                HandleUnopenedPacksOrEnableStore();
            }
        }

        protected void HandleUnopenedPacksOrEnableStore()
        {
            IList<UnopenedBoosterPack> unopenedBoosterPacks = UnopenedPacksService.GetPacksToOpen();
            // As with receipts, a null list counts as no packs to open.
            if (unopenedBoosterPacks != null && unopenedBoosterPacks.Count > 0)
            {
                Logger.LogDebug("MTX", "[StoreViewMediator] unopenedBoosterPacks.Count == " + unopenedBoosterPacks.Count + " -> InitializePackOpeningSceneFromPlayerInventory");
                if (View != null)
                {
                    // The store is hidden while the pack-opening overlay shows, and
                    // HandlePackOpeningFinished makes it visible again.
                    View.SetVisible(false);
                }

                // Store interaction stays disabled on this path; HandlePackOpeningFinished re-enables
                // it after packs are opened.
                InitializePackOpeningSceneFromPlayerInventorySignal.Dispatch(GetPackOpeningConfig());
            }
            else
            {
                // Reached only when there are no receipts to fulfil and no packs to open.
                SetStoreInteractionEnabled(true);
            }
        }

        /// <summary>
        /// Virtual so a subclass can change how pack opening is shown; by default it opens as an
        /// overlay on top of the store.
        /// </summary>
        protected virtual InitializePackOpeningSceneFromPlayerInventoryConfig GetPackOpeningConfig()
        {
            var config = new InitializePackOpeningSceneFromPlayerInventoryConfig() { ShowAsOverlay = true };
            return config;
        }

        /// <summary>
        /// Restores the visibility and interaction that were withheld in
        /// HandleUnopenedPacksOrEnableStore.
        /// </summary>
        protected void HandlePackOpeningFinished(PackOpeningScreenConfig config)
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] HandlePackOpeningFinished");
            View.SetVisible(true);
            SetStoreInteractionEnabled(true);
        }

        protected void OnUnfulfilledReceiptRegistered(PurchaseReceipt receipt)
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] OnUnfulfilledReceiptRegistered");

            // While a purchase or fulfillment is in flight, this receipt is left alone; that
            // request's completion callback re-runs the check, which will see it.
            if (RequestInFlight)
            {
                return;
            }

            CheckForFulfillmentAndReadyStoreWhenDone();
        }

        protected void StartFulfillmentRequest()
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] StartFulfillmentRequest");
            // Guards against a second fulfillment dispatch; the in-flight request's completion
            // will run the check again anyway.
            if (RequestInFlight)
            {
                Logger.LogDebug("MTX", "[StoreViewMediator] Request already in flight");
                return;
            }

            RequestInFlight = true;
            SetStoreInteractionEnabled(false);
            // The callback passed here clears RequestInFlight and loops back into the fulfillment
            // check.
            HandleFulfillAllUnfulfilledPurchasesSignal.Dispatch(HandleFulfillmentRequestCompleted);
        }

        protected void HandleFulfillmentRequestCompleted()
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] HandleFulfillmentRequestCompleted");
            // Cleared before re-checking so that StartFulfillmentRequest can dispatch again if
            // receipts are still pending.
            RequestInFlight = false;

            CheckForFulfillmentAndReadyStoreWhenDone();
        }

        /// <summary>Button handlers</summary>
        protected void HandleBuyButtonClicked(string skuId)
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] HandleBuyButtonClicked skuId: " + skuId);
            // When offline, no request is made, and RequestInFlight and Ready stay as they were.
            if (NimbleNetwork.IsNetworkStatusOk())
            {
                StartPurchaseRequest(skuId);
            }
            else
            {
                // MessageText carries a localization key rather than display text.
                ShowGenericErrorMessageBoxSignal.Dispatch(new GenericErrorMessageBoxParameters()
                {
                    MessageText = "INTERNET_REQUIRED_TO_USE_FEATURE"
                });
            }
        }

        protected virtual void HandleMoreInfoButtonClicked(string skuId)
        {
            // Overridable so a subclass can show something other than the pack preview for the
            // clicked sku.
            ShowPackPreviewFromPlatformSkuSignal.Dispatch(skuId);
        }

        protected void StartPurchaseRequest(string skuId)
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] StartPurchaseRequest skuId: " + skuId);
            // Unlike StartFulfillmentRequest, this sets the flag without checking it first.
            RequestInFlight = true;
            SetStoreInteractionEnabled(false);

            PurchaseRequest purchaseRequest = new PurchaseRequest()
            {
                PlatformSkuId = skuId,
                PurchaseRequestCompleteCallback = HandlePurchaseRequestComplete
            };

            // The subclass hook runs before dispatch so it can change the request, for example its
            // fields, before purchasing starts.
            OnBeforeHandlePurchaseOrPopGemStoreSignal(purchaseRequest);
            HandlePurchaseOrPopGemStoreSignal.Dispatch(purchaseRequest);
        }

        /// <summary>
        /// Empty by default; called with the fully built request just before it is dispatched.
        /// </summary>
        protected virtual void OnBeforeHandlePurchaseOrPopGemStoreSignal(PurchaseRequest purchaseRequest)
        {
        }

        protected virtual void HandlePurchaseRequestComplete()
        {
            Logger.LogDebug("MTX", "[StoreViewMediator] HandlePurchaseRequestComplete");
            RequestInFlight = false;
            // After a purchase, the same receipt and pack check runs, so a bought pack can lead
            // straight into pack opening.
            CheckForFulfillmentAndReadyStoreWhenDone();
        }

        /// <summary>Generating offers</summary>
        protected void AddOffersToView(string placement, StoreOffers storeOffers)
        {
            // Views are added in the list's stored order for that placement, one prefab per offer.
            Logger.LogDebug("MTX", "[StoreViewMediator] AddOffersToView");

            IList<StoreOffer> sortedOfferList;
            // TryGetValue leaves the list null when the placement key is missing, so a placement
            // with no entry adds nothing.
            storeOffers.OffersByPlacement.TryGetValue(placement, out sortedOfferList);

            if (sortedOfferList == null)
            {
                return;
            }

            foreach (StoreOffer storeOffer in sortedOfferList)
            {
                GameObject storeOfferGameObject = GameObjectForStoreOffer(storeOffer);
                AddOfferGameObjectToView(placement, storeOffer, storeOfferGameObject);
            }
        }

        protected virtual GameObject GameObjectForStoreOffer(StoreOffer storeOffer)
        {
            // Offers are dispatched first by fulfillment type; the cast throws if a "gems" offer
            // is not a SingleSkuStoreOfferData.
            switch(storeOffer.FulfillmentType)
            {
                case "gems":
                    return BuildGemsStoreOffer((SingleSkuStoreOfferData)storeOffer);
                case "pack":
                    return GameObjectForPacksPlacement(storeOffer);
                default:
                    // Any other fulfillment type stops the whole placement from being built,
                    // because the exception escapes AddOffersToView.
                    throw new Exception(string.Format("Unsupported fulfillmentType: {0} in storeOffer:{1}", storeOffer.FulfillmentType, storeOffer));
            }
        }

        // in the case we have a purchase gem offer that is on the packs placement
        // we tell apart the offers within the pack placement by the logic type instead of the basic fulfillment type
        protected GameObject GameObjectForPacksPlacement(StoreOffer storeOffer)
        {
            // An "sku" offer must be a SingleSkuStoreOfferData and a "choice" offer a
            // PackStoreComboOfferData, or the cast throws.
            switch (storeOffer.Type)
            {
                case "sku":
                    return BuildPackStoreOffer((SingleSkuStoreOfferData)storeOffer);
                case "choice":
                    return BuildPackComboStoreOffer((PackStoreComboOfferData)storeOffer);
                default:
                    throw new Exception("Unsupported offer type: " + storeOffer.Type);
            }
        }

        protected GameObject BuildPackStoreOffer(SingleSkuStoreOfferData storeOffer)
        {
            // The formatted text is written back onto the offer object itself before the view
            // reads it in SetData.
            storeOffer.Description = GetFormattedStoreOfferDescription(storeOffer.Description);
            GameObject offerView = ResourceInstantiator.InstantiatePrefabWithoutContextAdd("Prefabs/UI/Store/PackStoreOffer", null);
            offerView.GetComponent<SingleSkuStoreOfferView>().SetData(storeOffer);
            offerView.GetComponent<AutomationFindable>().AutomationId = "StoreOfferPack_" + storeOffer.SkuId;
            AddCommonStoreOfferElements(offerView, storeOffer);

            return offerView;
        }

        protected GameObject BuildPackComboStoreOffer(PackStoreComboOfferData storeOffer)
        {
            storeOffer.Description = GetFormattedStoreOfferDescription(storeOffer.Description);
            GameObject offerView = ResourceInstantiator.InstantiatePrefabWithoutContextAdd("Prefabs/UI/Store/PackComboStoreOffer", null);
            offerView.GetComponent<PackStoreComboOfferView>().SetData(storeOffer);
            // The id joins both sku ids, so skus "A" and "B" give "StoreOfferPackCombo_A_B".
            offerView.GetComponent<AutomationFindable>().AutomationId = "StoreOfferPackCombo_" + storeOffer.SkuId + "_" + storeOffer.Sku2Id;
            AddCommonStoreOfferElements(offerView, storeOffer);

            return offerView;
        }

        protected GameObject BuildGemsStoreOffer(SingleSkuStoreOfferData storeOffer)
        {
            // Gem descriptions get number formatting only; the card-set counter placeholders are
            // replaced for pack offers alone.
            storeOffer.Description = StringFormatter.FormatAsStoreNumber(storeOffer.Description);
            GameObject offerView = ResourceInstantiator.InstantiatePrefabWithoutContextAdd("Prefabs/UI/Store/GemsStoreOffer", null);
            offerView.GetComponent<SingleSkuStoreOfferView>().SetData(storeOffer);
            offerView.GetComponent<AutomationFindable>().AutomationId = "StoreOfferGem_" + storeOffer.SkuId;
            AddCommonStoreOfferElements(offerView, storeOffer);

            return offerView;
        }

        private void AddCommonStoreOfferElements(GameObject offerGameObject, StoreOffer storeOffer)
        {
            StoreOfferView offerView = offerGameObject.GetComponent<StoreOfferView>();
            // A prefab without a StoreOfferView gets no buy or more-info wiring, no image and no
            // banner.
            if (null == offerView)
            {
                return;
            }

            offerView.BuyButtonClickedForSkuSignal = BuyButtonClickedForSkuSignal;
            offerView.MoreInfoClickedForSkuSignal = MoreInfoClickedForSkuSignal;
            AddImageToOffer(offerView, storeOffer);
            SetupAngledBanner(offerView, storeOffer);
        }

        private string GetFormattedStoreOfferDescription(string description)
        {
            // Number formatting runs before placeholder replacement, and the order of these two
            // steps is kept for every pack offer.
            description = StringFormatter.FormatAsStoreNumber(description);
            return CardSetCollectedCounterPlaceholderReplacer.Replace(description);
        }

        protected void AddImageToOffer(StoreOfferView storeOfferView, StoreOffer storeOffer)
        {
            // A missing image name or a prefab lacking an image slot skips the image silently.
            if (storeOffer.ImageName == null || null == storeOfferView.ImageParent)
            {
                return;
            }

            // For an ImageName of "X", the path is "Prefabs/UI/Store/OfferImages/X".
            string prefabPath = STORE_OFFER_IMAGES_BASE_PATH + storeOffer.ImageName;
            GameObject imageGameObject = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(prefabPath, null);

            if (null == imageGameObject)
            {
                Logger.LogWarning(string.Empty, "No prefab for: " + prefabPath + " for store offer.");
                return;
            }

            // Passing false keeps the image prefab's local position, rotation and scale under its
            // new parent instead of keeping its world placement.
            imageGameObject.transform.SetParent(storeOfferView.ImageParent, false);
        }

        protected void SetupAngledBanner(StoreOfferView storeOfferView, StoreOffer storeOffer)
        {
            // An expiring banner gets a live countdown, and any other banner shows the offer's
            // static text.
            if (storeOffer.ShowAngledBanner)
            {
                if (storeOffer.AngledBannerIsExpiration)
                {
                    SetupExpiringAngledBanner(storeOfferView, storeOffer);
                }
                else
                {
                    storeOfferView.AngledBannerText.text = storeOffer.AngledBannerText;
                }
            }

            // The banner object's active state follows ShowAngledBanner, so offers without a
            // banner have it hidden.
            storeOfferView.AngledBanner.SetActive(storeOffer.ShowAngledBanner);
        }

        protected void SetupExpiringAngledBanner(StoreOfferView storeOfferView, StoreOffer storeOffer)
        {
            // The countdown component is added at runtime to the banner's text object and drives
            // that text through the settable-text wrapper.
            FormattedCountDownTextUpdaterView formattedCountDownTextUpdaterView = storeOfferView.AngledBannerText.gameObject
                .AddComponent<FormattedCountDownTextUpdaterView>();
            formattedCountDownTextUpdaterView.FormatPatternKey = "STORE_OFFER_EXPIRATION";
            formattedCountDownTextUpdaterView.SettableText = new TextMeshProUguiSettableText(storeOfferView.AngledBannerText);
            // When the countdown ends, the whole offer view is deactivated, so an expired offer
            // disappears from the store.
            formattedCountDownTextUpdaterView.CountDownCompleteSignal.AddListener(() => storeOfferView.gameObject.SetActive(false));

            // With no expiration, no end time is set on the countdown component.
            if (storeOffer.Expiration != null)
            {
                formattedCountDownTextUpdaterView.SetEndOfCountdown(storeOffer.Expiration);
            }
        }

        protected void OnCloseButtonPressed()
        {
            // The screen is popped before the subclass hook runs.
            ScreenLoader.PopScreen();
            FinishClosing();
        }

        public virtual void HandlePlayerInventoryUpdated()
        {
            // Only logs here; subclasses override to react to inventory changes.
            Logger.LogDebug("MTX", "[StoreViewMediator] HandlePlayerInventoryUpdated");
        }
    }
}
