/*
 * Resets the shared gameplay metrics holder at the start of a game, fills in its opening values,
 * and for PvP matches also saves the match id to local data. OnExecute runs GatherInitialGameState
 * before PersistPvpMatchId, and the id handed to the latter is read back from the holder, so that
 * order must be kept. Counters are set to zero here. The per-event record commands that increment
 * them, or skip them while null, therefore start each game from a known value.
 */
namespace BravoNor.CopernicusEvents
{
    using Application;
    using Core.Services;
    using Engine;
    using LocalDataStore;
    using Multiplayer.Config;
    using Multiplayer.Networking;
    using PVE;
    using PVP;

    public class InitializeCopernicusGameplayTrackingCommand : TimedCommand
    {
        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }
        [Inject]
        public Game.GameConfig GameConfig { private get; set; }
        [Inject]
        public MatchType MatchType { private get; set; }
        [Inject]
        public PvpModel PvpModel { private get; set; }
        [Inject]
        public CopernicusGameplayMatchmakingTracker CopernicusGameplayMatchmakingTracker { private get; set; }
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }
        [Inject]
        public GuidGenerator GuidGenerator { private get; set; }
        [Inject]
        public DailyBattleMetricsIdsProvider DailyBattleMetricsIdsProvider { private get; set; }

        protected override void OnExecute()
        {
            GatherInitialGameState();
            PersistPvpMatchId(CopernicusGameplayEventDataHolder.PvpGameplayEventData.PvpMatchId);
        }

        private void GatherInitialGameState()
        {
            // Runs before every assignment below, so any field it resets is then overwritten with
            // this game's value.
            CopernicusGameplayEventDataHolder.ClearAllTrackingData();
            CopernicusGameplayEventDataHolder.UniqueGameId = GenerateUniqueGameId();
            CopernicusGameplayEventDataHolder.PveGameplayEventData.NodeId = GetNodeId();
            CopernicusGameplayEventDataHolder.PveGameplayEventData.NodeIndex = GameConfig.ProgressionNode.NodeIndex;
            CopernicusGameplayEventDataHolder.PveGameplayEventData.ProgressionId = GetProgressionId();
            // TimesBlocked, TimesHeroPowerUsed and NumDuplicatePlays start at zero here. The
            // record commands either reset a null count to zero or skip it, so counting for this
            // game begins from this value.
            CopernicusGameplayEventDataHolder.PveGameplayEventData.TimesBlocked = 0;
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.HeroUsed = GameConfig.PlayerSelectionData.HeroId;
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.TimesHeroPowerUsed = 0;
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.GameTimeSeconds = 0.0f;
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.TurnCount = 0;
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.EventBoostsConsumed = 0;
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.IsPvPMatch = MatchType.IsPvp();
            // For PvE games the PvP fields get null, PvpMode.None and a null TimeToMatch instead
            // of being read from PvpModel. Nothing from an earlier PvP match is carried into this
            // game's record.
            CopernicusGameplayEventDataHolder.PvpGameplayEventData.PvpMatchId = MatchType.IsPvp() ? PvpModel.MatchmakingTicket : null;
            CopernicusGameplayEventDataHolder.PvpGameplayEventData.PvpGameMode = MatchType.IsPvp() ? PvpModel.Mode : PvpMode.None;
            // The cast gives the null branch the nullable float type, so both branches of the
            // conditional have the same type.
            CopernicusGameplayEventDataHolder.PvpGameplayEventData.TimeToMatch = MatchType.IsPvp() ? CopernicusGameplayMatchmakingTracker.TimeToMatch : (float?) null;
            CopernicusGameplayEventDataHolder.PvpGameplayEventData.NumDuplicatePlays = 0;
        }

        private string GenerateUniqueGameId()
        {
            return GuidGenerator.GenerateGuid();
        }

        private void PersistPvpMatchId(string matchId)
        {
            // Writes and persists only in PvP. In PvE the matchId is null and the stored last
            // known id is left as it was.
            if (MatchType.IsPvp())
            {
                LocalDataProvider.GetLocalData().LastKnownPvpMatchId = matchId;
                LocalDataProvider.PersistLocalData();
            }
        }

        private string GetNodeId()
        {
            return DailyBattleMetricsIdsProvider.GetNodeID();
        }

        private string GetProgressionId()
        {
            return DailyBattleMetricsIdsProvider.GetProgressionID();
        }

        private bool IsDailyBattleGame()
        {
            return !MatchType.IsPvp() && MatchType.GetPveMode() == PveMode.DailyBattle;
        }
    }
}
