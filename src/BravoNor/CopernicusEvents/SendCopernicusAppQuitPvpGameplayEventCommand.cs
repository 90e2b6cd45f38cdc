/*
 * Sends a QuitApp PvP gameplay metric for a PvP match id remembered in local data, then clears
 * that id and persists the change. This happens only when the gameplay data holder has no unique
 * game id, an identity exists and a match id is stored. The metrics initializer runs first if it
 * has not run yet.
 */
using System.Collections;
using BravoNor.Common;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using strange.extensions.command.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusAppQuitPvpGameplayEventCommand : Application.HeroesCommand
    {
        public SendCopernicusAppQuitPvpGameplayEventCommand() { }
        
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }
        
        [Inject]
        public CopernicusClient CopernicusClient { private get; set;}

        [Inject]
        public IdentityProvider IdentityProvider { private get; set;}
        
        [Inject]
        public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }
        
        [Inject]
        public ICopernicusInitializer CopernicusInitializer { private get; set; }

        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { protected get; set; }

        public override void Execute()
        {
            if (!ShouldSendData()) return;
            if (!IdentityProvider.HasIdentity()) return;
            
            var localData = LocalDataProvider.GetLocalData();
            string matchId = localData.LastKnownPvpMatchId;
            // An empty id means nothing is pending, for example after an earlier run cleared it.
            if (string.IsNullOrEmpty(matchId)) return;

            if (!CopernicusInitializer.HasBeenInitialized)
            {
                CopernicusInitializer.Initialize();
            }
            
            // Clearing happens only after sending, so the same match is reported once. If sending
            // throws, the id stays stored.
            SendData(matchId);
            WipePersistedLocalData();
        }

        private void WipePersistedLocalData()
        {
            LocalDataProvider.GetLocalData().LastKnownPvpMatchId = string.Empty;
            LocalDataProvider.PersistLocalData();
        }

        private void SendData(string matchId)
        {
            Hashtable payload = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(CopernicusTables.Gameplay_PvP);
            // Hashtable.Add throws if the base payload already holds one of these keys.
            payload.Add("MatchID", matchId);
            payload.Add("EndOfGameState", CopernicusGameplayEndOfGameState.QuitApp);
            payload.Add("EndOfGameStateString", CopernicusGameplayEndOfGameState.QuitApp.ToString());
            CopernicusClient.SendMetric(CopernicusTables.Gameplay_PvP, payload);
        }

        private bool ShouldSendData()
        {
            return CopernicusGameplayEventDataHolder.UniqueGameId == null;
        }
    }
}
