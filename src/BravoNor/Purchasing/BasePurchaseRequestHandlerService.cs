/*
 * Runs one purchase or fulfillment at a time through a state machine that is built on the first
 * request. Per-request data sits in a scratch state object that every handler reads and writes.
 * RequestPurchase and RequestFulfillment reject overlapping calls, store the request and
 * completion callback, and fire the opening event. Each transition's action then starts a service
 * call (catalog, SKU validation, platform purchase, fulfillment), whose callback reports back
 * through HandleServiceRequestSucceeded or HandleServiceRequestFailed; these record the result on
 * the request and fire the next event. The catalog SKU's currency, "cash" or "gems", picks the
 * platform-purchase or gem-spending branch and, after fulfillment, which gem metrics to send;
 * failures and the finished metrics step return to Inactive and call SendCallback, while
 * subclasses supply the three services.
 */
using System;
using System.Linq;
using ValidationAndParsing;

using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Inventory;
using BravoNor.Utilities;

namespace BravoNor.Purchasing
{
    using Catalog = ValidationAndParsing.Catalog;
    public abstract class BasePurchaseRequestHandlerService : PurchaseRequestHandlerService
    {
        /// <summary>
        /// Each injected dependency has a public setter for the injector and a private getter, so
        /// only this class reads it.
        /// </summary>
        [Inject]
        public FinalizeFulfilledPurchaseSignal FinalizeFulfilledPurchaseSignal { private get; set; }

