/*
 * Origins of the recipe info screen; Other is the zero default.
 */
namespace BravoNor.DeckRecipes
{
	public enum DeckRecipeInfoScreenShownFrom 
	{
		Other,
		Ftue,
		PackOpening
	}
}
