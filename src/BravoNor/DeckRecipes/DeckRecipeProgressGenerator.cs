/*
 * Turns card gains into recipe progress records for the pack-opening screen. For unopened booster
 * packs, the packs' cards count as newly opened and are checked against every recipe whose hero
 * the local player owns, with the current inventory as the final state. For each recipe, the
 * relevant ownership diff decides whether there is any progress. Its total is subtracted from the
 * final owned count to give the amount before the gain.
 */
using System.Collections.Generic;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.Purchasing;
using BravoNor.Engine;
using BravoNor.PackOpening;
using BravoNor.Engine.Data;

namespace BravoNor.DeckRecipes
{
    public class DeckRecipeProgressGenerator
    {
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public DeckRecipeProvider    DeckRecipeProvider    { private get; set; }

        public virtual List<PackOpeningScreenConfig.RecipeProgression> GenerateProgressionsFromUnopenedBoosterPacks(IList<UnopenedBoosterPack> packs)
        {
            List<PackOpeningScreenConfig.RecipeProgression> result = new List<PackOpeningScreenConfig.RecipeProgression>();
            Dictionary<int, int> newlyOpenedCardsAndCounts = UnopenedPacksService.ConvertUnopenedPacksToCardDictionary(packs);
            PlayerInventory currentInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            List<DeckRecipeDefinition> allDeckRecipes = DeckRecipeProvider.GetAllDeckRecipes();

            foreach (DeckRecipeDefinition recipeDefinition in allDeckRecipes)
            {
                // Recipes for heroes the player lacks are skipped entirely.
                if (!PlayerInventoryUtility.HasHero(recipeDefinition.Hero.name, currentInventory.Heroes))
                    continue;

                PackOpeningScreenConfig.RecipeProgression recipeProgression = GenerateProgressionFromRecipeAndInventory(recipeDefinition, currentInventory.Cards, newlyOpenedCardsAndCounts);

                if (recipeProgression != null)
                    result.Add(recipeProgression);
            }

            return result;
        }

        /// <summary>
        /// finalInventory is treated as already containing newCardsAndCounts, because the original
        /// amount is found by subtracting the relevant new cards from the final owned count.
        /// </summary>
        public virtual PackOpeningScreenConfig.RecipeProgression GenerateProgressionFromRecipeAndInventory(DeckRecipeDefinition recipeDefinition, Dictionary<int, int> finalInventory, Dictionary<int, int> newCardsAndCounts)
        {
            // Only count cards acquired that actually matter in this recipe.
            Dictionary<int, int> allCardsAndCounts = DeckRecipeOwnershipCalculator.CalculateRelevantOwnershipDiff(recipeDefinition, finalInventory, newCardsAndCounts);
            
            // no progression!
            if(allCardsAndCounts.Count <= 0)
            {
                // Null means the recipe gained nothing, and callers skip it.
                return null;
            }

            int totalOpenedCardsOfInterest = 0;
            foreach(int amt in allCardsAndCounts.Values)
            {
                totalOpenedCardsOfInterest += amt;
            }
            PackOpeningScreenConfig.RecipeProgression recipeProgression = new PackOpeningScreenConfig.RecipeProgression();
            DeckRecipeOwnershipData ownershipData = DeckRecipeOwnershipCalculator.CalculateRecipeOwnership(finalInventory, recipeDefinition);

            recipeProgression.RecipeId              = recipeDefinition.name;
            recipeProgression.FinalProgressionAmount= ownershipData.TotalOwnedCardCount;
            
            // Example: 25 cards owned at the end, with 5 relevant new cards, gives an original
            // amount of 20. With a threshold of 22, the recipe goes from locked to unlocked.
            int originalProgressionAmount           = ownershipData.TotalOwnedCardCount - totalOpenedCardsOfInterest;
            recipeProgression.OriginalProgressionAmount = originalProgressionAmount;
            int threshold                           = recipeDefinition.UnlockThreshold;
            recipeProgression.FinalLockedState      = ownershipData.TotalOwnedCardCount < threshold;
            recipeProgression.OriginalLockedState   = originalProgressionAmount < threshold;
            // Completion is fixed at 40 owned cards rather than read from the recipe.
            recipeProgression.Completed             = ownershipData.TotalOwnedCardCount == 40;

            return recipeProgression;
        }
    }
}
