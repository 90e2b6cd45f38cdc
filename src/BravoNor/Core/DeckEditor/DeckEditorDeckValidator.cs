/*
 * Checks a player's main deck against a hero and the player's card inventory, either by filtering
 * it down to usable cards or by reporting the first rule it breaks. Both methods look up the hero
 * through the injected HeroDataService and each card through CardDataProvider. They then pass both
 * to DeckEditorUtils.IsCardAllowedInMainDeck for the per-card check. Ownership is tested by
 * counting copies of each id in the deck against the count in the player's inventory, where an id
 * missing from the inventory counts as zero owned. Both injected properties must be set before
 * either method is called.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;

namespace BravoNor.Core.DeckEditor
{
    public class DeckEditorDeckValidator
    {
        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        /// <summary>
        /// Leaves out cards from the deck that are:
        /// - Not a valid card for the specified hero.
        /// - Not owned by the player.
        /// </summary>
        /// <param name="heroId"></param>
        /// <param name="deck"></param>
        /// <param name="localPlayerInventory"></param>
        /// <returns>The list of ids that remain in the deck.</returns>
        public virtual List<int> SanitizeDeckList(string heroId, DeckData deck, PlayerInventory localPlayerInventory)
        {
            var result = new List<int>();
            HeroConfig hero = HeroDataService.GetHero(heroId);
            // Counts copies per card id, but only for cards that pass the hero check; a rejected
            // card is dropped before counting, whatever the inventory holds.
            var countsByCardId = new Dictionary<int, int>();
            for (int i = 0; i < deck.MainDeckCardIds.Count; i++)
            {
                var id = deck.MainDeckCardIds[i];
                if (!DeckEditorUtils.IsCardAllowedInMainDeck(hero, CardDataProvider.GetCardData(id)))
                {
                    // Invalid card for deck.
                    continue;
                }
                if (countsByCardId.ContainsKey(id))
                {
                    countsByCardId[id]++;
                }
                else
                {
                    countsByCardId[id] = 1;
                }
            }

            // Each id is added min(owned, count) times: 3 copies in the deck with 2 owned gives 2,
            // and none owned gives 0. All copies of one id are added together, so the deck's
            // original interleaving is not kept.
            foreach (var cardIdCount in countsByCardId)
            {
                var cardId = cardIdCount.Key;
                var count = cardIdCount.Value;
                var numberOwned = localPlayerInventory.Cards.ContainsKey(cardId)
                    ? localPlayerInventory.Cards[cardId]
                    : 0;
                var numberToAdd = Math.Min(numberOwned, count);
                for (int i = 0; i < numberToAdd; i++)
                {
                    result.Add(cardId);
                }
            }

            return result;
        }

        public enum DeckValidity
        {
            Valid,
            DeckIsEmpty,
            TooFewCards,
            TooManyCards,
            InvalidCardsForHero,
            PlayerDoesntOwnCards,
            WrongFaction
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure is returned: empty deck, exact size
        /// against requiredCardCount, hero rules per card, ownership, then faction. With
        /// requiredCardCount 40, a 39-card deck is TooFewCards and a 41-card deck is TooManyCards
        /// before any card is looked up.
        /// </summary>
        public virtual DeckValidity GetValidityOfDeck(FactionType faction, string heroId, DeckData deck, int requiredCardCount, PlayerInventory localPlayerInventory)
        {
            var cardsInDeck = deck.MainDeckCardIds.Count;
            if (cardsInDeck == 0)
            {
                return DeckValidity.DeckIsEmpty;
            }

            if (cardsInDeck < requiredCardCount)
            {
                return DeckValidity.TooFewCards;
            }

            if (cardsInDeck > requiredCardCount)
            {
                return DeckValidity.TooManyCards;
            }

            HeroConfig hero = HeroDataService.GetHero(heroId);
            var numberUsedByCardId = new Dictionary<int, int>();
            for (int i = 0; i < deck.MainDeckCardIds.Count; i++)
            {
                var id = deck.MainDeckCardIds[i];
                if (!DeckEditorUtils.IsCardAllowedInMainDeck(hero, CardDataProvider.GetCardData(id)))
                {
                    return DeckValidity.InvalidCardsForHero;
                }
                if (numberUsedByCardId.ContainsKey(id))
                {
                    numberUsedByCardId[id]++;
                }
                else
                {
                    numberUsedByCardId[id] = 1;
                }
            }

            // Needing 3 copies of an id while owning 2 fails here; an id missing from the
            // inventory counts as 0 owned.
            foreach (var id in numberUsedByCardId.Keys)
            {
                var ownedAmount = localPlayerInventory.Cards.ContainsKey(id) ? localPlayerInventory.Cards[id] : 0;
                var requiredAmount = numberUsedByCardId[id];
                if (ownedAmount < requiredAmount)
                {
                    return DeckValidity.PlayerDoesntOwnCards;
                }
            }

            // Reached only after every card check passes, so a deck that also holds cards the hero
            // can't use reports InvalidCardsForHero instead.
            if (faction != hero.Faction)
            {
                return DeckValidity.WrongFaction;
            }

            return DeckValidity.Valid;
        }
    }
}
