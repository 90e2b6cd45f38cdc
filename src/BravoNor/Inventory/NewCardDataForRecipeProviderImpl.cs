/*
 * Works out which new cards matter for a deck recipe and clears a recipe's new-card records. A
 * recipe's card counts become the per-card copy limit, and the shared
 * NewCardDataForContextCalculator applies that limit to the new-card records stored under the
 * recipe's location name. Clearing empties that location and saves local data.
 */
using System.Collections.Generic;
using BravoNor.DeckRecipes;
using BravoNor.Game;
using UnityEngine;

namespace BravoNor.Inventory
{
	/// <summary>
	/// Get all cards that are considered new in a certain deck-ish Id.
	/// </summary>
	public class NewCardDataForRecipeProviderImpl : NewCardDataForRecipeProvider
	{
		public NewCardDataForRecipeProviderImpl()
		{}

		/// <summary>
		/// The same instance is returned to every caller for an unknown recipe.
		/// </summary>
		static readonly NewCardDataForDeck EmptyNewCardDataForDeck = new NewCardDataForDeck();

		[Inject] public DeckRecipeProvider DeckRecipeProvider { private get; set; }
		[Inject] public NewCardDataProvider NewCardDataProvider { private get; set; }
		[Inject] public NewCardDataForContextCalculator NewCardDataForContextCalculator { private get; set; }
		
		public NewCardDataForDeck GetNewCardDataForRecipe(string recipeId)
		{
			DeckRecipeDefinition deckRecipe = DeckRecipeProvider.TryFindDeckRecipe(recipeId);
			if (deckRecipe == null)
			{
				return EmptyNewCardDataForDeck;
			}

			// Recipe locations use the same deck prefix as player decks, so a recipe and a deck
			// with the same id map to one location.
			string newCardLocation = NewCardLocations.GetNewCardLocationNameForDeck(recipeId);
			Dictionary<int, int> recipeCardsAndCounts = DeckRecipeDataUtils.ConvertToCardsAndCounts(deckRecipe);
			// Cards absent from the recipe get a limit of 0, which the calculator skips.
			return NewCardDataForContextCalculator.CalculateNewCardDataForContext(newCardLocation, new DeckRecipeMaxCardCopiesProvider(recipeCardsAndCounts));
		}

		public void ClearNewCardDataForRecipe(string recipeId)
		{
			string newCardLocation = NewCardLocations.GetNewCardLocationNameForDeck(recipeId);
			NewCardDataProvider.ClearLocation(newCardLocation);
			// Saves right away so the cleared location is not left only in memory.
			NewCardDataProvider.PersistChanges();
		}
	}

	class DeckRecipeMaxCardCopiesProvider : MaxCardCopiesProvider
	{
		public readonly Dictionary<int, int> DeckRecipeCardsAndCounts;

		public DeckRecipeMaxCardCopiesProvider(Dictionary<int, int> deckRecipeCardsAndCounts)
		{
			DeckRecipeCardsAndCounts = deckRecipeCardsAndCounts;
		}

		/// <summary>
		/// Example: a recipe listing card 7 twice allows 2 relevant new copies of it; unlisted ids
		/// give 0.
		/// </summary>
		public int GetMaxCopiesOfCard(int cardId)
		{
			return DeckRecipeCardsAndCounts.ContainsKey(cardId) ? DeckRecipeCardsAndCounts[cardId] : 0;
		}
	}
}
