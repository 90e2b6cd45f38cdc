/*
 * Creates or reuses the player's deck for a deck recipe, fills it, links it to the recipe and
 * saves it. Both public entry points have a string overload that looks the recipe up first and
 * returns null, touching nothing, when no recipe matches. CreateDeckInPlayerDeckProvider always
 * runs first, so the deck is emptied, renamed and themed before anything is added.
 * AssociateAndPersistChanges always runs last, so the saved state includes the cards added in
 * between.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Decks;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.Utilities;
using strange.extensions.injector;

namespace BravoNor.DeckRecipes
{
    public class RecipeDeckBuilder
    {
        [Inject]
        public DeckRecipeProvider DeckRecipeProvider { private get; set; }

        [Inject]
        public PlayerDeckProvider PlayerDeckProvider { private get; set; }

        [Inject]
        public AutoDeckBuilder AutoDeckBuilder { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }
        
        [Inject]
        public RecipeDeckAssociator RecipeDeckAssociator { private get; set; }
        
        /// <summary>
        /// Returns null without creating or changing any deck when the id matches no recipe.
        /// </summary>
        public PlayerDeck CreateEmptyDeckAndAssociate(string deckRecipeId)
        {
            var recipeDefinition = DeckRecipeProvider.TryFindDeckRecipe(deckRecipeId);
            if (recipeDefinition == null)
            {
                return null;
            }

            return CreateEmptyDeckAndAssociate(recipeDefinition);
        }
        
        /// <summary>
        /// Leaves the deck with no cards; only its name, theme and recipe link are set and saved.
        /// </summary>
        public PlayerDeck CreateEmptyDeckAndAssociate(DeckRecipeDefinition recipeDefinition)
        {
            PlayerDeck newDeck = CreateDeckInPlayerDeckProvider(recipeDefinition);
            AssociateAndPersistChanges(recipeDefinition, newDeck);

            return newDeck;
        }

        public PlayerDeck BuildAndAssociateDeck(string deckRecipeId)
        {
            var recipeDefinition = DeckRecipeProvider.TryFindDeckRecipe(deckRecipeId);
            if (recipeDefinition == null)
            {
                return null;
            }
            return BuildAndAssociateDeck(recipeDefinition);
        }
        
        /// <summary>
        /// Fills the deck from the local player's owned cards instead of leaving it empty.
        /// </summary>
        public PlayerDeck BuildAndAssociateDeck(DeckRecipeDefinition recipeDefinition)
        {
            PlayerDeck newDeck = CreateDeckInPlayerDeckProvider(recipeDefinition);

            // The owned-card deck data from the recipe is handed to AutoDeckBuilder. The final
            // false argument is passed through as shown. Only the built deck's main deck card ids
            // are appended, into the list that was just cleared.
            var deckData = DeckRecipes.DeckRecipeDeckCreator.CreateDeckDataFromOwnedCards(PlayerInventoryHolder.GetLocalPlayerInventory(), recipeDefinition);
            var builtDeck = AutoDeckBuilder.BuildDeckForHero(recipeDefinition.Hero.name, recipeDefinition.GetDeckThemeName(), deckData, false);
            newDeck.Cards.AddRange(builtDeck.DeckData.MainDeckCardIds);

            AssociateAndPersistChanges(recipeDefinition, newDeck);
            
            return newDeck;
        }

        /// <summary>
        /// The deck is fetched by the recipe's hero name, so an existing recipe deck for that hero
        /// may come back instead of a new one. The name is the translated recipe title, and the
        /// theme is the recipe's theme name.
        /// </summary>
        private PlayerDeck CreateDeckInPlayerDeckProvider(DeckRecipeDefinition recipeDefinition)
        {
            var newDeck = PlayerDeckProvider.CreateOrGetRecipeDeck(recipeDefinition.Hero.name);
            // In case we are re-associating a recipe deck that already existed, let's clear it out
            newDeck.Cards.Clear();
            newDeck.Name = LocalizationMapper.TranslateString(recipeDefinition.TitleLocKey);
            newDeck.Theme = recipeDefinition.GetDeckThemeName();
            return newDeck;
        }
        
        /// <summary>
        /// Links the recipe name to the deck id, flags the deck as modified, and then persists.
        /// Callers run this after the card list is final, so the saved deck holds those cards.
        /// </summary>
        private void AssociateAndPersistChanges(DeckRecipeDefinition recipeDefinition, PlayerDeck newDeck)
        {
            RecipeDeckAssociator.AssociateRecipeWithDeck(recipeDefinition.name, newDeck.Id);
            PlayerDeckProvider.MarkDeckAsModified(newDeck.Id);
            PlayerDeckProvider.PersistChanges();
        }
    }
}
