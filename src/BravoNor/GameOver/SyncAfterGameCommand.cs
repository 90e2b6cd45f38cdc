/*
 * Turns in pending quests, then asks the sync coordinator for user and inventory data, and also
 * for quest data when no quests were turned in. A blocking spinner stays up until a sync result
 * arrives and OnComplete runs.
 */
using BravoNor.Application;
using BravoNor.Engine.Utilities;
using BravoNor.NetworkRequest;
using BravoNor.Quests;
using strange.extensions.context.api;
using System;

namespace BravoNor.GameOver
{
    // Invokes OnComplete once we have synced all the needed data
    // for the game over sequence
    public class SyncAfterGameCommand : HeroesCommand
    {
        [Inject]
        public Action OnComplete { private get; set; }

        [Inject]
        public ISyncCoordinator ServerSyncCoordinator { private get; set; }

        [Inject]
        public ShowForegroundNetworkRequestSpinnerSignal ShowForegroundNetworkRequestSpinnerSignal { private get; set; }

        [Inject]
        public HideForegroundNetworkRequestSpinnerSignal HideForegroundNetworkRequestSpinnerSignal { private get; set; }

        [Inject]
        public QuestProvider QuestProvider {  private get; set; }

        [Inject]
        public QuestRedemptionCompletedSignal QuestRedemptionCompletedSignal { private get; set; }

        /// <summary>
        /// Holds the result of TurnInPendingQuests. When it is true, HandleRedemptionCompleted
        /// skips the quest sync request.
        /// </summary>
        private bool QuestsWereTurnedIn;

        public override void Execute()
        {
            // Retain keeps this StrangeIoC command alive past Execute until HandleComplete calls
            // Release, since completion arrives through callbacks.
            Retain();
            ShowForegroundNetworkRequestSpinnerSignal.Dispatch();

            // The listener is added before TurnInPendingQuests, so a redemption signal dispatched
            // during that call is not missed. When nothing is turned in, the handler is called
            // directly instead.
            QuestRedemptionCompletedSignal.AddListener(HandleRedemptionCompleted);
            QuestsWereTurnedIn = QuestProvider.TurnInPendingQuests();
            if (!QuestsWereTurnedIn)
            {
                HandleRedemptionCompleted();
            }
        }

        private void HandleRedemptionCompleted()
        {
            // The listener is removed on entry, so the redemption signal triggers this handler
            // once per command.
            QuestRedemptionCompletedSignal.RemoveListener(HandleRedemptionCompleted);
            ServerSyncCoordinator.RequestSyncLevel(SyncDataType.User, SyncLevelRequired.IfDelta, HandleComplete);
            ServerSyncCoordinator.RequestSyncLevel(SyncDataType.PlayerInventory, SyncLevelRequired.IfDelta, HandleComplete);

            if (!QuestsWereTurnedIn)
            {
                ServerSyncCoordinator.RequestSyncLevel(SyncDataType.Quests, SyncLevelRequired.IfDelta, HandleComplete);
            }

            ServerSyncCoordinator.SyncData();
        }

        private void HandleComplete(ServerSyncResults results)
        {
            HideForegroundNetworkRequestSpinnerSignal.Dispatch();
            OnComplete();
            Release();
        }
    }
}
