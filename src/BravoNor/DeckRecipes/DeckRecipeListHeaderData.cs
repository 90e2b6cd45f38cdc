/*
 * Value struct for a list header: a hidden flag, the main text and right-aligned text.
 */
namespace BravoNor.DeckRecipes
{
	public struct DeckRecipeListHeaderData
	{
		public bool Hidden;
		public string HeaderText;
		public string RightAlignedText;
	}
}
