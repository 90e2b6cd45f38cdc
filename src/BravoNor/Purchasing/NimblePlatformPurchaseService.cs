/*
 * Runs store purchases through the MTX wrapper and turns its asynchronous answers into one
 * purchase result per request. RequestPurchase stores the caller's completion, starts the purchase
 * and reports Error at once if the start is refused. The wrapper's transaction and receipt
 * callbacks are both routed to the main thread before anything else runs. On the main thread, a
 * transaction with no error becomes a Success receipt, and an erroring one goes to
 * CompleteTransactionWithError, which decides whether to finalize it with the store and which
 * result to report. The receipt callback only logs. The single OnCompletion field is the only
 * state the request and the later callbacks share.
 */
using CLogChannels = BravoNor.Engine.LogChannels;
using System;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Runs purchases through the Nimble MTX wrapper and maps its transaction errors to purchase
    /// results.
    /// </summary>
    public class NimblePlatformPurchaseService : PlatformPurchaseService
    {
        [Inject]
        public HeroesNimbleMtxWrapper HeroesNimbleMtxWrapper { private get; set; }
        [Inject]
        public IActionRouter MainThreadActionRouter { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }
        [Inject]
        public TrackingConstants TrackingConstants { private get; set; }
        [Inject]
        public NimbleSynergyEnvironment NimbleSynergyEnvironment { private get; set; }

        /// <summary>
        /// Each RequestPurchase overwrites this one completion callback, and every completion path
        /// reads it when it fires. If a second request starts before the first transaction returns,
        /// both outcomes reach the newer callback.
        /// </summary>
        private Action<PlatformPurchaseServiceResults, PurchaseReceipt> OnCompletion;

        public void RequestPurchase(string platformSku, Action<PlatformPurchaseServiceResults, PurchaseReceipt> onCompletion)
        {
            Logger.LogDebug(CLogChannels.MTX, "[NimblePlatformPurchaseService] RequestPurchase");
            // The callback is stored before PurchaseItem is called, so the immediate-failure
            // branch below and any later transaction callback both find it already set.
            OnCompletion = onCompletion;
            // A non-null error here means the request never started, so the caller is told at once
            // and no transaction callback is expected.
            var error = HeroesNimbleMtxWrapper.PurchaseItem(platformSku, HandleNimbleReceipt /* We MUST pass the receipt callback to PurchaseItem here! */, HandleNimblePurchase);

            // The wrapper's error object reports absence through IsNull. This is the same test the
            // transaction handler applies to GetError.
            if (!error.IsNull())
            {
                Logger.LogWarning(CLogChannels.MTX, "[NimblePlatformPurchaseService] PurchaseItem call failed! (Code: " + error.GetCode() + ", Reason: " + error.GetReason() + ")");
                OnCompletion(PlatformPurchaseServiceResults.Error, null);
            }
        }

        public static void DebugPrintNimbleTransaction(ChannelLogger logger, ChannelLoggerLevel level, HeroesNimbleMtxTransaction transaction)
        {
            logger.LogDebug(CLogChannels.MTX, "[NimblePlatformPurchaseService] Transaction follows..." +
                "\n - TransactionId: " + transaction.GetTransactionId() +
                "\n - TransactionType: " + transaction.GetTransactionType() +
                "\n - TransactionState: " + transaction.GetTransactionState() +
                "\n - Timestamp: " + transaction.GetTimestamp() +
                "\n - ItemSku: " + transaction.GetItemSku() +
                "\n - PriceDecimal: " + transaction.GetPriceDecimal() +
                "\n - Error: " + (transaction.GetError().IsNull() ? "<none>" : (transaction.GetError().GetCode() + "::" + transaction.GetError().GetReason())) +
                "\n - Receipt: " + transaction.GetReceipt() +
                "\n - Addl Info: " + transaction.GetAdditionalInfo());
        }
        
        /// <summary>
        /// Wrapper callbacks are marshalled to the main thread before any game state or callbacks
        /// are touched.
        /// </summary>
        private void HandleNimblePurchase(HeroesNimbleMtxTransaction transaction)
        {
            // The lambda captures the transaction, so the main-thread handler works on the same
            // object whenever the router runs it.
            MainThreadActionRouter.RouteActionToMainThread(() => MainThreadHandleNimblePurchase(transaction));
        }

        private void MainThreadHandleNimblePurchase(HeroesNimbleMtxTransaction transaction)
        {
            Logger.LogDebug(CLogChannels.MTX, "[NimblePlatformPurchaseService] HandleNimblePurchase!");
            // The full transaction is dumped before branching, so both the success path and every
            // error path leave a record of it in the log.
            DebugPrintNimbleTransaction(Logger, ChannelLoggerLevel.Debug, transaction);

            // Only the presence of an error is checked here. The transaction state is inspected
            // solely by the timeout case in CompleteTransactionWithError.
            if (!transaction.GetError().IsNull())
            {
                Logger.LogWarning(CLogChannels.MTX, "[NimblePlatformPurchaseService] Received Error (Code: " + transaction.GetError().GetCode() + ", Reason: " + transaction.GetError().GetReason() + ")");
                CompleteTransactionWithError(transaction);
            }
            else
            {
                // A missing error is taken as success. The platform is set from the tracking
                // platform string: iOS maps to iOS, anything else to Android.
                Logger.LogDebug(CLogChannels.MTX, "[NimblePlatformPurchaseService] Successful, probably!");

                // The receipt mixes transaction fields (sku, transaction id, receipt text,
                // additional info) with environment values (device id, synergy id). Equals is an
                // exact, case-sensitive comparison, so "iOS" maps to iOS, while "ios", "Android"
                // or any other string maps to Android.
                OnCompletion(PlatformPurchaseServiceResults.Success, new PurchaseReceipt
                {
                    DeviceId = NimbleSynergyEnvironment.GetEaDeviceId(),
                    PlatformSku = transaction.GetItemSku(),
                    TransactionId = transaction.GetTransactionId(),
                    Platform = TrackingConstants.GetPlatformString().Equals("iOS") ? PurchasePlatform.iOS : PurchasePlatform.Android,
                    Receipt = transaction.GetReceipt(),
                    SynergyId = NimbleSynergyEnvironment.GetSynergyId(),
                    AdditionalInfo = transaction.GetAdditionalInfo(),
                });
            }
        }

        /// <summary>
        /// Each error code sets two things: whether the store transaction is finalized and what
        /// result the caller sees. Codes that skip finalizing leave the transaction with the store,
        /// for example a service disconnect.
        /// </summary>
        private void CompleteTransactionWithError(HeroesNimbleMtxTransaction transaction)
        {
            // Codes are compared as int casts of PVZNILError members. Finalizing and the reported
            // result vary independently. For example, NIMBLE_USER_CANCEL finalizes and reports
            // UserCancel, while ITUNES_PREGRANT_FAILED reports ErrorDoNotMessage without
            // finalizing.
            switch (transaction.GetError().GetCode())
            {
                // This code finalizes the transaction yet still tells the caller ErrorNotCharged
                // rather than Error.
                case (int)PVZNILError.UNKNOWN_ERROR:
                    FinalizeTransaction(transaction);
                    OnCompletion(PlatformPurchaseServiceResults.ErrorNotCharged, null);
                    break;
                case (int)PVZNILError.SYNERGY_INVALID_STATUS:
                    FinalizeTransaction(transaction);
                    OnCompletion(PlatformPurchaseServiceResults.Error, null);
                    break;
                case (int)PVZNILError.SYNERGY_REQUEST_FAILED:
                    FinalizeTransaction(transaction);
                    OnCompletion(PlatformPurchaseServiceResults.ErrorDoNotMessage, null);
                    break;
                case (int)PVZNILError.NIMBLE_USER_CANCEL:
                    FinalizeTransaction(transaction);
                    OnCompletion(PlatformPurchaseServiceResults.UserCancel, null);
                    break;
                case (int)PVZNILError.NIMBLE_REQUEST_FAILED:
                    FinalizeTransaction(transaction);
                    OnCompletion(PlatformPurchaseServiceResults.Error, null);
                    break;
                case (int)PVZNILError.NIMBLE_ITEM_ALREADY_OWNED:
                    FinalizeTransaction(transaction);
                    OnCompletion(PlatformPurchaseServiceResults.Error, null);
                    break;
                // This is the only Nimble-level code that skips finalizing. The caller gets
                // ErrorNotCharged while the transaction stays with the store.
                case (int)PVZNILError.NIMBLE_SERVICE_DISCONNECTED:
                    OnCompletion(PlatformPurchaseServiceResults.ErrorNotCharged, null);
                    break;
                case (int)PVZNILError.NIMBLE_SERVICE_CRASHED:
                    FinalizeTransaction(transaction);
                    OnCompletion(PlatformPurchaseServiceResults.Error, null);
                    break;
                // A timeout finalizes only a transaction already in the COMPLETE state, yet still
                // reports AskToBuy, so the purchase is treated as pending, not failed.
                case (int)PVZNILError.NIMBLE_TIMEOUT:
                    // For example, a timed-out transaction in COMPLETE is finalized, and one in
                    // any other state is left open. Both report AskToBuy.
                    if (transaction.GetTransactionState() == NimbleBridge_MTXTransaction.State.COMPLETE)
                    {
                        FinalizeTransaction(transaction);
                    }
                    OnCompletion(PlatformPurchaseServiceResults.AskToBuy, null);
                    break;
                // This code, together with ITUNES_PURCHASE_SKU_INVALID, ITUNES_NO_RECEIPT and
                // ITUNES_REQUEST_SKU_DATA_FAILED, reports ErrorDoNotMessage without finalizing.
                case (int)PVZNILError.ITUNES_PREGRANT_FAILED:
                    OnCompletion(PlatformPurchaseServiceResults.ErrorDoNotMessage, null);
                    break;
                case (int)PVZNILError.ITUNES_PURCHASE_SKU_INVALID:
                    OnCompletion(PlatformPurchaseServiceResults.ErrorDoNotMessage, null);
                    break;
                case (int)PVZNILError.ITUNES_NO_RECEIPT:
                    OnCompletion(PlatformPurchaseServiceResults.ErrorDoNotMessage, null);
                    break;
                case (int)PVZNILError.ITUNES_FINISH_RECEIPT_FAILED:
                    FinalizeTransaction(transaction);
                    OnCompletion(PlatformPurchaseServiceResults.Error, null);
                    break;
                // Authorization failure finalizes the transaction and reports ErrorDoNotMessage,
                // the same pairing as the content-mismatch and not-purchaseable codes.
                case (int)PVZNILError.ITUNES_USER_NOT_AUTHORIZED:
                    FinalizeTransaction(transaction);
                    OnCompletion(PlatformPurchaseServiceResults.ErrorDoNotMessage, null);
                    break;
                case (int)PVZNILError.ITUNES_REQUEST_SKU_DATA_FAILED:
                    OnCompletion(PlatformPurchaseServiceResults.ErrorDoNotMessage, null);
                    break;
                // Empty SKU data pairs finalizing with ErrorNotCharged, the same combination
                // UNKNOWN_ERROR uses.
                case (int)PVZNILError.ITUNES_REQUEST_EMPTY_SKU_DATA:
                    FinalizeTransaction(transaction);
                    OnCompletion(PlatformPurchaseServiceResults.ErrorNotCharged, null);
                    break;
                case (int)PVZNILError.ITUNES_ITEM_NOT_PURCHASEABLE:
                    FinalizeTransaction(transaction);
                    OnCompletion(PlatformPurchaseServiceResults.ErrorDoNotMessage, null);
                    break;
                case (int)PVZNILError.ITUNES_CONTENT_MISMATCH:
                    FinalizeTransaction(transaction);
                    OnCompletion(PlatformPurchaseServiceResults.ErrorDoNotMessage, null);
                    break;
                // Unlike the timeout case, this code finalizes unconditionally, yet it still
                // reports AskToBuy rather than an error.
                case (int)PVZNILError.ITUNES_SKUS_NOT_AVAILABLE:
                    FinalizeTransaction(transaction);
                    OnCompletion(PlatformPurchaseServiceResults.AskToBuy, null);
                    break;
                case (int)PVZNILError.AMAZON_FINISH_RECEIPT_FAILED:
                    FinalizeTransaction(transaction);
                    OnCompletion(PlatformPurchaseServiceResults.ErrorDoNotMessage, null);
                    break;
                // Unknown codes are logged, finalized and reported without a user message.
                default:
                    // The raw integer code goes into the log, so a value absent from the cases
                    // above can still be identified there.
                    Logger.LogError(CLogChannels.MTX, string.Format("Unhandled transaction error code {0}", transaction.GetError().GetCode()));
                    FinalizeTransaction(transaction);
                    OnCompletion(PlatformPurchaseServiceResults.ErrorDoNotMessage, null);
                    break;
            }
        }

        /// <summary>
        /// The finalize result is ignored through a no-op callback.
        /// </summary>
        private void FinalizeTransaction(HeroesNimbleMtxTransaction transaction)
        {
            // Only the transaction id is handed to the wrapper. The callback passed as the second
            // argument receives a transaction and does nothing with it.
            HeroesNimbleMtxWrapper.FinalizeTransaction(transaction.GetTransactionId(), NoOp);
        }

        /// <summary>
        /// Static and stateless, with a signature that fits the wrapper's finalize callback.
        /// </summary>
        private static void NoOp(HeroesNimbleMtxTransaction notUsed)
        {
            // Noop
        }

        private void HandleNimbleReceipt(HeroesNimbleMtxTransaction transaction)
        {
            // Uses the same main-thread routing as the purchase callback, so both of the wrapper's
            // callbacks are handled in the same way.
            MainThreadActionRouter.RouteActionToMainThread(() => MainThreadHandleNimbleReceipt(transaction));
        }

        /// <summary>
        /// Only logs: a receipt callback has to be passed to PurchaseItem, but this flow expects
        /// nothing to arrive through it.
        /// </summary>
        private void MainThreadHandleNimbleReceipt(HeroesNimbleMtxTransaction transaction)
        {
            // Logged at error level so that an unexpected receipt callback is easy to spot. The
            // full transaction is dumped right after for diagnosis.
            Logger.LogError(CLogChannels.MTX, "[NimblePlatformPurchaseService] HandleNimbleReceipt shouldn't be called!");
            DebugPrintNimbleTransaction(Logger, ChannelLoggerLevel.Error, transaction);
        }
    }
}
