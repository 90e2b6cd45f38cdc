using System;
using System.Collections.Generic;
using BravoNor.Game;
using BravoNor.Inventory;


namespace BravoNor.DeckRecipes
{
    /// <summary>
    /// A data structure holding the DeckRecipeOwnership information.
    /// </summary>
    public class DeckRecipeOwnershipData
    {
        /// <summary>
        /// Owned plus unowned always equals the recipe's total copies with positive counts.
        /// </summary>
        public int TotalOwnedCardCount;
        public int TotalUnownedCardCount;
        /// <summary>
        /// Only cards with a non-zero count appear, so an empty dictionary means none.
        /// </summary>
        public readonly Dictionary<int, int> OwnedCards = new Dictionary<int, int>();
        public readonly Dictionary<int, int> UnownedCards = new Dictionary<int, int>();
    }

    /// <summary>
    /// This class will calculate an Object's owned / unowned cards / card counts for
    /// use in display and progression unlocks.
    /// 
    /// It operates statically and has no local state.
    /// </summary>
    public static class DeckRecipeOwnershipCalculator
    {
        /// <summary>
        /// Calculates DeckRecipeOwnershipData for a player's owned cards and a DeckRecipeDefinition
        /// </summary>
        public static DeckRecipeOwnershipData CalculateRecipeOwnership(
            Dictionary<int, int>    ownedCardsAndCounts,
            DeckRecipeDefinition    recipeDefinition)
        {
            Dictionary<int, int>    recipeCardsAndCounts    = DeckRecipeDataUtils.ConvertToCardsAndCounts(recipeDefinition);
            return     CalculateRecipeOwnership(ownedCardsAndCounts, recipeCardsAndCounts);
        }

