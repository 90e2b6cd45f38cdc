/*
 * Retries recovered purchase transactions one at a time from a loop that wakes every five seconds.
 * The loop resumes the first recovered transaction and remembers its id, then waits while that id
 * stays in the recovered list. Resume callbacks are moved to the main thread. A failed transaction
 * is finalized, and the remembered id is cleared when finalize completes. A successful one is
 * registered as an unfulfilled purchase receipt, and the id clears once it leaves the recovered
 * list.
 */
using System;
using System.Collections;
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Purchasing;
using UnityEngine;

namespace BravoNor.Common
{
    public class NimbleRecoveredTransactionHandler
    {
        /// <summary>
        /// Empty means no resume is in flight; the loop, resume-call failures and finalize
        /// completion all clear it.
        /// </summary>
        private string PendingTransactionId = string.Empty;

        [Inject]
        public HeroesNimbleMtxWrapper HeroesNimbleMtxWrapper { private get; set; }

        [Inject]
        public IActionRouter MainThreadActionRouter { private get; set; }

        [Inject]
        public UnfulfilledPurchaseTracker UnfulfilledPurchaseTracker { private get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        [Inject]
        public TrackingConstants TrackingConstants { private get; set; }

        [Inject]
        public NimbleSynergyEnvironment NimbleSynergyEnvironment { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        public void Initialize()
        {
            // The loop runs until the runner stops it, so Initialize is meant to be called once.
            this.RoutineRunner.StartCoroutine(ProcessRecoveredTransactionsLoop());

            DebugPrintRecoveredTransactions();
        }

        private IEnumerator ProcessRecoveredTransactionsLoop()
        {
            while (true)
            {
                if (PendingTransactionId != string.Empty)
                {
                    // While the pending transaction is still listed, nothing new is resumed, which
                    // keeps one transaction in flight.
                    if (IsTransactionIdInRecoveredTransactionsList(PendingTransactionId))
                    {
                        yield return new WaitForSeconds(5.0f);
                        continue;
                    }
                    else
                    {
                        // Clearing here falls through, so the next recovered transaction is picked
                        // up in the same pass, not five seconds later.
                        PendingTransactionId = string.Empty;
                    }
                }

                string firstPendingId = GetFirstRecoveredTransactionId();

                if (firstPendingId != string.Empty)
                {
                    Logger.LogDebug("MTX", "[NimbleRecoveredTransactionHandler] Resuming first transaction in queue (Id: " + firstPendingId + ")");
                    PendingTransactionId = firstPendingId;
                    // One handler takes all four outcome callbacks and tells them apart by the
                    // transaction's error.
                    HeroesNimbleError error = HeroesNimbleMtxWrapper.ResumeTransaction(firstPendingId,
                        HandleResumeTransactionCallback, HandleResumeTransactionCallback, HandleResumeTransactionCallback, HandleResumeTransactionCallback);
                    // A non-null error from the call itself means the resume did not start, so the
                    // id is cleared and the same first transaction is tried again next pass.
                    if (!error.IsNull())
                    {
                        PendingTransactionId = string.Empty;
                    }
                }

                yield return new WaitForSeconds(5.0f);
            }
        }

        private bool IsTransactionIdInRecoveredTransactionsList(string pendingTransactionId)
        {
            HeroesNimbleMtxTransaction[] transactions = HeroesNimbleMtxWrapper.GetRecoveredTransactions();
            foreach (HeroesNimbleMtxTransaction t in transactions)
            {
                if (t.GetTransactionId() == pendingTransactionId)
                {
                    return true;
                }
            }

            return false;
        }

        private string GetFirstRecoveredTransactionId()
        {
            HeroesNimbleMtxTransaction[] transactions = HeroesNimbleMtxWrapper.GetRecoveredTransactions();
            // An empty list gives string.Empty, which the loop reads as nothing to resume.
            return transactions.Length > 0 ? transactions[0].GetTransactionId() : string.Empty;
        }

        private void HandleResumeTransactionCallback(HeroesNimbleMtxTransaction transaction)
        {
            this.MainThreadActionRouter.RouteActionToMainThread(() => MainThreadHandleResumeTransactionCallback(transaction));
        }

        private void MainThreadHandleResumeTransactionCallback(HeroesNimbleMtxTransaction transaction)
        {
            Logger.LogDebug("MTX", "[NimbleRecoveredTransactionHandler] HandleResumeCallback (Id: " + transaction.GetTransactionId() + ")");

            if (!transaction.GetError().IsNull())
            {
                Logger.LogDebug("MTX", "[NimbleRecoveredTransactionHandler] HandleResumeCallback Cleaning up an error (Code: " + transaction.GetError().GetCode() + ", Reason: " + transaction.GetError().GetReason() + ")");

                // Only the error path finalizes; the pending id then stays set until the finalize
                // callback clears it.
                HeroesNimbleMtxWrapper.FinalizeTransaction(transaction.GetTransactionId(), HandleFinalizeTransactionCallback);
            }
            else
            {
                Logger.LogDebug("MTX", "[NimbleRecoveredTransactionHandler] HandleResumeCallback transaction.additionalInfo" + transaction.GetAdditionalInfo());
                UnfulfilledPurchaseTracker.RegisterUnfulfilledPurchaseReceipt(new PurchaseReceipt
                {
                    PlatformSku = transaction.GetItemSku(),
                    TransactionId = transaction.GetTransactionId(),
                    DeviceId = this.NimbleSynergyEnvironment.GetEaDeviceId(),
                    Platform = this.TrackingConstants.GetPlatformString().Equals("iOS") ? PurchasePlatform.iOS : PurchasePlatform.Android,
                    Receipt = transaction.GetReceipt(),
                    SynergyId = this.NimbleSynergyEnvironment.GetSynergyId(),
                    AdditionalInfo = transaction.GetAdditionalInfo()
                });
            }
        }

        private void HandleFinalizeTransactionCallback(HeroesNimbleMtxTransaction transaction)
        {
            this.MainThreadActionRouter.RouteActionToMainThread(MainThreadHandleFinalizeTransactionCallback);
        }

        private void MainThreadHandleFinalizeTransactionCallback()
        {
            // Runs on the main thread like the resume handling, so the loop and the callbacks
            // update the pending id from the same thread.
            PendingTransactionId = string.Empty;
        }

        private void DebugPrintRecoveredTransactions()
        {
            HeroesNimbleMtxTransaction[] recoveredTransactions = HeroesNimbleMtxWrapper.GetRecoveredTransactions();
            // This is the only place that allows for a null recovered list, counting it as zero.
            Logger.LogDebug("MTX", "[NimbleRecoveredTransactionHandler] Found " + (recoveredTransactions != null ? recoveredTransactions.Length : 0) + " transactions.");
            if (recoveredTransactions != null)
            {
                foreach (HeroesNimbleMtxTransaction trans in recoveredTransactions)
                {
                    NimblePlatformPurchaseService.DebugPrintNimbleTransaction(Logger, ChannelLoggerLevel.Verbose, trans);
                }
            }
        }
    }
}
