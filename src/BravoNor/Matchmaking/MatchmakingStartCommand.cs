/*
 * Command that starts one matchmaking attempt. Execute runs three steps in order. First it
 * rebuilds the player data on the shared PvpModel from GameConfig and local settings. Then it
 * begins tracking and sends a start ping. Last it asks a client to begin matching. The model is
 * filled first, so anything that reads PvpModel during tracking or the match request already sees
 * this attempt's player selection.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Multiplayer.Networking;
using BravoNor.Game;
using BravoNor.CopernicusEvents;
using LanroNix.Copernicus;
using strange.extensions.command.impl;
using BravoNor.PVP;
using BravoNor.LocalDataStore;

namespace BravoNor.Matchmaking
{
    public class MatchmakingStartCommand : HeroesCommand
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public IMatchmakingClient MatchmakingClient { private get; set; }

        [Inject]
        public IChallengeMatchmakingClient ChallengeMatchmakingClient { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

		[Inject]
		public CopernicusGameplayMatchmakingTracker CopernicusMatchmakingTracker { private get; set; }

		[Inject]
		public PvPMatchProgressTracker PvPMatchProgressTracker { private get; set; }

        [Inject]
        public Pinger PingTracker { private get; set; }

        [Inject]
        public SamplingKeyProvider SamplingKeyProvider { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public override void Execute()
        {
            SetPvpModelData();
            StartTracking ();
            FindMatch();
        }

        void FindMatch()
        {
            // Challenge mode targets the opponent id already stored on PvpModel; every other mode
            // uses the general matchmaking client.
            if (PvpModel.Mode == PvpMode.Challenge)
            {
                ChallengeMatchmakingClient.CreateChallengeAsync(PvpModel.OpponentPlayerId);
            }
            else
            {
                MatchmakingClient.FindMatchAsync();
            }
        }

        private void StartTracking()
        {
            CopernicusMatchmakingTracker.BeginTracking ();
            PvPMatchProgressTracker.BeginTracking ();
            // Both stats are added before Ping is called, and the session id is read only after
            // PvPMatchProgressTracker.BeginTracking has run.
            PingTracker.AdditionalStats ("PvPSessionID", PvPMatchProgressTracker.SessionGuid);
            PingTracker.AdditionalStats ("Event", PvPMatchProgressMetricsEvent.MatchMakingStart.ToString ());
            PingTracker.Ping ();
        }

        void SetPvpModelData()
        {
            var localData = LocalDataProvider.GetLocalData();
            PvpModel.ResetPlayerData();
            // Selection data is taken from GameConfig after the reset; the next two lines add the
            // sampling key, and IsTracked follows the user's usage-sharing setting from local
            // data.
            PvpModel.PlayerSelectionData = GameConfig.PlayerSelectionData;
            PvpModel.PlayerSelectionData.TrackingSamplingKey = SamplingKeyProvider.GetSamplingKey();
            PvpModel.PlayerSelectionData.IsTracked = localData.EnableUsageSharing;
        }
    }
}
