/*
 * Holds the cheat purchase setup: the SKU under test, a single desired outcome, a service delay
 * and a list of deferred receipts. Each Get...Results method maps that one outcome onto its own
 * stage. It returns the stage's failure only when the outcome belongs to that stage, and success
 * or valid otherwise, so a chosen failure fails exactly one stage. Deferred receipts are created
 * with fixed cheat markers and a unique transaction id, and are removed by matching that id.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Purchasing {
    public class CheatPurchaseFlowContextImpl : CheatPurchaseFlowContext {
        public string Sku;
        public CheatPurchaseFlowResult DesiredResult;
        public float ServiceDelay;
        public readonly List<PurchaseReceipt> DeferredPurchaseReceipts = new List<PurchaseReceipt>();

        public void ConfigureSku(string desiredSku) {
            Sku = desiredSku;
        }

        /// <summary>
        /// The outcome and delay are always set together; the selector mediator passes a one-second
        /// delay.
        /// </summary>
        public void ConfigureFlow(CheatPurchaseFlowResult desiredResult, float desiredServiceDelay) {
            DesiredResult = desiredResult;
            ServiceDelay = desiredServiceDelay;
        }

        public string GetSku() {
            return Sku;
        }

        public SkuValidationServiceResults GetSkuValidationServiceResults() {
            // Example: with PlatformError chosen, SKU validation returns Valid here and fulfilment
            // returns Success, so only the platform stage reports an error.
            switch (DesiredResult) {
                case CheatPurchaseFlowResult.SkuValidationError:
                    return SkuValidationServiceResults.Error;
                case CheatPurchaseFlowResult.SkuValidationInvalidSku:
                    return SkuValidationServiceResults.Invalid;
                default:
                    return SkuValidationServiceResults.Valid;
            }
        }

        public PlatformPurchaseServiceResults GetPlatformPurchaseServiceResults() {
            switch (DesiredResult) {
                // Success, like every outcome that does not belong to the platform stage, falls to
                // the default and returns Success.
                case CheatPurchaseFlowResult.PlatformDeferred:
                    return PlatformPurchaseServiceResults.AskToBuy;
                case CheatPurchaseFlowResult.PlatformUserCancel:
                    return PlatformPurchaseServiceResults.UserCancel;
                case CheatPurchaseFlowResult.PlatformError:
                    return PlatformPurchaseServiceResults.Error;
                default:
                    return PlatformPurchaseServiceResults.Success;
            }
        }

        public PurchaseFulfillmentServiceResults GetPurchaseFulfillmentServiceResults() {
            switch (DesiredResult) {
                case CheatPurchaseFlowResult.FulfillRvsFailure:
                    return PurchaseFulfillmentServiceResults.RvsFail;
                case CheatPurchaseFlowResult.FulfillError:
                    return PurchaseFulfillmentServiceResults.Error;
                case CheatPurchaseFlowResult.FulfillInsufficientCurrency:
                    return PurchaseFulfillmentServiceResults.InsufficientFunds;
                case CheatPurchaseFlowResult.FulfillAlreadyGranted:
                    return PurchaseFulfillmentServiceResults.PurchasingAlreadyGranted;
                default:
                    return PurchaseFulfillmentServiceResults.Success;
            }
        }

        public float GetServiceDelayInSeconds() {
            return ServiceDelay;
        }

        public void CreateDeferredPurchaseReceipt(string platformSku) {
            DeferredPurchaseReceipts.Add(new PurchaseReceipt {
                PlatformSku = platformSku,
                TransactionId = "CHEAT-" + Guid.NewGuid(),
                DeviceId = "CHEAT",
                Platform = PurchasePlatform.Cheat,
                Receipt = "CHEAT",
                SynergyId = "CHEAT",
                AdditionalInfo = string.Empty
            });
        }

        public List<PurchaseReceipt> GetDeferredPurchaseReceipts() {
            // Returns the live list itself, so callers see later additions and removals.
            return DeferredPurchaseReceipts;
        }

        public void RemoveDeferredPurchaseReceipt(PurchaseReceipt receipt) {
            // Removes every receipt sharing the given transaction id; a receipt that is not in the
            // list leaves it unchanged.
            DeferredPurchaseReceipts.RemoveAll(checkReceipt => {
                return receipt.TransactionId == checkReceipt.TransactionId;
            });
        }
    }
}
