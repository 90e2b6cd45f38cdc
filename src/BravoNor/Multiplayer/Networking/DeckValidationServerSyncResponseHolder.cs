/*
 * Resyncs the player's inventory and user data, then resumes matchmaking. SyncPlayerData registers
 * both data types as must-succeed with the same callback and then starts the sync. The callback
 * reports a make-match error unless both results are Succeeded. On success it creates a challenge
 * against the stored opponent when the mode is Challenge, and otherwise starts a normal match
 * search.
 */
using BravoNor.Engine;
using BravoNor.Engine.Utilities;

namespace BravoNor.Multiplayer.Networking
{
    public class DeckValidationServerSyncResponseHolder
    {
        [Inject]
        public IMatchmakingClient MatchClient { private get; set; }

        [Inject]
        public ISyncCoordinator SyncCoordinator { private get; set; }

        [Inject]
        public MatchmakingStateUpdateHandler MatchmakingStateUpdater { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public IChallengeMatchmakingClient ChallengeClient { private get; set; }

        public void SyncPlayerData()
        {
            SyncCoordinator.RequestSyncLevel(SyncDataType.PlayerInventory, SyncLevelRequired.MustSucceed, ServerSyncResponder);
            SyncCoordinator.RequestSyncLevel(SyncDataType.User, SyncLevelRequired.MustSucceed, ServerSyncResponder);
            // Both sync requests are registered before this call starts the sync.
            SyncCoordinator.SyncData();
        }

        private void ServerSyncResponder(ServerSyncResults results)
        {
            if (!SyncResultsSuccessful(results))
            {
                // Any failure, including a missing result, ends here and matchmaking is not
                // resumed.
                MatchmakingStateUpdater.HandleMakeMatchError();
                return;
            }

            ResumeMatchmaking();
        }

        /// <summary>
        /// Both must be Succeeded; a result missing from the dictionary reads as the enum default and
        /// counts as failure unless that default is Succeeded.
        /// </summary>
        private bool SyncResultsSuccessful(ServerSyncResults results)
        {
            SyncStatus cardStatus = GetStatus(SyncDataType.PlayerInventory, results);
            SyncStatus playerStatus = GetStatus(SyncDataType.User, results);

            // For example, Succeeded for inventory with Failed for user fails the first
            // comparison, so the result is false.
            return cardStatus == playerStatus && cardStatus == SyncStatus.Succeeded;
        }

        private static SyncStatus GetStatus(SyncDataType dataType, ServerSyncResults results)
        {
            SyncStatus cardType;
            results.SyncResults.TryGetValue(dataType, out cardType);
            return cardType;
        }

        private void ResumeMatchmaking()
        {
            // The opponent id comes from PvpModel, so it must still hold the challenged player at
            // this point.
            if (PvpModel.Mode == PvpMode.Challenge)
            {
                ChallengeClient.CreateChallengeAsync(PvpModel.OpponentPlayerId);
            }
            else
            {
                MatchClient.FindMatchAsync();
            }
        }
    }
}
