/*
 * Reads DeckRecipesConfig JSON through JsonDataService, pointing it at the DataAssets/DeckRecipes/
 * relative folder.
 */
using BravoNor.Game;

namespace BravoNor.DeckRecipes
{
	public class JsonDeckRecipesDataReaderService : JsonDataService<DeckRecipesConfig>
	{
		public const string RELATIVE_ASSET_PATH = "DataAssets/DeckRecipes/";

		protected override string GetRelativePath()
		{
			return RELATIVE_ASSET_PATH;
		}
	}
}
