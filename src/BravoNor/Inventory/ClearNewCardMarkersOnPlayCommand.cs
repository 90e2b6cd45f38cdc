/*
 * When the player's selected deck is a recipe deck, clears the new-card markers stored for that
 * recipe. The deck id comes from the player selection in GameConfig, and RecipeDeckAssociator maps
 * that deck to its recipe.
 */
using System;
using BravoNor.DeckRecipes;
using BravoNor.Decks;
using BravoNor.Game;
using strange.extensions.command.impl;

namespace BravoNor.Inventory
{
    public class ClearNewCardMarkersOnPlayCommand : Command
    {
        public ClearNewCardMarkersOnPlayCommand() { }

        [Inject]
        public GameConfig GameConfig
        {
            private get;
            set;
        }

        [Inject]
        public PlayerDeckProvider PlayerDeckProvider
        {
            private get;
            set;
        }

        [Inject]
        public RecipeDeckAssociator RecipeDeckAssociator
        {
            private get;
            set;
        }

        [Inject]
        public NewCardDataForRecipeProvider NewCardDataForRecipeProvider
        {
            private get;
            set;
        }

        public override void Execute()
        {
            string deckId = GetPlayerDeckId();
            // Decks that are not recipe decks leave all markers unchanged.
            if (this.PlayerDeckProvider.IsRecipeDeck(deckId))
            {
                string recipeId = this.RecipeDeckAssociator.GetRecipeAssociatedWithDeck(deckId);
                this.NewCardDataForRecipeProvider.ClearNewCardDataForRecipe(recipeId);
            }
        }

        /// <summary>
        /// Throws InvalidOperationException when the deck id is null or empty, so a deck must
        /// already be selected in GameConfig before this command runs.
        /// </summary>
        private string GetPlayerDeckId()
        {
            string deckId = this.GameConfig.PlayerSelectionData.DeckId;
            if (string.IsNullOrEmpty(deckId))
            {
                throw new InvalidOperationException("Could not fetch the player deck Id");
            }
            return deckId;
        }
    }
}
