/*
 * Gets or clears the new-card data for a recipe id, using the deck data type.
 */
namespace BravoNor.Inventory
{
	public interface NewCardDataForRecipeProvider
	{
		NewCardDataForDeck GetNewCardDataForRecipe (string recipeId);
		void ClearNewCardDataForRecipe (string recipeId);
	}
}
