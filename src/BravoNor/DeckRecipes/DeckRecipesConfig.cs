/*
 * Deck recipe settings read from JSON; craftToGems maps lookup keys to gem ratios.
 */
using System.Collections.Generic;

namespace BravoNor.DeckRecipes
{
	public class DeckRecipesConfig
	{
		public Dictionary<string, float> craftToGems;
	}
}
