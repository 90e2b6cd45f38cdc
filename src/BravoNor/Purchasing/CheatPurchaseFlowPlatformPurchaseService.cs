/*
 * Simulates a platform store purchase without contacting any store. A request stores the caller's
 * callback and starts a coroutine on the injected routine runner. The coroutine waits for the
 * delay the cheat context supplies, then asks that context which result to report. On success it
 * builds a receipt of fixed placeholder text plus a GUID-based transaction id. On ask-to-buy the
 * context records a deferred receipt for the SKU and no receipt is passed back.
 */
using CLogChannels = BravoNor.Engine.LogChannels;
using System;
using System.Collections;
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using UnityEngine;

namespace BravoNor.Purchasing
{
    public class CheatPurchaseFlowPlatformPurchaseService : PlatformPurchaseService
    {
        [Inject]
        public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }
        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// Holds only the callback of the latest request. A request made while an earlier coroutine
        /// is still waiting replaces it, so both coroutines then call the callback set last.
        /// </summary>
        private Action<PlatformPurchaseServiceResults, PurchaseReceipt> OnCompletion;

        public void RequestPurchase(string platformSku, Action<PlatformPurchaseServiceResults, PurchaseReceipt> onCompletion)
        {
            ChannelLogger.LogDebug(CLogChannels.MTX, "[CheatPurchaseFlowPlatformPurchaseService] RequestPurchase");
            OnCompletion = onCompletion;
            RoutineRunner.StartCoroutine(FakeServiceCall(platformSku));
        }

        private IEnumerator FakeServiceCall(string platformSku)
        {
            yield return new WaitForSeconds(CheatPurchaseFlowContext.GetServiceDelayInSeconds());
            PlatformPurchaseServiceResults serviceResult = CheatPurchaseFlowContext.GetPlatformPurchaseServiceResults();

            PurchaseReceipt receipt = null;
            // Any result other than Success or AskToBuy leaves the receipt null.
            switch (serviceResult)
            {
                case (PlatformPurchaseServiceResults.Success):
                    receipt = new PurchaseReceipt
                    {
                        PlatformSku = platformSku,
                        TransactionId = "CHEAT-" + Guid.NewGuid().ToString(),
                        DeviceId = "CHEAT",
                        Platform = PurchasePlatform.Cheat,
                        Receipt = "CHEAT",
                        SynergyId = "CHEAT",
                        AdditionalInfo = string.Empty,
                    };
                    break;
                case (PlatformPurchaseServiceResults.AskToBuy):
                    CheatPurchaseFlowContext.CreateDeferredPurchaseReceipt(platformSku);
                    break;
            }

            // Read from the field when the delay ends, not when the request was made.
            OnCompletion(serviceResult, receipt);
        }
    }
}
