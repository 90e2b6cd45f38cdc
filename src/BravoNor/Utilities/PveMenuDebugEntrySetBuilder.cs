/*
 * Fills a debug menu entry set with a Show PVE Menu action plus one action per deck recipe. Each
 * recipe action dispatches StartTestGameAgainstRecipeDeckSignal with that recipe's asset name.
 */
using System.Collections.Generic;
using BravoNor.PVE;
using BravoNor.DeckRecipes;
using BravoNor.Game;
using UnityEngine.Assertions;

namespace BravoNor.Utilities
{
    public class PveMenuDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        [Inject] public ShowDebugPVESignal ShowDebugPVESignal { private get; set; }
        [Inject] public DeckRecipeProvider DeckRecipeProvider { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject] public StartTestGameAgainstRecipeDeckSignal StartTestGameAgainstRecipeDeckSignal { private get; set; }

        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            entrySet.AddActionEntry("Test Games/Show PVE Menu", ShowDebugPVESignal.Dispatch);
            AddPlayAgainstRecipeMenu(entrySet);
        }

        public void AddPlayAgainstRecipeMenu(DebugMenuEntrySet entrySet)
        {
            List<DeckRecipeDefinition> allRecipes = DeckRecipeProvider.GetAllDeckRecipes();
            for (int i = 0; i < allRecipes.Count; i++)
            {
                DeckRecipeDefinition recipe = allRecipes[i];
                // Each loop pass declares its own local, so each lambda captures and plays its own
                // recipe.
                string recipeId = recipe.name;
                // Entries are grouped under one submenu per hero faction. Each key is the list
                // position padded to six digits, so index 7 gives 000007 and keys sort as text in
                // list order. The label shows the hero name and the translated recipe title.
                entrySet.AddActionEntry($"Test Games/Play Against {recipe.Hero.Faction} Recipe/{i:D6}", $"{recipe.Hero.name} - {LocalizationMapper.TranslateString(recipe.TitleLocKey)}", () => PlayAgainstRecipe(recipeId));
            }
        }

        void PlayAgainstRecipe(string recipeId)
        {
            StartTestGameAgainstRecipeDeckSignal.Dispatch(recipeId);
        }
    }
}
