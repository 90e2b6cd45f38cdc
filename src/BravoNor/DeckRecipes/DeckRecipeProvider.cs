/*
 * Serves deck recipe definitions from a single list asset, which is loaded on first use and then
 * cached for the life of the provider. Lookups by hero or by recipe name scan the list in order.
 */
using System.Collections.Generic;
using BravoNor.Game;

namespace BravoNor.DeckRecipes
{
    public class DeckRecipeProvider
    {
        public const string DECK_RECIPE_LIST_PATH = "DeckRecipes/ActiveDeckRecipes";

        [Inject] public ResourceLoader ResourceLoader { private get; set; }

        private DeckRecipeList LoadedDeckRecipeList = null;

        public List<DeckRecipeDefinition> GetAllDeckRecipes()
        {
            DeckRecipeList drl = GetOrLoadDeckRecipeList();

            // Returns a copy, so callers can change the returned list without changing the cached
            // asset's list.
            return new List<DeckRecipeDefinition>(drl.ActiveDeckRecipes);
        }

        public List<DeckRecipeDefinition> GetDeckRecipesForHero(string heroId)
        {
            DeckRecipeList drl = GetOrLoadDeckRecipeList();
            List<DeckRecipeDefinition> result = new List<DeckRecipeDefinition>();

            foreach(DeckRecipeDefinition drd in drl.ActiveDeckRecipes)
            {
                if(drd.Hero.name == heroId)
                    result.Add(drd);
            }

            return result;
        }

        public DeckRecipeDefinition TryFindDeckRecipe(string recipeId)
        {
            DeckRecipeList drl = GetOrLoadDeckRecipeList();
            foreach(DeckRecipeDefinition recipe in drl.ActiveDeckRecipes)
            {
                if(recipe.name == recipeId)
                    return recipe;
            }
            // Returns null when no active recipe has this name, so callers must check.
            return null;
        }

        private DeckRecipeList GetOrLoadDeckRecipeList()
        {
            // Only a null cache triggers a load, so a load that returns null is tried again on the
            // next call.
            if(LoadedDeckRecipeList == null)
                LoadedDeckRecipeList = ResourceLoader.LoadResource<DeckRecipeList>(DECK_RECIPE_LIST_PATH);
            return LoadedDeckRecipeList;
        }
    }
}
