/*
 * Clears new-card records that no longer fit. For each location that holds such records, a card's
 * record is removed when its card data is missing, when the card is not allowed in any deck, or
 * when the location is not among the card's valid locations. Valid locations are cached per card
 * during a run, and the cache is emptied at the end of Execute.
 */
using System.Collections.Generic;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;
using strange.extensions.command.impl;

namespace BravoNor.Inventory
{
    public class FixupNewCardDataCommand : Command
    {
        private readonly Dictionary<int, List<string>> ValidCardLocationsCache = new Dictionary<int, List<string>>();

        public FixupNewCardDataCommand() { }

        [Inject]
        public NewCardDataLocationProvider NewCardDataLocationProvider
        {
            private get;
            set;
        }

        [Inject]
        public NewCardDataProvider NewCardDataProvider
        {
            private get;
            set;
        }

        [Inject]
        public CardDataProvider CardDataProvider
        {
            private get;
            set;
        }

        public override void Execute()
        {
            var locationsWithNewCardData = NewCardDataProvider.GetAllLocationsWithNewCardData();
            foreach (var location in locationsWithNewCardData)
            {
                FixupLocation(location);
            }
            
            ValidCardLocationsCache.Clear();
        }

        private void FixupLocation(string location)
        {
            var locationNewCardData = NewCardDataProvider.GetAllNewCardDataForLocation(location);
            foreach (var kvp in locationNewCardData)
            {
                int cardId = kvp.Key;
                if (ShouldClearData(cardId, location))
                {
                    NewCardDataProvider.ClearNewCardRecord(location, cardId);
                }
            }
        }

        private bool ShouldClearData(int cardId, string location)
        {
            CardData cardData = this.CardDataProvider.GetCardData(cardId);
            if (cardData == null)
            {
                // Card no longer exists
                return true;
            }

            if (!DeckEditorUtils.IsCardAllowedInAnyDeck(cardData))
            {
                return true;
            }

            // The cache means GetAllCardLocations is queried once per card id, even when that card
            // has records in several locations.
            if (!ValidCardLocationsCache.ContainsKey(cardId))
            {
                ValidCardLocationsCache[cardId] = new List<string>(NewCardDataLocationProvider.GetAllCardLocations(cardId));
            }

            List<string> validCardLocations = ValidCardLocationsCache[cardId];
            if (!validCardLocations.Contains(location))
            {
                return true;
            }

            return false;
        }
    }
}
