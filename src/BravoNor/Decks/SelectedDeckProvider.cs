/*
 * Picks a deck for a faction and decides whether a deck is playable with the local player's
 * inventory. Recent decks come from RecentDeckHelper. When none fits, GetAnyValidDeck first tries
 * an unlocked deck recipe and then the faction's own decks in the order PlayerDeckProvider lists
 * them. Validity takes one of two routes. A recipe deck is valid when its associated recipe still
 * exists and is unlocked by the inventory. Any other deck is converted to DeckData and passed to
 * DeckEditorDeckValidator together with its hero's faction.
 */
using System.Collections.Generic;
using BravoNor;
using BravoNor.Core;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.DeckRecipes;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Inventory;

namespace BravoNor.Decks
{
    public class SelectedDeckProvider
    {
        [Inject]
        public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject]
        public DeckListConverter DeckListConverter { private get; set; }
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject]
        public DeckEditorDeckValidator DeckValidator { private get; set; }
        [Inject]
        public RecentDeckHelper RecentDeckHelper { private get; set; }
        [Inject]
        public RecipeDeckAssociator RecipeDeckAssociator { private get; set; }
        [Inject]
        public RecipeDeckBuilder RecipeDeckBuilder { private get; set; }
        [Inject]
        public DeckRecipeProvider DeckRecipeProvider { private get; set; }
        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        public PlayerDeck GetMostRecentDeck(FactionType faction)
        {
            // The most recent pair is returned without a validity check; the fallback runs only
            // when its deck id does not resolve.
            PlayerDeck mostRecentDeck = RecentDeckHelper.GetRecentDeck(faction);

            if (mostRecentDeck != null)
                return mostRecentDeck;

            return GetAnyValidDeck(faction);
        }

        public PlayerDeck GetMostRecentValidDeck(FactionType faction)
        {
            // Walks every stored recent pair in recency order. Pairs that don't resolve give null,
            // which IsValidDeck rejects. For example, entries [deleted, invalid, valid] return the
            // third.
            int deckCount = RecentDeckHelper.GetRecentDeckCount(faction);
            for (int i = 0; i < deckCount; i++)
            {
                PlayerDeck deck = RecentDeckHelper.GetRecentNthDeck(faction, i);
                if (IsValidDeck(deck))
                {
                    return deck;
                }
            }

            return GetAnyValidDeck(faction);
        }

        private PlayerDeck GetAnyValidDeck(FactionType faction)
        {
            // Recipe decks are tried before the player's own decks. When a matching unlocked
            // recipe exists, the caller gets what RecipeDeckBuilder.CreateEmptyDeckAndAssociate
            // returns for it, on every call that reaches this point.
            PlayerDeck recipeDeck = GetAnyValidRecipeDeck(faction);
            if (recipeDeck != null)
                return recipeDeck;

            List<string> deckIds = PlayerDeckProvider.GetDeckIdsForFaction(faction);
            if (deckIds.Count > 0)
            {
                // The first id whose deck resolves and passes IsValidDeck wins; null is returned
                // when none does.
                for (int i = 0; i < deckIds.Count; i++)
                {
                    string deckId = deckIds[i];
                    PlayerDeck deck = PlayerDeckProvider.FindDeckById(deckId);
                    if (IsValidDeck(deck))
                    {
                        return deck;
                    }
                }
            }

            return null;
        }

        private PlayerDeck GetAnyValidRecipeDeck(FactionType faction)
        {
            List<DeckRecipeDefinition> allDeckRecipes = DeckRecipeProvider.GetAllDeckRecipes();
            PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();

            foreach (var recipe in allDeckRecipes)
            {
                // The recipe's hero object name is used as the hero id for the faction lookup.
                string heroId = recipe.Hero.name;
                FactionType recipeHeroFaction = HeroDataService.GetHero(heroId).Faction;

                // With None, any faction's recipe qualifies.
                if (faction != FactionType.None && recipeHeroFaction != faction)
                    continue;

                if (DeckRecipeOwnershipCalculator.IsRecipeUnlocked(inventory.Cards, inventory.Heroes, recipe))
                {
                    return RecipeDeckBuilder.CreateEmptyDeckAndAssociate(recipe);
                }
            }
            return null;
        }

        public virtual bool IsValidDeck(string deckId)
        {
            // Null or empty ids are rejected before any lookup.
            if (string.IsNullOrEmpty(deckId))
            {
                return false;
            }
            PlayerDeck deck = PlayerDeckProvider.FindDeckById(deckId);
            return IsValidDeck(deck);
        }

        /// <summary>
        /// False when the deck has no associated recipe id, when that recipe cannot be found, or
        /// when the local inventory does not unlock it.
        /// </summary>
        private bool IsRecipeDeckValid(string deckId)
        {
            string recipeId = RecipeDeckAssociator.GetRecipeAssociatedWithDeck(deckId);

            if (string.IsNullOrEmpty(recipeId))
                return false;

            DeckRecipeDefinition recipe = DeckRecipeProvider.TryFindDeckRecipe(recipeId);

            if (recipe == null)
                return false;

            PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            return DeckRecipeOwnershipCalculator.IsRecipeUnlocked(inventory.Cards, inventory.Heroes, recipe);
        }

        public virtual bool IsValidDeck(PlayerDeck deck)
        {
            if (deck == null)
            {
                return false;
            }

            // Recipe decks skip card validation entirely; only the recipe's unlock state decides.
            if (PlayerDeckProvider.IsRecipeDeck(deck.Id))
            {
                return IsRecipeDeckValid(deck.Id);
            }
            else
            {
                DeckData deckData = DeckListConverter.ConvertToDeckData(deck);
                return IsValidDeck(deck, deckData);
            }
        }

        /// <summary>
        /// Returns how many ids DeckValidator.SanitizeDeckList reports for this deck against the
        /// local inventory, and 0 for a null deck.
        /// </summary>
        public int GetValidCardCount(PlayerDeck deck)
        {
            if (deck == null)
                return 0;

            DeckData deckData = DeckListConverter.ConvertToDeckData(deck);
            PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            List<int> cardIdsToPurge = DeckValidator.SanitizeDeckList(deck.HeroId, deckData, inventory);
            return cardIdsToPurge.Count;
        }

        private bool IsValidDeck(PlayerDeck deck, DeckData deckData)
        {
            if (deck == null)
            {
                return false;
            }

            PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            // The faction passed to the validator is that of the deck's hero. Only
            // DeckValidity.Valid counts as true; any other result is false.
            var faction = HeroDataService.GetHero(deck.HeroId).Faction;
            var hasError = DeckValidator.GetValidityOfDeck(faction, deck.HeroId, deckData, 40, inventory);
            return hasError == DeckEditorDeckValidator.DeckValidity.Valid;
        }
    }
}
