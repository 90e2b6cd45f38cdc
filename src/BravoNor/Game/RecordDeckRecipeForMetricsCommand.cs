/*
 * Adds deck recipe details to the common gameplay event data. The player deck id is read from the
 * selection data, and a missing id throws. The command then records whether that deck is a recipe
 * deck. For a recipe deck it also looks up the associated recipe, counts how many of its cards the
 * local player's inventory owns, and stores that count with the recipe id.
 */
using System;
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.DeckRecipes;
using BravoNor.Decks;
using BravoNor.Inventory;

namespace BravoNor.Game
{
    public class RecordDeckRecipeForMetricsCommand : TimedCommand
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }
        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }
        [Inject]
        public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject]
        public DeckRecipeProvider DeckRecipeProvider { private get; set; }
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject]
        public RecipeDeckAssociator RecipeDeckAssociator { private get; set; }

        protected override void OnExecute()
        {
            string playerDeckId = GetPlayerDeckId();
            bool isRecipeDeck = PlayerDeckProvider.IsRecipeDeck(playerDeckId);
            // The flag is written in both cases, so a non-recipe deck records false and leaves the
            // recipe fields unset.
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.DeckRecipe = isRecipeDeck;

            if (isRecipeDeck)
            {
                string deckRecipeId = RecipeDeckAssociator.GetRecipeAssociatedWithDeck(playerDeckId);
                DeckRecipeDefinition deckRecipe = DeckRecipeProvider.TryFindDeckRecipe(deckRecipeId);
                // Ownership is measured against the local player's current inventory cards.
                DeckRecipeOwnershipData deckRecipeOwnershipData = DeckRecipeOwnershipCalculator.CalculateRecipeOwnership(PlayerInventoryHolder.GetLocalPlayerInventory().Cards, deckRecipe);
                // The total owned card count of the recipe is stored as the completion value.
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.RecipeCompletion = deckRecipeOwnershipData.TotalOwnedCardCount;
                // The recipe id itself is what gets stored in the name field.
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.DeckRecipeName = deckRecipeId;
            }
        }

        /// <summary>
        /// This has no node-config fallback: an empty or null deck id in the selection data throws
        /// at once.
        /// </summary>
        private string GetPlayerDeckId()
        {
            string deckId = GameConfig.PlayerSelectionData.DeckId;
            if (string.IsNullOrEmpty(deckId))
            {
                throw new InvalidOperationException("Could not fetch the player deck Id");
            }
            return deckId;
        }
    }
}
