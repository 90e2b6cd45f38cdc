/*
 * Sends the end-of-game gameplay metrics event unless the shared data holder records that the
 * event was already sent. Execute initializes the metrics client if needed. It then skips sending
 * while a ranked PvP win still waits for rewards. Otherwise EndTracking builds a PvP or PvE
 * payload from the holder, dispatches it, clears the stored PvP match ID, and resets the holder
 * while marking the session as sent.
 */
using System;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.LocalDataStore;
using BravoNor.Matchmaking;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.CopernicusEvents
{
    public class EndCopernicusGameplayTrackingIfDoneCommand : HeroesCommand
    {
        // Services
        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }

        [Inject]
        public SendCopernicusGameplayEventSignal SendCopernicusGameplayEventSignal { private get; set; }
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }
        [Inject]
        public HeroDataService HeroDataService { private get; set; }
        [Inject]
        public AssetBundleInfoProvider AssetBundleInfoProvider { private get; set; }
        [Inject]
        public PvpRewardsService RewardsService { private get; set; }
        [Inject]
        public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }
        [Inject]
        public ICopernicusInitializer CopernicusInitializer { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        [Inject]
        public PvpDataService PvpDataService { private get; set; }
        public override void Execute()
        {
            // Later runs skip initialization once the initializer reports HasBeenInitialized.
            if (!CopernicusInitializer.HasBeenInitialized)
            {
                CopernicusInitializer.Initialize();
            }

            if (ShouldSendCall())
            {
                EndTracking();
            }
        }

        private bool ShouldSendCall()
        {
            // A deferred ranked win sends nothing now and leaves the holder's data in place for a
            // later run of this command.
            return !IsPendingRankedPvpReporting() && !CopernicusGameplayEventDataHolder.HasSentEndGameCallForThisSession;
        }

        private void EndTracking()
        {
            // Compared with the nullable IsPvPMatch, so both null and false choose the PvE
            // payload.
            var psuedoBoolNullableType = true;

            // This repeats the flag check in ShouldSendCall. If the flag is set, the end state and
            // game ID are logged and nothing is sent.
            if(CopernicusGameplayEventDataHolder.HasSentEndGameCallForThisSession)
            {
                ChannelLogger.LogWarning("METRICS",String.Format("Attempted to send multiple Copernicus gameplay events for the same session; discarding {0} end of game state for session {1}", CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState.HasValue ? CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState.Value.ToString() : "<null>", CopernicusGameplayEventDataHolder.UniqueGameId));
                return;
            }
            
            //Send off the event.
            IGameplayTrackerPayload payload;
            if (CopernicusGameplayEventDataHolder.CommonGameplayEventData.IsPvPMatch == psuedoBoolNullableType)
            {
                payload = new PvpGameplayTrackerPayload(CopernicusGameplayEventDataHolder.PvpGameplayEventData,
                    CopernicusGameplayEventDataHolder.CommonGameplayEventData, HeroDataService, AssetBundleInfoProvider,
                    CopernicusBasePayloadBuilder,PvpDataService);
            }
            else
            {
                payload = new PveGameplayTrackerPayload(CopernicusGameplayEventDataHolder.PveGameplayEventData,
                    CopernicusGameplayEventDataHolder.CommonGameplayEventData, HeroDataService, AssetBundleInfoProvider,
                    CopernicusBasePayloadBuilder);
            }

            // Order matters here. The payload is built from the holder's current data objects
            // before RecordHasSentData assigns fresh ones and sets the sent flag.
            SendCopernicusGameplayEventSignal.Dispatch(payload);
            // Clearing the stored match ID writes and persists local data only for PvP matches.
            PersistPvpMatchId(string.Empty);
            CopernicusGameplayEventDataHolder.RecordHasSentData();
        }

        private void PersistPvpMatchId(string matchId)
        {
            if (MatchType.IsPvp())
            {
                var localData = LocalDataProvider.GetLocalData();
                localData.LastKnownPvpMatchId = matchId;
                LocalDataProvider.PersistLocalData();
            }
        }

        private bool IsPendingRankedPvpReporting()
        {
            // The call is deferred only when all three conditions hold: ranked PvP, a win that is
            // not a reconnect, and ranked rewards still pending. For example, a ranked win by
            // opponent concession with pending rewards is deferred, while the same win with
            // GameState Reconnected is sent now.
            bool isRankedPvp = MatchType.IsPvp() && PvpModel.Mode == PvpMode.Ranked;
            bool isWinningState = IsWinningState() && CopernicusGameplayEventDataHolder.GameState != GameState.Reconnected;

            bool isReadyToCallEnd = RewardsService.IsPendingRankedPvpRewards();

            return isRankedPvp && isWinningState && isReadyToCallEnd;
        }

        private bool IsWinningState()
        {
            // Won, OpponentConceded and OpponentDisconnected count as wins; a null end state
            // matches none of them.
            return CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState == CopernicusGameplayEndOfGameState.Won || CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState == CopernicusGameplayEndOfGameState.OpponentConceded || CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState == CopernicusGameplayEndOfGameState.OpponentDisconnected;
        }
    }
}
