/*
 * Lists every location where a newly gained card should be tracked as new. The result starts from
 * the fixed locations in NewCardLocations, adds one per local player deck whose hero may use the
 * card in its main deck, and one per deck recipe that contains the card. NewCardDataProviderImpl
 * uses this list to fan each add or decrement out to all matching locations.
 */
using System.Collections.Generic;
using BravoNor.Decks;
using BravoNor.DeckRecipes;
using BravoNor.Engine.Data;
using BravoNor.Game;

namespace BravoNor.Inventory
{
	public class NewCardDataLocationProviderImpl : NewCardDataLocationProvider
	{
		public NewCardDataLocationProviderImpl()
		{}
		
		[Inject] public DecksHolder DecksHolder { private get; set; }
		[Inject] public Core.Services.HeroDataService HeroDataService { private get; set; }
		[Inject] public Core.Utilities.CardDataProvider CardDataProvider { private get; set; }
		[Inject] public DeckRecipeProvider DeckRecipeProvider { private get; set; }

		public IEnumerable<string> GetAllCardLocations(int cardId)
		{
			// Copies the static array so adding deck entries never changes the shared list.
			List<string> result = new List<string>(NewCardLocations.AllNewCardLocations);

			PlayerDeckCollection localDecks = DecksHolder.GetLocalPlayerDecks();
			foreach (var playerDeck in localDecks.Decks)
			{
				if (ShouldCardBeMarkedNewInDeck(playerDeck, cardId))
				{
					result.Add(NewCardLocations.GetNewCardLocationNameForDeck(playerDeck.Id));
				}
			}

			List<DeckRecipeDefinition> allDecks = DeckRecipeProvider.GetAllDeckRecipes();
			foreach (var deckRecipe in allDecks)
			{
				var recipeCardsAndCounts = DeckRecipeDataUtils.ConvertToCardsAndCounts(deckRecipe);
				if (ShouldCardBeMarkedNewInRecipe(recipeCardsAndCounts, cardId))
				{
					// Recipe locations are keyed by the recipe's name.
					result.Add(NewCardLocations.GetNewCardLocationNameForDeck(deckRecipe.name));
				}
			}

			return result;
		}

		bool ShouldCardBeMarkedNewInRecipe(Dictionary<int, int> recipeCardsAndCounts, int cardId)
		{
			// A recipe entry with a count of zero or less does not mark the card new there.
			return recipeCardsAndCounts.ContainsKey(cardId) && recipeCardsAndCounts[cardId] > 0;
		}

		bool ShouldCardBeMarkedNewInDeck(Engine.Data.PlayerDeck playerDeck, int cardId)
		{
			// Membership is decided by whether the deck's hero allows the card in its main deck,
			// not by whether the deck already holds it.
			var hero = HeroDataService.GetHero(playerDeck.HeroId);
			var card = CardDataProvider.GetCardData(cardId);
			return Core.DeckEditor.DeckEditorUtils.IsCardAllowedInMainDeck(hero, card);
		}
	}
}
