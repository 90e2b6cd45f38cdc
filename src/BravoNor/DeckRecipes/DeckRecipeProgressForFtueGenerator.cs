/*
 * Builds pack-opening recipe progressions for the plant tutorial from an inventory simulated out
 * of the tutorial script, not from the player's real cards. The current tutorial stage picks a
 * script asset. Its cards to add and its cards already in the deck are summed into a fake
 * inventory, and the cards to add on their own are treated as newly opened. Each recipe for the
 * hero then goes through DeckRecipeProgressGenerator, and only recipes that show progress are
 * returned, each carrying its own copy of the fake inventory.
 */
using System.Collections.Generic;
using BravoNor.PackOpening;
using BravoNor.Game;
using BravoNor.Progression;
using BravoNor.Utilities;
using BravoNor.DeckEditor;

namespace BravoNor.DeckRecipes
{
    public class DeckRecipeProgressForFtueGenerator
    {
        [Inject] public ProgressionUtility           ProgressionUtility           { private get; set; }
        [Inject] public DeckRecipeProvider           DeckRecipeProvider           { private get; set; }
        [Inject] public DeckRecipeProgressGenerator  DeckRecipeProgressGenerator  { private get; set; }
        [Inject] public ResourceLoader               ResourceLoader               { private get; set; }

        public virtual List<PackOpeningScreenConfig.RecipeProgression> GenerateProgressionsForCurrentPlaceInFtue()
        {
            List<PackOpeningScreenConfig.RecipeProgression> result = new List<PackOpeningScreenConfig.RecipeProgression>();
            PlantFtueProgress                    ftueProgress  = ProgressionUtility.GetPlantFtueProgress();
            List<DeckRecipeDefinition>           plantRecipes  = DeckRecipeProvider.GetDeckRecipesForHero("Penelopea");
            DeckEditorFtueScript                 ftueScript    = GetScriptForProgression(ftueProgress);
            
            // sumOfCards is the simulated final inventory of added plus in-deck cards.
            // sumOfCardsToBeAdded holds only the added cards and is passed as the newly opened
            // set, so those cards count as the progress.
            Dictionary<int, int> sumOfCards           = new Dictionary<int, int>();
            Dictionary<int, int> sumOfCardsToBeAdded  = new Dictionary<int, int>();
            foreach(CardEntry cardEntry in ftueScript.CardsToAdd.CardEntries)
            {
                AddCardEntryToDictionary(sumOfCards,          cardEntry);
                AddCardEntryToDictionary(sumOfCardsToBeAdded, cardEntry);
            }
            
            foreach(CardEntry cardEntry in ftueScript.CardsInDeck.CardEntries)
            {
                AddCardEntryToDictionary(sumOfCards, cardEntry);
            }
            
            foreach(DeckRecipeDefinition deckRecipe in plantRecipes)
            {
                PackOpeningScreenConfig.RecipeProgression recipeProgression = DeckRecipeProgressGenerator.GenerateProgressionFromRecipeAndInventory(deckRecipe, sumOfCards, sumOfCardsToBeAdded);

                if (recipeProgression != null)
                {
                    // Each progression gets a separate dictionary, so a later change to one does
                    // not affect the shared sum or the other progressions.
                    recipeProgression.FakePlayerInventory = new Dictionary<int, int>(sumOfCards);
                    result.Add(recipeProgression);
                }
            }

            return result;
        }

        /// <summary>
        /// Copies are summed when an id repeats, so duplicate entries accumulate instead of
        /// overwriting each other.
        /// </summary>
        private static void AddCardEntryToDictionary(Dictionary<int, int> cardsAndCounts, CardEntry cardToAdd)
        {
            if (cardsAndCounts.ContainsKey(cardToAdd.CardGuid))
            {
                cardsAndCounts[cardToAdd.CardGuid] += cardToAdd.NumCopies;
            }
            else
            {
                cardsAndCounts[cardToAdd.CardGuid] = cardToAdd.NumCopies;
            }
        }

        /// <summary>
        /// Stages come in pairs: each tutorial step shares one script with the node after it. Any
        /// stage not listed leaves filepath empty, and that empty path is passed to LoadResource as
        /// it is.
        /// </summary>
        private DeckEditorFtueScript GetScriptForProgression(PlantFtueProgress progress)
        {
            string filepath = string.Empty;

            switch (progress)
            {
                case PlantFtueProgress.InDeckbuilderTutorial1:
                case PlantFtueProgress.InNode2:
                    filepath = "DeckEditor/DeckEditorFtue1Script";
                    break;
                case PlantFtueProgress.InDeckbuilderTutorial2:
                case PlantFtueProgress.InNode3:
                    filepath = "DeckEditor/DeckEditorFtue2Script";
                    break;
                case PlantFtueProgress.InDeckbuilderTutorial3:
                case PlantFtueProgress.Done:
                    filepath = "DeckEditor/DeckEditorFtue3Script";
                    break;
            }

            return ResourceLoader.LoadResource<DeckEditorFtueScript>(filepath).GetInstance();
        }
    }
}
