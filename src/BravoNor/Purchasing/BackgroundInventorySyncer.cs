/*
 * Runs an inventory sync through the sync coordinator and retries it on failure, without the
 * caller waiting on the outcome. SyncInBackground registers a completion listener and requests the
 * sync. HandleSyncComplete either finishes the request or hands off to HandleSyncFailure, which
 * schedules another request after a fixed delay on the routine runner. RequestInFlight and
 * RetryAttempts are shared across these callbacks, and CompleteRequest is the one place that
 * clears the flag and detaches the listener.
 */
using System;
using System.Collections;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Game;

namespace BravoNor.Purchasing {
    // Performs a background inventory sync. Intended for post-IAP syncing where we want to fire-and-forget.
    public class BackgroundInventorySyncer {
        /// <summary>
        /// Each retry waits this many seconds before requesting the sync again.
        /// </summary>
        private const float DELAY_BETWEEN_ATTEMPTS_IN_SECONDS = 10f;
        private const int MAX_RETRY_ATTEMPTS = 10;

        [Inject]
        public ISyncCoordinator SyncCoordinator { private get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }
        
        private bool RequestInFlight;
        private int RetryAttempts;

        public virtual void SyncInBackground() {
            ChannelLogger.LogDebug("PERSISTENCE", "Background Inventory Sync requested");
            // Requests made while one is already running, or while a game is in progress, are
            // dropped rather than queued.
            if (RequestInFlight || GameConfig.IsGameInProgress) {
                return;
            }

            RequestInFlight = true; // Prevent back-to-back syncs
            // The retry count starts fresh for each new request, and the completion listener is
            // attached before the sync is requested so it is in place when the sync reports back.
            RetryAttempts = 0;
            AddListeners();
            StartSyncRequest();
        }

        private void AddListeners() {
            SyncCoordinator.AddSyncCompleteAction(HandleSyncComplete);
        }

        private void RemoveListeners() {
            SyncCoordinator.RemoveSyncCompleteAction(HandleSyncComplete);
        }

        private void StartSyncRequest() {
            ChannelLogger.LogDebug("PERSISTENCE", "Background Inventory Sync - StartSyncRequest()");
            // The inventory level is requested first, and SyncData then starts the sync that
            // reports back to HandleSyncComplete.
            SyncCoordinator.RequestSyncLevel(SyncDataType.Inventory, SyncLevelRequired.Normal, null);
            SyncCoordinator.SyncData();
        }

        private void HandleSyncComplete(ServerSyncResults results) {
            if (!results.SyncResults.ContainsKey(SyncDataType.Inventory)) {
                return; // Our sync failed so don't even bother checking
            }

            var inventorySyncResult = results.SyncResults[SyncDataType.Inventory];
            // Any inventory status other than Success counts as a failure and takes the retry
            // path.
            if (inventorySyncResult != SyncStatus.Success) {
                HandleSyncFailure();
                return;
            }

            ChannelLogger.LogDebug("PERSISTENCE", "Background Inventory Sync - HandleSyncSuccess()");
            CompleteRequest();
        }

        private void HandleSyncFailure() {
            ChannelLogger.LogDebug("PERSISTENCE", "Background Inventory Sync - HandleSyncFailure()");
            // With a limit of 10 and a count starting at 0, a failure is retried while the count
            // is 0 through 10. That allows up to eleven retries after the first attempt; the
            // failure after the eleventh retry gives up.
            if (RetryAttempts > MAX_RETRY_ATTEMPTS) {
                ChannelLogger.LogDebug("PERSISTENCE", "Background Inventory Sync - Failed too many times, giving up");
                CompleteRequest();
                return;
            }

            // A game that has started since the request began also ends the retries.
            if (GameConfig.IsGameInProgress) {
                ChannelLogger.LogDebug("PERSISTENCE", "Background Inventory Sync - Game is now in progress, giving up");
                CompleteRequest();
                return;
            }

            RetryAttempts++;
            RoutineRunner.StartCoroutine(WaitThen(DELAY_BETWEEN_ATTEMPTS_IN_SECONDS, StartSyncRequest));
        }

        private IEnumerator WaitThen(float time, Action then) {
            // WaitForSeconds counts Unity scaled time, so the delay stretches if the time scale is
            // lowered.
            yield return new UnityEngine.WaitForSeconds(time);
            then();
        }

        private void CompleteRequest() {
            // Clearing the flag lets the next SyncInBackground call start a new request, and
            // removing the listener stops later sync completions from reaching this handler.
            RequestInFlight = false;
            RemoveListeners();
        }
    }
}