        /// <summary>
        /// Calculates DeckRecipeOwnershipData for a player's owned cards and a "recipe" of cards and counts
        /// </summary>
        public static DeckRecipeOwnershipData CalculateRecipeOwnership(
            Dictionary<int, int>    ownedCardsAndCounts,
            Dictionary<int, int>    recipeCardsAndCounts)
        {
            DeckRecipeOwnershipData result = new DeckRecipeOwnershipData();

            // now, iterate the cardIds and calculate ownership
            foreach (KeyValuePair<int, int> kvp in recipeCardsAndCounts)
            {
                int cardId     = kvp.Key;
                int countInRecipe = kvp.Value;

                // Zero or negative recipe counts are ignored entirely, so they add nothing owned
                // or unowned.
                if (countInRecipe <= 0)
                    continue;
                int numOwned = PlayerInventoryUtility.GetCardInventoryCount(cardId, ownedCardsAndCounts);

                // Extra copies beyond the recipe count are not credited. For example, 5 owned
                // against 3 needed gives 3 used and 0 unused.
                int numUsed = Math.Min(numOwned, countInRecipe);
                int numUnused = countInRecipe - numUsed;

                if (numUsed != 0)
                {
                    result.OwnedCards[cardId] = numUsed;
                    result.TotalOwnedCardCount += numUsed;
                }

                if (numUnused != 0)
                {
                    result.UnownedCards[cardId] = numUnused;
                    result.TotalUnownedCardCount += numUnused;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true if a given "recipe" of cards and counts can be unlocked in the specified
        /// inventory. Uses the DeckRecipeDefinition to generate unlock requirements
        /// </summary>
        public static bool IsRecipeUnlocked(
            Dictionary<int, int> cards,
            Dictionary<string, int> heroes,
            DeckRecipeDefinition recipeDefinition)
        {
            DeckRecipeOwnershipData data = CalculateRecipeOwnership(cards, recipeDefinition);
            // The threshold counts total owned recipe copies, not distinct cards. The hero must be
            // owned as well.
            bool cardsAreUnlocked = data.TotalOwnedCardCount >= recipeDefinition.UnlockThreshold;
            bool heroIsUnlocked = PlayerInventoryUtility.HasHero(recipeDefinition.Hero.name, heroes);

            return cardsAreUnlocked && heroIsUnlocked;
        }

        /// <summary>
        /// This method takes a DeckRecipeDefinition, player's current inventory, and a dictionary of cards obtained in this recipe
        /// Returns a Dictionary based on the recipe definition with the number of cards used to reach the current inventory state
        /// </summary>
        public static Dictionary<int, int> CalculateRelevantOwnershipDiff(
            DeckRecipeDefinition recipeDefinition,
            Dictionary<int, int> playerInventory,
            Dictionary<int, int> newlyOpenedCardsAndCounts)
        {
            Dictionary<int, int> recipeCardsAndCounts = DeckRecipeDataUtils.ConvertToCardsAndCounts(recipeDefinition);
            return CalculateRelevantOwnershipDiff(recipeCardsAndCounts, playerInventory, newlyOpenedCardsAndCounts);
        }

        /// <summary>
        /// This method takes a "recipe" of cards and counts, a player's current inventory, and a dictionary of cards obtained in this recipe
        /// Returns a new Dictionary with the number of cards used to reach the current inventory state
        /// 
        /// This will return cards in the following manner:
        /// It will first evaluate the inventory diff, as if the player was starting already at their current inventory.
        /// It will then add back in cards opened in the result, such that the cards opened are the maximum cards in the
        /// result, not exceeding the recipe amount.
        /// </summary>
        public static Dictionary<int, int> CalculateRelevantOwnershipDiff(
            Dictionary<int, int> recipeCardsAndCounts,
            Dictionary<int, int> playerInventory,
            Dictionary<int, int> newlyOpenedCardsAndCounts)
        {
            // The purpose of this method is to determine how much the current Deckbuilding state has progressed.
            // The initial DeckRecipeOwnership algorithm will attempt to maximize deck recipe progression by 
            // saving cards for other recipes.
            //
            // For example, given the recipe:
            // 10 Corn Kernels, 10 Corn Kernels,  20 T-Rex
            // and a player inventory:
            // 20 Corn Kernels, 0 T-Rex
            // and given the results of a booster pack of 10 Corn Kernels
            //
            // DeckRecipeOwnershipCalculator will return 10 Corn Kernels, which will result in a progression result
            // in the Booster Pack that looks like (20 / 40) ->  10 Corn Kernels.
            //
            // In the game, this isn't intuitively obviously -- arbitrarily the algorithm uses the 10 Corn Kernels
            // from this booster pack for progression, since progression is calculated in a particular order.
            // 
            // Instead, what we want is for the progression to report that one of the newly opened cards contributes
            // to a deck recipe, e.g. 10 -> 20 / 40, rather than arbitrarily attempting to minimize the progression.
            Dictionary<int, int> result = new Dictionary<int, int>();
            
            // First, determine the ownership diff as if we have placed the cards in the inventory before, as opposed to
            // actually placing them into the meta-inventory after the booster pack was opened.
            DeckRecipeOwnershipData inventoryOwnershipData = CalculateRecipeOwnership(playerInventory, recipeCardsAndCounts);

            // Then, iterate over all owned cards and add back in newly obtained cards into the result
            // to ensure cards obtained as part of this booster pack are shown in the UI.
            foreach (KeyValuePair<int, int> kvp in inventoryOwnershipData.OwnedCards)
            {
                // Only recipe cards the player owns are looked at, so an opened card that the
                // recipe does not use is never in the result.
                int cardId = kvp.Key;
                int numInventoryCardsUsed = kvp.Value;
                
                int allRecipeCards = recipeCardsAndCounts.ContainsKey(cardId) ? recipeCardsAndCounts[cardId] : 0;
                int inventoryCardsStored = playerInventory.ContainsKey(cardId) ? playerInventory[cardId] : 0;
                int newCardsOpenedNow = newlyOpenedCardsAndCounts.ContainsKey(cardId) ? newlyOpenedCardsAndCounts[cardId] : 0;

                // Copies owned before opening, never below zero. For example, 20 stored with 10
                // newly opened gives 10.
                int ownedCardsOfInterest = Math.Max(inventoryCardsStored - newCardsOpenedNow, 0);
                // The recipe credit the old copies alone would have earned, capped at the recipe
                // count.
                int newCardsUsedInRecipe = Math.Min(allRecipeCards, ownedCardsOfInterest);
                // What the newly opened copies added. For example, a recipe needing 20 with 20
                // stored and 10 new gives 20 - min(20, 10) = 10.
                int numInventoryCardsProgressed = numInventoryCardsUsed - newCardsUsedInRecipe;

                if (numInventoryCardsProgressed > 0)
                {
                    result[cardId] = numInventoryCardsProgressed;
                }
            }

            return result;
        }
    }
}
