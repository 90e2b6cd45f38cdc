/*
 * Logs one level-end telemetry event when executed. The match type decides the event id, the event
 * name and which ordered string parameter list is sent. Each parameter comes from a small getter
 * that reads one injected service, so every value is taken at the moment Execute runs. Both lists
 * share the test, node, progression and hero fields in slots two to five and the end-state and
 * deck fields in slots seven and eight. They differ in the first field, the sixth field and the
 * tail.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.PVP;
using BravoNor.Swrve;

namespace BravoNor.Progression
{
    public class NimbleTelemetryLevelEndCommand :
        HeroesCommand
    {
        [Inject]
        public IHeroesSwrveClient HeroesSwrveClient { private get; set; }
        
        [Inject]
        public Game.GameConfig GameConfig { private get; set; }
        
        [Inject]
        public UserService UserService { private get; set; }
        
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        
        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }
        
        [Inject]
        public Multiplayer.Networking.PvpModel PvpModel { private get; set; }
        
        [Inject]
        public MatchType MatchType { private get; set; }
        
        [Inject]
        public PvpDataService PvpDataService { private get; set; }
        
        [Inject]
        public NimbleCustomEventLoggerInterface NimbleCustomEventLogger { private get; set; }
        
        [Inject]
        public DailyBattleMetricsIdsProvider DailyBattleMetricsIdsProvider { private get; set; }
        
        public override void Execute()
        {
            // One MatchType check picks the parameters, the id and the name, so a PvP event always
            // carries the nine-field PvP layout and a PvE event the ten-field PvE layout.
            string[] parameters = MatchType.IsPvp() ? GetRealPvPParameters() : GetRealPvEParameters();
            int eventId = MatchType.IsPvp() ? 3596 : 3551;
            string eventName = MatchType.IsPvp() ? "pvp_level_end" : "level_end";
            
            NimbleCustomEventLogger.LogEvent (eventId, eventName, parameters);
        }

        /// <summary>
        /// The array goes to LogEvent as it is, so this order is the field order of the event;
        /// moving an entry shifts every later field.
        /// </summary>
        private string[] GetRealPvPParameters()
        {
            return new []
            {
                GetMatchID(),
                GetTestID(),
                GetNodeID(),
                GetProgressionID(),
                GetHeroUsed(),
                GetGameMode(),
                GetEndOfGameState(),
                GetDeckType(),
                GetPlayerRank()
            };
        }

        /// <summary>
        /// Ten fields. The sixth slot holds the PvE win tag where the PvP list holds the game mode,
        /// and quest count and gem balance follow the deck field.
        /// </summary>
        private string[] GetRealPvEParameters()
        {
            return new []
            {
                GetGameID(),
                GetTestID(),
                GetNodeID(),
                GetProgressionID(),
                GetHeroUsed(),
                GetPvEElo(),
                GetEndOfGameState(),
                GetDeckType(),
                GetQuestsCompleted(),
                GetGemBalance()
            };
        }

        private string GetGameID()
        {
            return CopernicusGameplayEventDataHolder.UniqueGameId;
        }

        private string GetMatchID()
        {
            return PvpModel.MatchmakingTicket;
        }
        
        private string GetTestID()
        {
            // Reads the value assigned to the "ab_test_id" resource across all campaign resources
            // of the Swrve client.
            return HeroesSwrveClient.GetAssignedValueForAllCampaignResources("ab_test_id");
        }
        
        private string GetNodeID()
        {
            return DailyBattleMetricsIdsProvider.GetNodeID();
        }
        
        private string GetProgressionID()
        {
            return DailyBattleMetricsIdsProvider.GetProgressionID();
        }
        
        private string GetHeroUsed()
        {
            return GameConfig.PlayerSelectionData.HeroId;
        }

        private string GetPvEElo()
        {
            // The value is the TotalPvEWin user tag turned into text, e.g. 12 wins gives "12",
            // whatever the getter's name says.
            return UserService.GetTagValue(Engine.Data.UserTag.TotalPvEWin).ToString();
        }

        private string GetPvPElo()
        {
            return "0";
        }
        
        private string GetGameMode()
        {
            return PvpModel.Mode.ToString();
        }

        private string GetEndOfGameState()
        {
            // With no recorded end state the slot is sent as null. Otherwise it is the enum's
            // integer value as text, e.g. an underlying value of 2 gives "2".
            var endOfGameState = CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState;
            if (!endOfGameState.HasValue)
            {
                return null;
            }
            return ((int) endOfGameState.Value).ToString();
        }

        private string GetDeckType()
        {
            // The deck type field is sent as an empty string in both layouts.
            return string.Empty;
        }

        private string GetQuestsCompleted()
        {
            return UserService.GetTagValue(Engine.Data.UserTag.TotalQuestComplete).ToString();
        }

        private string GetGemBalance()
        {
            // Total gems of the local player's inventory, as text.
            return PlayerInventoryHolder.GetLocalPlayerInventory().GetTotalGems().ToString();
        }

        private string GetPlayerRank()
        {
            return PvpDataService.GetPvpData().Rank.ToString();
        }
    }
}
