/*
 * Returns the DeckRecipesConfig.
 */
namespace BravoNor.DeckRecipes
{
	public interface DeckRecipeConfigProvider
	{
		DeckRecipesConfig GetConfig();
	}
}