        [Inject]
        public CatalogService CatalogService { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public BravoNor.CopernicusEvents.SendCopernicusGameCurrencyEventSignal SendCopernicusGameCurrencyEventSignal { private get; set; }

        [Inject]
        public PurchaseMadeSignal PurchaseMadeSignal { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public BravoNor.CopernicusEvents.SendCopernicusEcommEventSignal SendCopernicusEcommEventSignal { private get; set; }

        [Inject]
        public BravoNor.Identity.UserService UserService { private get; set; }

        [Inject]
        public BravoNor.LocalDataStore.LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public BravoNor.CopernicusEvents.IScheduledEventGameCurrencyEventReporter ScheduledEventGameCurrencyEventReporter { private get; set; }
        /// <summary>
        /// Holds the request in flight: the request, its completion callback, the catalog SKU, the
        /// receipt, the result and the gem balances taken before purchase.
        /// </summary>
        private PurchaseRequestScratchState PurchaseRequestScratchState;

        /// <summary>
        /// Stays null until the first request builds it; CurrentState Inactive means no request is
        /// in flight, and both entry points refuse calls in any other state.
        /// </summary>
        private GenericStateMachine<PurchaseState, PurchaseEvent> PurchaseStateMachine;

        protected BasePurchaseRequestHandlerService()
        {
        }

        /// <summary>
        /// Registers each transition as a (current state, event) pair leading to a next state plus
        /// an action run on the way. Purchases go GetCatalogInfo, ValidatingSku and
        /// DeterminePurchaseType, then PlatformPurchase or straight to PreFulfillment, then
        /// Fulfillment, DetermineMetricsType and a metrics state. Fulfillment requests go
        /// GetCatalogInfoForFulfillment and then Fulfillment. Both catalog registrations share
        /// HandleCatalogRequestResults, and the state they started from decides where its success
        /// leads.
        /// </summary>
        private GenericStateMachine<PurchaseState, PurchaseEvent> BuildPurchaseStateMachine()
        {
            var purchaseStateMachine = new GenericStateMachine<PurchaseState, PurchaseEvent>();

            // When our purchase is requested move to the GetCatalogInfo state and send a CatalogDataRequest. 
            purchaseStateMachine.AddEventHandler(PurchaseState.Inactive, PurchaseEvent.PurchaseRequested, PurchaseState.GetCatalogInfo, (SendCatalogRequest));
            
            // When a fulfillment is requested memove to the GetCatalogInfo state and send a CatalogDataRequest so that we can validate the SKU is still valid.
            purchaseStateMachine.AddEventHandler(PurchaseState.Inactive, PurchaseEvent.FulfillmentRequested, PurchaseState.GetCatalogInfoForFulfillment, (SendCatalogRequest));

            // When CatalogDataRequest is completed, determine if it succeeded or failed.
            // CatalogDataRequest failure or success are handled the same way for purchases. Go to the Inactive state and abort.
            purchaseStateMachine.AddEventHandler(PurchaseState.GetCatalogInfo, PurchaseEvent.ServiceFailure, PurchaseState.Inactive, (SendCallback));
            // If we succeeded move to ValidatingSku and start the Sku validation. 
            purchaseStateMachine.AddEventHandler(PurchaseState.GetCatalogInfo, PurchaseEvent.ServiceSuccess, PurchaseState.ValidatingSku, (SendValidateSkuRequest));

            // Any failure for Sku validation result in an abort and move to the Inactive state.
            purchaseStateMachine.AddEventHandler(PurchaseState.ValidatingSku, PurchaseEvent.ServiceFailure, PurchaseState.Inactive, (SendCallback));
            // If we succeeded move to DeterminePurchaseType and check the currency to determine our type of purchase. Platform store purchases are cash using currency, Grind Gem purchases are Gems using currency. 
            purchaseStateMachine.AddEventHandler(PurchaseState.ValidatingSku, PurchaseEvent.ServiceSuccess, PurchaseState.DeterminePurchaseType, (DeterminePurchaseType));

            // If we have a platform purchase move to the PlatformPurchase state, cache how much Grind and Purchased Gems the player has, and ask the platform to purchase.
            // If we have a gem purchase move to PreFulfillment, generate a PurchaseReceipt, and then move to the Fulfillment state for purchase validating by the server.
            // In addition if the purchase type cannot be determined than we fail and move back to Inactive.   
            purchaseStateMachine.AddEventHandler(PurchaseState.DeterminePurchaseType, PurchaseEvent.IsPlatformPurchase, PurchaseState.PlatformPurchase, () => { CacheStateBeforePurchasingGems(); SendPlatformPurchaseRequest(); });
            // The receipt must exist before DoPreFulfillment runs, because that step fires
            // ServiceSuccess into Fulfillment and SendFulfillmentRequest throws on a null receipt;
            // gem purchases have no platform step to supply one.
            purchaseStateMachine.AddEventHandler(PurchaseState.DeterminePurchaseType, PurchaseEvent.IsPurchaseWithGems, PurchaseState.PreFulfillment, () => { GeneratePurchaseWithGemsRequest(); DoPreFulfillment(); });
            purchaseStateMachine.AddEventHandler(PurchaseState.DeterminePurchaseType, PurchaseEvent.ServiceFailure, PurchaseState.Inactive, (SendCallback));

            // Any failure for platform purchase will abort and move back to the Inactive state.
            // For success move to the Fulfillment state after performing the PreFulfillment step.
            purchaseStateMachine.AddEventHandler(PurchaseState.PlatformPurchase, PurchaseEvent.ServiceFailure, PurchaseState.Inactive, (SendCallback));
            // HandlePlatformPurchaseResults has already stored the platform's receipt, so
            // PreFulfillment can go straight on to Fulfillment.
            purchaseStateMachine.AddEventHandler(PurchaseState.PlatformPurchase, PurchaseEvent.ServiceSuccess, PurchaseState.PreFulfillment, (DoPreFulfillment));

            // Fulfillment states
            // Any failure during GetCatalog for fulfillment will abort and move back to the Inactive state.
            // For success move to the Fulfillment state.
            purchaseStateMachine.AddEventHandler(PurchaseState.GetCatalogInfoForFulfillment, PurchaseEvent.ServiceFailure, PurchaseState.Inactive, (SendCallback));
            // This branch skips SKU validation, the platform purchase and the pre-fulfillment
            // callback; the receipt comes from the caller of RequestFulfillment.
            purchaseStateMachine.AddEventHandler(PurchaseState.GetCatalogInfoForFulfillment, PurchaseEvent.ServiceSuccess, PurchaseState.Fulfillment, (SendFulfillmentRequest));

            // Pre Fulfillment is only able to succeed.
            purchaseStateMachine.AddEventHandler(PurchaseState.PreFulfillment, PurchaseEvent.ServiceSuccess, PurchaseState.Fulfillment, (SendFulfillmentRequest));

            // Any Fulfillment failure is a hard abort on everything, regardless of the type of purchase, and move back to the Inactive state.
            // For Fulfillment success we will move to DetermineMetricsType and dispatch PurchaseMade.
            purchaseStateMachine.AddEventHandler(PurchaseState.Fulfillment, PurchaseEvent.ServiceFailure, PurchaseState.Inactive, (SendCallback));
            // DeterminePurchaseType is reused here; it fires the same IsPlatformPurchase or
            // IsPurchaseWithGems events, but from DetermineMetricsType they lead to the metrics
            // states instead of the purchase branches.
            purchaseStateMachine.AddEventHandler(PurchaseState.Fulfillment, PurchaseEvent.ServiceSuccess, PurchaseState.DetermineMetricsType, (DeterminePurchaseType));

            // Based on the type of purchase dispatch the proper metrics event.
            purchaseStateMachine.AddEventHandler(PurchaseState.DetermineMetricsType, PurchaseEvent.IsPlatformPurchase, PurchaseState.SendGemPurchaseWithCashMetrics, (SendGemsObtainedFromCashMetrics));
            purchaseStateMachine.AddEventHandler(PurchaseState.DetermineMetricsType, PurchaseEvent.IsPurchaseWithGems, PurchaseState.SendPurchaseWithGemsMetrics, (SendPurchaseWithGemsMetrics));

            // Metric dispatching to finalize the purchase process
            purchaseStateMachine.AddEventHandler(PurchaseState.SendGemPurchaseWithCashMetrics, PurchaseEvent.ServiceSuccess, PurchaseState.Inactive, (SendCallback));
            // Both metrics actions fire ServiceSuccess from a finally block, so these moves back
            // to Inactive, and the caller's callback, happen even when sending a metric throws.
            purchaseStateMachine.AddEventHandler(PurchaseState.SendPurchaseWithGemsMetrics, PurchaseEvent.ServiceSuccess, PurchaseState.Inactive, (SendCallback));

            return purchaseStateMachine;
        }

        /// <summary>
        /// Throws MultipleSimultaneousPurchaseRequestsException while an earlier request has not
        /// yet returned to Inactive. onCompletion runs once the flow reaches a transition into
        /// Inactive, with the request's Results filled in.
        /// </summary>
        public void RequestPurchase(PurchaseRequest purchaseRequest, Action<PurchaseRequest> onCompletion)
        {
            Logger.LogDebug("MTX", "[BasePurchaseRequestHandlerService] RequestPurchase (" + purchaseRequest + ")" );

            if (PurchaseStateMachine == null)
            {
                PurchaseStateMachine = BuildPurchaseStateMachine();
            }

            if (PurchaseStateMachine.CurrentState != PurchaseState.Inactive)
            {
                throw new MultipleSimultaneousPurchaseRequestsException();
            }

            // Scratch state is replaced only after the guard, so a rejected call leaves the
            // in-flight request's data untouched.
            this.PurchaseRequestScratchState = new PurchaseRequestScratchState { PurchaseRequest = purchaseRequest, OnCompletionCallback = onCompletion };
            PurchaseStateMachine.Event(PurchaseEvent.PurchaseRequested);
        }

        /// <summary>
        /// Grants a receipt that was paid for but not yet fulfilled; the catalog is still checked
        /// first, so a SKU no longer listed fails with SkuValidationError before any fulfillment
        /// call.
        /// </summary>
        public void RequestFulfillment(PurchaseReceipt unfulfilledPurchaseReceipt, Action<PurchaseRequest> onCompletion)
        {
            Logger.LogDebug("MTX", "[BasePurchaseRequestHandlerService] RequestFulfillment (Id: " + unfulfilledPurchaseReceipt.TransactionId + ", Sku: " + unfulfilledPurchaseReceipt.PlatformSku + ")" );

            if (PurchaseStateMachine == null)
            {
                PurchaseStateMachine = BuildPurchaseStateMachine();
            }

            if (PurchaseStateMachine.CurrentState != PurchaseState.Inactive)
            {
                throw new MultipleSimultaneousPurchaseRequestsException();
            }

            // The request carries only the receipt's SKU, so fields such as EventId, ExpectedCost
            // and PreFulfillmentCallback keep their defaults. The receipt is stored up front
            // because this path never produces one.
            this.PurchaseRequestScratchState = new PurchaseRequestScratchState { PurchaseRequest = new PurchaseRequest { PlatformSkuId = unfulfilledPurchaseReceipt.PlatformSku }, OnCompletionCallback = onCompletion, PurchaseReceipt = unfulfilledPurchaseReceipt};
            PurchaseStateMachine.Event(PurchaseEvent.FulfillmentRequested);
        }

        private void SendCatalogRequest()
        {
            // Called for each request; the service reports back through
            // HandleCatalogRequestResults with a success flag and the catalog.
            CatalogService.GetCatalog(HandleCatalogRequestResults);
        }

        /// <summary>
        /// A failed fetch and a SKU missing from the catalog both map to SkuValidationError. On a
        /// failed fetch CatalogSku is never set, so the recorded Results carry a null SkuId.
        /// </summary>
        private void HandleCatalogRequestResults(bool success, Catalog catalog)
        {
            Logger.LogDebug("MTX", "[BasePurchaseRequestHandlerService] HandleCatalogRequestResults: " + success);
            if (!success)
            {
                // Translate from low-level service result to purchase-request result.
                HandleServiceRequestFailed(PurchaseRequestResult.SkuValidationError);
                return;
            }

            // we successfully fetched the catalog. now verify the PlatformSkuId that we want to purchase is in it. 
            this.PurchaseRequestScratchState.CatalogSku = catalog.GetSkuFromPlatformIdentifier(this.PurchaseRequestScratchState.PurchaseRequest.PlatformSkuId);
            if (this.PurchaseRequestScratchState.CatalogSku == null)
            {
                HandleServiceRequestFailed(PurchaseRequestResult.SkuValidationError);
                return;
            }
            HandleServiceRequestSucceeded();
        }

        // Defines whether we should send down a platform purchase request
        private bool IsPlatformPurchase()
        {
            // This is an exact, case-sensitive comparison: any other currency, "gems" included,
            // counts as a non-platform purchase.
            return this.PurchaseRequestScratchState.CatalogSku.Currency == "cash";
        }

        private void DeterminePurchaseType()
        {
            // Runs in both the DeterminePurchaseType and DetermineMetricsType states. A currency
            // other than "cash" or "gems" is logged and fails with SkuValidationInvalid, which
            // from DeterminePurchaseType returns to Inactive and calls back.
            switch (this.PurchaseRequestScratchState.CatalogSku.Currency)
            {
                case "cash":
                    PurchaseStateMachine.Event(PurchaseEvent.IsPlatformPurchase);
                    break;
                case "gems":
                    PurchaseStateMachine.Event(PurchaseEvent.IsPurchaseWithGems);
                    break;
                default:
                    Logger.LogError("MTX", string.Format("Unhandled currency: {0} for sku: {1}", this.PurchaseRequestScratchState.CatalogSku.Currency, this.PurchaseRequestScratchState.CatalogSku.Id));
                    HandleServiceRequestFailed(PurchaseRequestResult.SkuValidationInvalid);
                    break;
            }
        }

        private void SendValidateSkuRequest()
        {
            GetSkuValidationService().ValidateSku(this.PurchaseRequestScratchState.PurchaseRequest.PlatformSkuId,
                HandleSkuValidationResults);
        }

        /// <summary>
        /// Only Error and Invalid fail, each with its own result; every other value is treated as a
        /// valid SKU.
        /// </summary>
        private void HandleSkuValidationResults(SkuValidationServiceResults results)
        {
            Logger.LogDebug("MTX", "[BasePurchaseRequestHandlerService] HandleSkuValidationResults: " + results);
            switch (results)
            {
            case SkuValidationServiceResults.Error:
                HandleServiceRequestFailed(PurchaseRequestResult.SkuValidationError);
                break;

            case SkuValidationServiceResults.Invalid:
                HandleServiceRequestFailed(PurchaseRequestResult.SkuValidationInvalid);
                break;

            default:
                HandleServiceRequestSucceeded();
                break;
            }
        }

        private void SendPlatformPurchaseRequest()
        {
            Logger.LogDebug("MTX", "[BasePurchaseRequestHandlerService] SendPlatformPurchaseRequest");
            GetPlatformPurchaseService().RequestPurchase(this.PurchaseRequestScratchState.PurchaseRequest.PlatformSkuId,
                HandlePlatformPurchaseResults);
        }

        /// <summary>
        /// The receipt is stored before the outcome is checked, so it stays on the scratch state
        /// whether or not the purchase succeeded. Each listed failure maps to its own
        /// PurchaseRequestResult and ends the flow through ServiceFailure.
        /// </summary>
        private void HandlePlatformPurchaseResults(PlatformPurchaseServiceResults results, PurchaseReceipt receipt)
        {
            Logger.LogDebug("MTX", "[BasePurchaseRequestHandlerService] HandlePlatformPurchaseResults: " + results);
            this.PurchaseRequestScratchState.PurchaseReceipt = receipt;

            switch (results)
            {
            // AskToBuy is reported as PlatformPurchaseDelayedApproval and handled like any other
            // failure, ending this request.
            case PlatformPurchaseServiceResults.AskToBuy:
                HandleServiceRequestFailed(PurchaseRequestResult.PlatformPurchaseDelayedApproval);
                break;
            case PlatformPurchaseServiceResults.Error:
                HandleServiceRequestFailed(PurchaseRequestResult.PlatformPurchaseError);
                break;
            case PlatformPurchaseServiceResults.ErrorDoNotMessage:
                HandleServiceRequestFailed(PurchaseRequestResult.PlatformPurchaseErrorNotMessagedByGame);
                break;
            case PlatformPurchaseServiceResults.ErrorNotCharged:
                HandleServiceRequestFailed(PurchaseRequestResult.PlatformPurchaseErrorNotCharged);
                break;
            case PlatformPurchaseServiceResults.UserCancel:
                HandleServiceRequestFailed(PurchaseRequestResult.PlatformPurchaseUserCancel);
                break;
            case PlatformPurchaseServiceResults.Success:
                HandleServiceRequestSucceeded();
                break;
            }
        }

        /// <summary>
        /// Takes earned, purchased and total gem counts before the platform purchase starts, so the
        /// inventory has not yet changed. SendGemsObtainedFromCashMetrics later adds the granted
        /// quantity to these to report balances after the event.
        /// </summary>
        private void CacheStateBeforePurchasingGems()
        {
            Logger.LogDebug("MTX", "[BasePurchaseRequestHandlerService] CacheStateBeforePurchasingGems");
            this.PurchaseRequestScratchState.GrindGemsBalanceBeforePurchase = PlayerInventoryHolder.GetLocalPlayerInventory().GemsEarned;
            this.PurchaseRequestScratchState.PurchasedGemsBalanceBeforePurchase = PlayerInventoryHolder.GetLocalPlayerInventory().GemsPurchased;
            this.PurchaseRequestScratchState.TotalGemsBeforePurchase = PlayerInventoryHolder.GetLocalPlayerInventory().GetTotalGems();
        }

        /// <summary>
        /// Takes earned and purchased gems for SendGemsConsumedMetric; the total is not needed on
        /// this branch. It then builds the receipt that fulfillment requires, with a fresh GUID
        /// string as transaction id.
        /// </summary>
        private void GeneratePurchaseWithGemsRequest()
        {
            Logger.LogDebug("MTX", "[BasePurchaseRequestHandlerService] GeneratePurchaseWithGemsRequest");
            this.PurchaseRequestScratchState.GrindGemsBalanceBeforePurchase = PlayerInventoryHolder.GetLocalPlayerInventory().GemsEarned;
            this.PurchaseRequestScratchState.PurchasedGemsBalanceBeforePurchase = PlayerInventoryHolder.GetLocalPlayerInventory().GemsPurchased;

            this.PurchaseRequestScratchState.PurchaseReceipt = new PurchaseReceipt{
                PlatformSku = this.PurchaseRequestScratchState.PurchaseRequest.PlatformSkuId,
                TransactionId = Guid.NewGuid().ToString()
            };
        }

        /// <summary>
        /// Runs the caller's optional PreFulfillmentCallback; an exception from it is logged and
        /// swallowed so it cannot stop fulfillment.
        /// </summary>
        private void DoPreFulfillment() {
            if (this.PurchaseRequestScratchState.PurchaseRequest.PreFulfillmentCallback != null)
            {
                try
                {
                    this.PurchaseRequestScratchState.PurchaseRequest.PreFulfillmentCallback();
                }
                catch (Exception e)
                {
                    Logger.LogError("MTX", string.Format("[BasePurchaseRequestHandlerService] DoPreFulfillment caught and ignored: {0}", e));
                }
            }
            
            // We always move forward to fulfillment, even if the code failed or is nonexistent.
            PurchaseStateMachine.Event(PurchaseEvent.ServiceSuccess);
        }

        /// <summary>
        /// Cash purchases send the stored receipt. Gem purchases send a
        /// CommitGemsPurchaseRequestDto built from the request's SKU, event id, expected cost, cost
        /// key and cards. A missing receipt or any currency besides "cash" and "gems" throws
        /// instead of firing a failure event.
        /// </summary>
        private void SendFulfillmentRequest()
        {
            Logger.LogDebug("MTX", "[BasePurchaseRequestHandlerService] SendFulfillmentRequest");
            if (this.PurchaseRequestScratchState.PurchaseReceipt == null)
            {
                throw new Exception("Missing purchase receipt before call to purchase fulfillment service!");
            }

            if (IsPlatformPurchase()) { // handle Cash currencies
                GetPurchaseFulfillmentService().RequestPurchaseWithCashFulfillment(this.PurchaseRequestScratchState.PurchaseReceipt,
                    HandlePurchaseFulfillmentResults);
            } else {    // handle Gem currencies
                switch (this.PurchaseRequestScratchState.CatalogSku.Currency) {
                    case "gems": 
                        var commitGemPurchaseRequest = new CommitGemsPurchaseRequestDto {
                            Sku = this.PurchaseRequestScratchState.PurchaseRequest.PlatformSkuId,
                            EventId = this.PurchaseRequestScratchState.PurchaseRequest.EventId,
                            ExpectedCost = this.PurchaseRequestScratchState.PurchaseRequest.ExpectedCost,
                            KeyName = this.PurchaseRequestScratchState.PurchaseRequest.CostCalculationKey,
                            Cards = this.PurchaseRequestScratchState.PurchaseRequest.Cards.ToDictionaryWithStringKeys()
                        };
                        GetPurchaseFulfillmentService().RequestPurchaseWithGemFulfillment(commitGemPurchaseRequest,
                            HandlePurchaseFulfillmentResults);
                        break;
                    default:
                        throw new Exception(string.Format("Unexpected currency: {0}", this.PurchaseRequestScratchState.CatalogSku.Currency));
                }
            }
        }

        /// <summary>
        /// Success and PurchasingAlreadyGranted are handled alike: the receipt is finalized as
        /// fulfilled, success is recorded and fired, and PurchaseMadeSignal is then dispatched.
        /// RvsFail and InsufficientFunds finalize the receipt as not fulfilled, Error does not
        /// finalize it, and any unlisted value fails with Unknown.
        /// </summary>
        private void HandlePurchaseFulfillmentResults(PurchaseFulfillmentServiceResults results)
        {
            Logger.LogDebug("MTX", "[BasePurchaseRequestHandlerService] HandlePurchaseFulfillmentResults: " + results);
            switch (results)
            {
                case PurchaseFulfillmentServiceResults.Success:
                    // Fall through to PurchasingAlreadyGranted
                case PurchaseFulfillmentServiceResults.PurchasingAlreadyGranted:
                    FinalizeFulfilledPurchaseSignal.Dispatch(this.PurchaseRequestScratchState.PurchaseReceipt, true);
                    HandleServiceRequestSucceeded();
                    PurchaseMadeSignal.Dispatch(this.PurchaseRequestScratchState.PurchaseReceipt);
                    // Only gem purchases tied to a non-empty EventId report event points, using
                    // the catalog SKU.
                    if (IsEventPointPurchase(this.PurchaseRequestScratchState.CatalogSku, this.PurchaseRequestScratchState.PurchaseRequest.EventId))
                    {
                        ScheduledEventGameCurrencyEventReporter.ReportEventPointsPurchased(this.PurchaseRequestScratchState.CatalogSku);
                    }
                    break;

                case PurchaseFulfillmentServiceResults.RvsFail:
                    LogFulfillmentFailure(results);
                    FinalizeFulfilledPurchaseSignal.Dispatch(this.PurchaseRequestScratchState.PurchaseReceipt, false);
                    HandleServiceRequestFailed(PurchaseRequestResult.FulfillRvsFailure);
                    break;

                case PurchaseFulfillmentServiceResults.InsufficientFunds:
                    LogFulfillmentFailure(results);
                    FinalizeFulfilledPurchaseSignal.Dispatch(this.PurchaseRequestScratchState.PurchaseReceipt, false);
                    HandleServiceRequestFailed(PurchaseRequestResult.FulfillInsufficientCurrency);
                    break;

                // Unlike the two cases above, no FinalizeFulfilledPurchaseSignal is dispatched
                // here.
                case PurchaseFulfillmentServiceResults.Error:
                    LogFulfillmentFailure(results);
                    HandleServiceRequestFailed(PurchaseRequestResult.FulfillError);
                    break;

                default:
                    Logger.LogError("MTX", "Unhandled PurchaseFulfillmentServiceResult: " + results);
                    HandleServiceRequestFailed(PurchaseRequestResult.Unknown);
                    break;
            }

            // Runs after the switch for every result, so a cash purchase sends one ecomm event
            // whether fulfillment succeeded or failed, with the raw result as TransactionResult.
            if (this.PurchaseRequestScratchState.CatalogSku.Currency == "cash")
            {
                DispatchCopernicusEcommEvent(results);
            }
        }

        private bool IsEventPointPurchase(Sku catalogSku, string eventId)
        {
            return !string.IsNullOrEmpty(eventId) && catalogSku.Currency == "gems";
        }

        /// <summary>
        /// Missing SKU ids print as "&lt;null&gt;". RvsFail is logged as a warning and the other
        /// failures as errors. The receipt is dereferenced without a check; a fulfillment result
        /// can only arrive after SendFulfillmentRequest has passed its receipt null check.
        /// </summary>
        private void LogFulfillmentFailure(PurchaseFulfillmentServiceResults results)
        {
            var sku = this.PurchaseRequestScratchState.CatalogSku.Id ?? "<null>";
            var requestedSku = this.PurchaseRequestScratchState.PurchaseRequest.PlatformSkuId ?? "<null>";
            var platform = this.PurchaseRequestScratchState.PurchaseReceipt.Platform.ToString();
            var errorString = string.Format("Fulfillment failure. PurchaseFulfillmentServiceResult: {0}, CatalogSku: {1}, RequestedPlatformSku: {2}, Platform: {3}", results, sku, requestedSku, platform);
            if (results == PurchaseFulfillmentServiceResults.RvsFail)
            {
                Logger.LogWarning("MTX", errorString);
            }
            else
            {
                Logger.LogError("MTX", errorString);
            }
        }

        /// <summary>
        /// PvPElo is always sent as 0, DollarAmount is the catalog SKU's Cost, and the store entry
        /// source and last node come from local data.
        /// </summary>
        private void DispatchCopernicusEcommEvent(PurchaseFulfillmentServiceResults result)
        {
            var ecommEvent = new BravoNor.CopernicusEvents.CopernicusEcommEvent
            {
                LifetimeGames = GetTotalGamesPlayed(),

                PvPElo = 0,
                PvEElo = GetPvEElo(),
                Sku = this.PurchaseRequestScratchState.CatalogSku.Id,
                Type = this.PurchaseRequestScratchState.CatalogSku.ProductId,
                DollarAmount = this.PurchaseRequestScratchState.CatalogSku.Cost,
                TransactionID = this.PurchaseRequestScratchState.PurchaseReceipt.TransactionId,
                TransactionResult = (int)result,
                WherePurchasedFrom = this.LocalDataProvider.GetLocalData().StoreEntrySource,
                LastNodePlayed = this.LocalDataProvider.GetLocalData().LastNodeAttempted
            };

            SendCopernicusEcommEventSignal.Dispatch(ecommEvent);   
        }

        /// <summary>
        /// Adds the PvP and PvE games-played user tags; for example, 12 and 30 give 42.
        /// </summary>
        private int GetTotalGamesPlayed()
        {
            var guestGamesPlayed = UserService.GetTagValue(UserTag.PvPGamesPlayed);
            var pveGamesPlayed = UserService.GetTagValue(UserTag.PvEGamesPlayed);
            var totalGamesPlayed = guestGamesPlayed + pveGamesPlayed;

            return totalGamesPlayed;
        }

        private int GetPvEElo()
        {
            return UserService.GetTagValue(UserTag.PvEPlayerElo);
        }

        /// <summary>
        /// Records the result on the scratch state and on the request's Results, which the caller
        /// receives; SkuId is null when no catalog SKU was found. In each state that waits on a
        /// service, ServiceFailure leads back to Inactive with SendCallback.
        /// </summary>
        private void HandleServiceRequestFailed(PurchaseRequestResult purchaseRequestResult)
        {
            Logger.LogDebug("MTX", string.Format("[BasePurchaseRequestHandlerService] HandleServiceRequestFailed: {0}", purchaseRequestResult));
            this.PurchaseRequestScratchState.PurchaseRequestResult = purchaseRequestResult;
            this.PurchaseRequestScratchState.PurchaseRequest.Results = new PurchaseRequestResults { PurchaseRequestResult = purchaseRequestResult, SkuId = this.PurchaseRequestScratchState.CatalogSku == null ? null : this.PurchaseRequestScratchState.CatalogSku.Id };

            PurchaseStateMachine.Event(PurchaseEvent.ServiceFailure);
        }

        /// <summary>
        /// Reads CatalogSku.Id without a null check; every caller runs after
        /// HandleCatalogRequestResults has set a non-null SKU.
        /// </summary>
        private void HandleServiceRequestSucceeded()
        {
            Logger.LogDebug("MTX", "[BasePurchaseRequestHandlerService] HandleServiceRequestSucceeded");
            this.PurchaseRequestScratchState.PurchaseRequest.Results = new PurchaseRequestResults { PurchaseRequestResult = PurchaseRequestResult.Success, SkuId = this.PurchaseRequestScratchState.CatalogSku.Id };
            this.PurchaseRequestScratchState.PurchaseRequestResult = PurchaseRequestResult.Success;

            PurchaseStateMachine.Event(PurchaseEvent.ServiceSuccess);
        }
        /// <summary>
        /// An exception from either metric is logged as a warning and skips any metric not yet
        /// sent, while the finally block still fires ServiceSuccess so the flow reaches Inactive
        /// and the callback.
        /// </summary>
        private void SendPurchaseWithGemsMetrics()
        {
            Logger.LogDebug("MTX", "[BasePurchaseRequestHandlerService] SendPurchaseWithGemsMetrics");
            try
            {
                SendGemsConsumedMetric();
                SendSkuAcquiredWithGemsMetric();
            }
            catch (Exception e)
            {
                Logger.LogWarning("MTX", e.ToString());
            }
            finally
            {
                PurchaseStateMachine.Event(PurchaseEvent.ServiceSuccess);
            }
        }

        private void SendGemsConsumedMetric()
        {
			Logger.LogDebug("MTX", "[BasePurchaseRequestHandlerService] SendGemsConsumedMetric");
			// Uses the request's ExpectedCost when it has one, otherwise the catalog Cost.
			int ExpectedCost = PurchaseRequestScratchState.PurchaseRequest.ExpectedCost.HasValue ? PurchaseRequestScratchState.PurchaseRequest.ExpectedCost.Value : PurchaseRequestScratchState.CatalogSku.Cost;
			//open packs and upgrades can be purchased with earned or purchased gems - first use purchased gems, then when they run out use earned gems
			int consumedPurchasedAmount = Math.Min(ExpectedCost, PurchaseRequestScratchState.PurchasedGemsBalanceBeforePurchase);
			// Purchased gems are spent before earned ones. Example: cost 50 with 30 purchased and
			// 100 earned gives 30 purchased consumed and 20 remaining, leaving 0 purchased and 80
			// earned.
			int remainingAmount = ExpectedCost - consumedPurchasedAmount;
			int purchasedGemsBalanceAfterEvent = PurchaseRequestScratchState.PurchasedGemsBalanceBeforePurchase - consumedPurchasedAmount;
			int grindGemsBalanceAfterEvent = PurchaseRequestScratchState.GrindGemsBalanceBeforePurchase - remainingAmount;

            // Amount is the negated cost. CurrentBalanceAfterEvent is both old balances minus the
            // cost, 130 - 50 = 80 in the example above. A non-empty override replaces the SKU id
            // as SubType.
            var metric = new BravoNor.CopernicusEvents.CopernicusGameCurrencyEvent
            {
                Source = PurchaseRequestScratchState.PurchaseRequest.GameCurrencyConsumedSource,
                Type = BravoNor.CopernicusEvents.CopernicusGameCurrencyType.Gem,
                SubType = (string.IsNullOrEmpty(PurchaseRequestScratchState.PurchaseRequest.OverrideForGameCurrencyConsumedSubType)) ? PurchaseRequestScratchState.CatalogSku.Id : PurchaseRequestScratchState.PurchaseRequest.OverrideForGameCurrencyConsumedSubType,
                Amount = -ExpectedCost, // increment by negative earned gems amount to decrement gem balance.
                TotalGrindGemsBalanceAfterEvent = grindGemsBalanceAfterEvent,
				TotalPurchasedGemsBalanceAfterEvent = purchasedGemsBalanceAfterEvent,
                CurrentBalanceAfterEvent = PurchaseRequestScratchState.GrindGemsBalanceBeforePurchase + PurchaseRequestScratchState.PurchasedGemsBalanceBeforePurchase - ExpectedCost
            };

            SendCopernicusGameCurrencyEventSignal.Dispatch(metric);
    }

        /// <summary>
        /// Amount is the quantity of the SKU's first fulfillment item, or 0 when it has none.
        /// Example: 100 earned, 30 purchased and 130 total before, with a quantity of 500, reports
        /// earned 100, purchased 530 and current 630.
        /// </summary>
        private void SendGemsObtainedFromCashMetrics()
        {
            Logger.LogDebug("MTX", "[BasePurchaseRequestHandlerService] SendGemsObtainedFromCashMetric");
            try
            {
                var overridingIncrement = this.PurchaseRequestScratchState.CatalogSku.FulfillmentItems.Count > 0 ? this.PurchaseRequestScratchState.CatalogSku.FulfillmentItems[0].Quantity : 0;
                var metric = new BravoNor.CopernicusEvents.CopernicusGameCurrencyEvent
                {
                    Source = BravoNor.CopernicusEvents.CopernicusGameCurrencySource.Purchase,
                    Type = BravoNor.CopernicusEvents.CopernicusGameCurrencyType.Gem,
                    SubType = PurchaseRequestScratchState.CatalogSku.Id,
                    Amount = overridingIncrement,
                    TotalGrindGemsBalanceAfterEvent = PurchaseRequestScratchState.GrindGemsBalanceBeforePurchase,
                    TotalPurchasedGemsBalanceAfterEvent = PurchaseRequestScratchState.PurchasedGemsBalanceBeforePurchase + overridingIncrement,
                    CurrentBalanceAfterEvent = PurchaseRequestScratchState.TotalGemsBeforePurchase + overridingIncrement
                };
                    
                SendCopernicusGameCurrencyEventSignal.Dispatch(metric);
            }
            catch (Exception e)
            {
                Logger.LogWarning("MTX", e.ToString());
            }
            finally
            {
                PurchaseStateMachine.Event(PurchaseEvent.ServiceSuccess);
            }
        }

        /// <summary>
        /// Records one unit of the SKU, identified by the request's PlatformSkuId rather than the
        /// catalog id.
        /// </summary>
        private void SendSkuAcquiredWithGemsMetric()
        {
            Logger.LogDebug("MTX", "[BasePurchaseRequestHandlerService] SendSkuAcquiredWithGemsMetric");
            var metric = new BravoNor.CopernicusEvents.CopernicusGameCurrencyEvent
            {
                Source = BravoNor.CopernicusEvents.CopernicusGameCurrencySource.Purchase,
                Type = BravoNor.CopernicusEvents.CopernicusGameCurrencyType.Sku,
                SubType = PurchaseRequestScratchState.PurchaseRequest.PlatformSkuId,
                Amount = 1,
            };

            SendCopernicusGameCurrencyEventSignal.Dispatch(metric);
        }

        /// <summary>
        /// Runs on every transition into Inactive. The callback gets the PurchaseRequest stored in
        /// scratch state, now carrying Results: the caller's own object for purchases, or the one
        /// built in RequestFulfillment.
        /// </summary>
        private void SendCallback()
        {
            Logger.LogDebug("MTX", string.Format("[BasePurchaseRequestHandlerService] SendCallback: {0}", this.PurchaseRequestScratchState.PurchaseRequest));
			this.PurchaseRequestScratchState.OnCompletionCallback(this.PurchaseRequestScratchState.PurchaseRequest);
        }

        /// <summary>
        /// Subclasses supply these services; each getter is called again at each point of use
        /// rather than cached here.
        /// </summary>
        protected abstract SkuValidationService GetSkuValidationService();

        protected abstract PlatformPurchaseService GetPlatformPurchaseService();

        protected abstract PurchaseFulfillmentService GetPurchaseFulfillmentService();
    }
}
