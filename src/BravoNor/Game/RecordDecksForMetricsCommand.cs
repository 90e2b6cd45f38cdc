/*
 * Stores the player's deck id, the player deck data and the opponent deck data in the gameplay
 * event data holder. The player deck id comes from the selection data and falls back to the
 * current node config. The player deck is read from the player's own decks first and from the deck
 * data service if that deck is missing. The opponent deck is empty in PvP and is otherwise the AI
 * deck from the node config.
 */
using System;
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
    public class RecordDecksForMetricsCommand : TimedCommand
    {
        [Inject]
        public CurrentNodeConfigGrabber Graboid { private get; set; }
        [Inject]
        public DeckDataService DeckDataService { private get; set; }
        [Inject]
        public PlayerDataService PlayerDataService { private get; set; }
        [Inject]
        public GameConfig GameConfig { private get; set; }
        [Inject]
        public MatchType MatchType { private get; set; }
        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }


        protected override void OnExecute()
        {
            string playerDeckId = GetPlayerDeckId();
            // GetPlayerDeckData resolves the deck id again on its own, so the id lookup and its
            // fallback run twice.
            DeckData[] comparisonData = new DeckData[2] {GetPlayerDeckData(), GetOpponentDeckData() };

            CopernicusGameplayEventDataHolder.PveGameplayEventData.PlayerDeckId = playerDeckId;
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.PlayerDeckData = comparisonData[0];
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.OpponentDeckData = comparisonData[1];
        }

        private string GetPlayerDeckId()
        {
            string deckId = GameConfig.PlayerSelectionData.DeckId;
            if (string.IsNullOrEmpty(deckId)) // sometimes it's not set, but we can grab it from node config when it happens
            {
                deckId = Graboid.GrabCurrentConfig().PlayerConfig.DeckId;
            }
            // This throws only when both the selection data and the node config give an empty id.
            if (string.IsNullOrEmpty(deckId))
            {
                throw new InvalidOperationException("Could not fetch the player deck Id");
            }
            return deckId;
        }

        private DeckData GetPlayerDeckData()
        {
            string deckId = GetPlayerDeckId();
            DeckData deckData;
            try
            {
                // The deck is looked up by the selected player's id together with the resolved
                // deck id.
                deckData = PlayerDataService.GetDeckData(GameConfig.PlayerSelectionData.PlayerId, deckId);
            }
            catch (MissingDeckException)
            {
                // This means the player was is from gameflow mode and therefore doesn't have a player deck. So we need to fetch the deck from level config instead.
                deckData = DeckDataService.GetDeck(deckId);
            }
            // A null deck from either source throws, naming the deck id, so PlayerDeckData is
            // never stored as null.
            if (deckData == null)
            {
                string message = string.Format("DeckId of \"{0}\" fetched null deck data.", deckId);
                throw new InvalidOperationException(message);
            }

            return deckData;
        }
        private DeckData GetOpponentDeckData()
        {
            if (MatchType.IsPvp())
            {
                // PvP records an empty DeckData rather than null.
                return new DeckData();
            }
            return GetAiDeck();
        }
        private DeckData GetAiDeck()
        {
            // The AI deck id is read from the current node's opponent config without a fallback,
            // and the service result is returned as is.
            string deckId = Graboid.GrabCurrentConfig().OpponentConfig.DeckId;
            return DeckDataService.GetDeck(deckId);
        }

    }
}
