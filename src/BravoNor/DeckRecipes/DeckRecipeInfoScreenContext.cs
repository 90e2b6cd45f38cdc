/*
 * Plain data that the deck recipe info screen view is typed on; it holds no behaviour.
 */
using System.Collections.Generic;

namespace BravoNor.DeckRecipes
{
	public class DeckRecipeInfoScreenContext
	{
		public string DeckRecipeId;
		public bool ClearNewMarkersOnExit;
		public DeckRecipeInfoScreenShownFrom ShownFrom;
		public Dictionary<int, int> FakePlayerInventoryForFtue;
	}
}
