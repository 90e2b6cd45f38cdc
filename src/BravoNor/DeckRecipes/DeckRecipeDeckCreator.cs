using BravoNor.Engine.Data;
using BravoNor.Core.Utilities;
using BravoNor.Game;
using BravoNor.Inventory;

namespace BravoNor.DeckRecipes
{
    /// <summary>
    /// Calculates a DeckDefinition for a given player inventory and
    /// his owned cards.
    /// 
    /// This explicitly will not take into account any data besides what
    /// is provided in the PlayerInventory.
    /// </summary>
    public static class DeckRecipeDeckCreator
    {
        /// <summary>
        /// Only owned recipe copies are added, up to each recipe count, so the deck may hold fewer
        /// than the full recipe.
        /// </summary>
        public static DeckData CreateDeckDataFromOwnedCards(PlayerInventory inventory, DeckRecipeDefinition recipeDefinition)
        {
            DeckRecipeOwnershipData recipeOwnership = DeckRecipeOwnershipCalculator.CalculateRecipeOwnership(inventory.Cards, recipeDefinition);
            DeckData result = new DeckData();

            foreach (var kvp in recipeOwnership.OwnedCards)
            {
                int cardGuid = kvp.Key;
                int numCards = kvp.Value;

                // Each copy becomes its own entry in the main deck card id list.
                for (int i = 0; i < numCards; i++)
                {
                    result.MainDeckCardIds.Add(cardGuid);
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the recipe as listed, whatever the player owns. Duplicate entries add their copies
        /// again.
        /// </summary>
        public static DeckData CreateDeckDataFromFullRecipe(DeckRecipeDefinition recipeDefinition)
        {
            DeckData result = new DeckData();

            foreach(CardEntry cardEntry in recipeDefinition.DeckList.Cards.CardEntries)
            {
                for(int i=0; i < cardEntry.NumCopies; i++)
                {
                    result.MainDeckCardIds.Add(cardEntry.CardGuid);
                }
            }
            return result;
        }
    }
}
