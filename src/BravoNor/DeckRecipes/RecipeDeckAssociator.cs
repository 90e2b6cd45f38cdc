/*
 * Records and looks up the last recipe used with each faction's recipe deck, keeping it in local
 * data. The deck id is compared with the plant and zombie recipe deck ids from PlayerDeckProvider.
 * Any other id is ignored when writing and gives null when reading.
 */
namespace BravoNor.DeckRecipes
{
	using Decks;
	using Engine;
	using LocalDataStore;
	using strange.extensions.injector.api;

	public class RecipeDeckAssociator
	{
		[Inject]
		public LocalDataProvider LocalDataProvider { private get; set; }
		
		[Inject]
		public PlayerDeckProvider PlayerDeckProvider { private get; set; }

		public void AssociateRecipeWithDeck(string recipeId, string deckId)
		{
			if (deckId == PlayerDeckProvider.GetRecipeDeckId(FactionType.Plants))
			{
				LocalDataProvider.GetLocalData().LastUsedPlantRecipe = recipeId;
			}
			if (deckId == PlayerDeckProvider.GetRecipeDeckId(FactionType.Zombies))
			{
				LocalDataProvider.GetLocalData().LastUsedZombieRecipe = recipeId;
			}
		}

		public string GetRecipeAssociatedWithDeck(string deckId)
		{
			if (deckId == PlayerDeckProvider.GetRecipeDeckId(FactionType.Plants))
			{
				return LocalDataProvider.GetLocalData().LastUsedPlantRecipe;
			}
			if (deckId == PlayerDeckProvider.GetRecipeDeckId(FactionType.Zombies))
			{
				return LocalDataProvider.GetLocalData().LastUsedZombieRecipe;
			}

			return null;
		}
	}
}
