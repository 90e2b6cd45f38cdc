/*
 * Supplies the deck recipe config. On the first request it loads the DeckRecipesConfig JSON asset
 * through the reader service and caches it, and later requests return the cached object. A
 * MissingJsonException is rethrown as a plain Exception that names the asset and folder, and
 * because a failed or null load leaves the cache empty, the next call tries again.
 */
using System;
using BravoNor.Game;

namespace BravoNor.DeckRecipes
{
	public class FileAssetDeckRecipeConfigProvider : DeckRecipeConfigProvider
	{
		public const string CONFIG_ASSET_NAME = "DeckRecipesConfig";

		[Inject]
		public JsonDeckRecipesDataReaderService JsonDeckRecipesDataReaderService {private get;set;}

		private DeckRecipesConfig LoadedDeckRecipesConfig = null;

		public DeckRecipesConfig GetConfig()
		{
			if(LoadedDeckRecipesConfig != null)
			{
				return LoadedDeckRecipesConfig;
			}

			try
			{
				LoadedDeckRecipesConfig = this.JsonDeckRecipesDataReaderService.GetData(CONFIG_ASSET_NAME);
			}
			catch(MissingJsonException)
			{
				throw new Exception(string.Format("Can't load {0} from {1}", CONFIG_ASSET_NAME, JsonDeckRecipesDataReaderService.RELATIVE_ASSET_PATH));
			}

			return LoadedDeckRecipesConfig;
		}
	}
}
