/*
 * Deck data service that wraps another DeckDataService, injected under the INTERNAL_LOAD_SERVICE
 * name, and edits the card lists of each deck it loads in place. Cards whose data is not Usable
 * are removed from the main deck and from the superpower override list. The main deck is then
 * refilled to at least MINIMUM_DECK_SIZE with copies of randomly chosen remaining cards.
 */
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using strange.extensions.injector.api;
using System.Collections.Generic;

namespace BravoNor.Game
{
    public class StripRefillDeckDataService : DeckDataService
    {
        public const string INTERNAL_LOAD_SERVICE = "FileLoaderServiceForScriptRefillDeckDataService";
        public const string DECK_DATA_PATH = "/Decks/";
        public const int MINIMUM_DECK_SIZE = 20;
        /// <summary>
        /// Used only by Refill to choose which card to duplicate.
        /// </summary>
        private readonly MtRandom Rng = new MtRandom();
        
        [Inject(INTERNAL_LOAD_SERVICE)]
        public DeckDataService FileLoadDeckDataService { private get; set; }
        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        public DeckData GetDeck(string deckId)
        {
            var deck = FileLoadDeckDataService.GetDeck(deckId);
            // Strip runs before Refill, so only usable cards can be copied into the refill.
            Strip(deck.MainDeckCardIds);
            Refill(deck.MainDeckCardIds);
            // Superpower overrides are stripped but never refilled.
            Strip(deck.SuperpowerOverrideCardIds);
            return deck;
        }

        private void Strip(List<int> cardList)
        {
            // iterate over the list in reverse because we're potentially removing entries in the list
            for (var i = cardList.Count - 1; i >= 0; i--)
            {
                var cardAssetId = cardList[i];
                var cardData = CardDataProvider.GetCardData(cardAssetId);
                if (!cardData.Usable)
                {
                    cardList.RemoveAt(i);
                }
            }
        }

        private void Refill(List<int> cardList)
        {
            // An empty list has no card to copy, so a deck stripped down to nothing stays empty
            // instead of being refilled.
            if (cardList.Count == 0)
            {
                return;
            }

            while (cardList.Count < MINIMUM_DECK_SIZE)
            {
                // Copies can themselves be copied. For example, a 15-card deck gains 5 entries,
                // each drawn from a pool that has grown by one, until the count reaches 20.
                var randomIndex = Rng.Next(cardList.Count);
                cardList.Add(cardList[randomIndex]);
            }
        }
    }
}
