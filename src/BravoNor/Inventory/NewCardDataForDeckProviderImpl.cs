using System.Collections.Generic;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;

namespace BravoNor.Inventory
{
	/// <summary>
	/// Calculates the amount of new cards in a fine grained detail.
	/// </summary>
	public class NewCardDataForDeck
	{
		/// <summary>
		/// Every rarity is given a zero entry in the constructor, so indexing by any rarity never
		/// misses.
		/// </summary>
		public Dictionary<RarityValue, int> NewCardsForEachRarity = new Dictionary<RarityValue, int>();
		/// <summary>
		/// Holds only cards with at least one relevant new copy.
		/// </summary>
		public Dictionary<int, NewCardDataForDeckEntry> CardIdsToRelevantNewCopies = new Dictionary<int, NewCardDataForDeckEntry>();

		public struct NewCardDataForDeckEntry
		{
			/// <summary>
			/// The number of new copies of a card that are considered new with regards to a certain purpose.
			/// (e.g. if a certain deck slot has a max-limit of 3, the relevant new copies will be how much
			/// of those copies should be considered "new" for the user relative to the max-limit of the
			/// target deck slot).
			/// </summary>
			public int RelevantNewCopies;
			public bool IsBrandNew;
		}

		public NewCardDataForDeck()
		{
			// Ensure we always track the new card count in a given rarity, even if there are no new
			// cards in it.
			System.Array rarities = System.Enum.GetValues(typeof(RarityValue));
			foreach (var item in rarities)
			{
				NewCardsForEachRarity[(RarityValue) item] = 0;
			}
		}

		public int GetNewCardCount()
		{
			int result = 0;
			foreach (var kvp in NewCardsForEachRarity)
			{
				result += kvp.Value;
			}
			return result;
		}

		/// <summary>
		/// Returns the lowest sorted rarity when no rarity has new cards.
		/// </summary>
		public RarityValue GetHighestRarityValue()
		{
			// Imply the lowest possible rarity, only go above it if have found new
			// cards conceptually above this rarity.
			RarityValue highestRarity = RarityUtils.GetLowestSortedRarity();
			foreach (var kvp in NewCardsForEachRarity)
			{
				int currentHighestSortIndex = RarityUtils.GetSortingOrder(highestRarity);
				int entrySortIndex = RarityUtils.GetSortingOrder(kvp.Key);
				// Rarities are compared by sorting order, not enum value, and only those with a
				// positive count can win.
				if (kvp.Value > 0 && entrySortIndex > currentHighestSortIndex)
				{
					highestRarity = kvp.Key;
				}
			}

			return highestRarity;
		}
	}

	/// <summary>
	/// Calculates the new card data that is contained inside a certain context defined by the NewCardLocation.
	/// </summary>
	public class NewCardDataForContextCalculator
	{
		[Inject] public NewCardDataProvider NewCardDataProvider { private get; set; }
		[Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
		[Inject] public Core.Utilities.CardDataProvider CardDataProvider { private get; set; }

		public NewCardDataForContextCalculator()
		{}
		
		/// <summary>
		/// Calculates the relevant new card data that the NewCardLocation specifies. 
		/// Inventory cards entirely considered non-new are removed and not exposed to the user
		/// through this API.
		/// </summary>
		public NewCardDataForDeck CalculateNewCardDataForContext(string newCardLocation, MaxCardCopiesProvider maxCopyProvider)
		{
			NewCardDataForDeck calculatedDeckNewCards = new NewCardDataForDeck();
			Dictionary<int, NewCardData> originalNewCards = NewCardDataProvider.GetAllNewCardDataForLocation(newCardLocation);
			PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();

			foreach (var kvp in originalNewCards)
			{
				int cardId = kvp.Key;
				int maxCopiesAllowedInDeck = maxCopyProvider.GetMaxCopiesOfCard(cardId);
				// A limit of 0 or less means the card has no place in this context and is skipped.
				if (maxCopiesAllowedInDeck <= 0)
				{
					continue;
				}

				NewCardData newCardData = kvp.Value;

				int totalInventoryCopies = PlayerInventoryUtility.GetCardInventoryCount(cardId, inventory.Cards);
				// New copies are capped by the inventory count, so old copies are never negative.
				int newInventoryCopies = System.Math.Min(totalInventoryCopies, newCardData.NewCopies); // Just in case our new-card data says more copies than the inventory
				int oldInventoryCopies = totalInventoryCopies - newInventoryCopies;

				// New copies count only up to the space left under the limit after old copies,
				// e.g. limit 4, 3 old, 2 new gives 1 relevant; 5 old gives 0.
				int newCopiesThatFit = (maxCopiesAllowedInDeck - oldInventoryCopies);
				int relevantNewCopies = System.Math.Max(0, System.Math.Min(newCopiesThatFit, newInventoryCopies));
				if (relevantNewCopies > 0)
				{
					bool isBrandNew = (oldInventoryCopies == 0);

					calculatedDeckNewCards.CardIdsToRelevantNewCopies[cardId] = new NewCardDataForDeck.NewCardDataForDeckEntry()
					{
						RelevantNewCopies = relevantNewCopies,
						IsBrandNew = isBrandNew
					};

					var card = CardDataProvider.GetCardData(cardId);
					// Card data is assumed present here; a missing card for a tracked id would
					// throw.
					calculatedDeckNewCards.NewCardsForEachRarity[(RarityValue) card.Rarity] += relevantNewCopies;
				}
			}

			return calculatedDeckNewCards;
		}
	}

	/// <summary>
	/// Get all cards that are considered new in a certain deck-ish Id.
	/// </summary>
	public class NewCardDataForDeckProviderImpl : NewCardDataForDeckProvider
	{
		public NewCardDataForDeckProviderImpl()
		{}

		/// <summary>
		/// Shared empty result for unknown decks; callers must not modify it.
		/// </summary>
		static readonly NewCardDataForDeck EmptyNewCardDataForDeck = new NewCardDataForDeck();

		[Inject] public NewCardDataForContextCalculator NewCardDataForContextCalculator { private get; set; }
		[Inject] public NewCardDataProvider NewCardDataProvider { private get; set; }
		[Inject] public PlayerDeckProvider PlayerDeckProvider { private get; set; }

		public NewCardDataForDeck GetNewCardDataForDeck(string deckId)
		{
			PlayerDeck deck = PlayerDeckProvider.FindDeckById(deckId);
			if (deck == null)
			{
				// An unknown deck yields no new cards instead of failing.
				return EmptyNewCardDataForDeck;
			}

			string newCardLocation = NewCardLocations.GetNewCardLocationNameForDeck(deckId);
			return NewCardDataForContextCalculator.CalculateNewCardDataForContext(newCardLocation, new DeckLimitMaxCardCopiesProvider());
		}

		public void ClearNewCardDataForDeck(string deckId)
		{
			string newCardLocation = NewCardLocations.GetNewCardLocationNameForDeck(deckId);
			// Clearing removes all new-card records for the deck and saves immediately.
			NewCardDataProvider.ClearLocation(newCardLocation);
			NewCardDataProvider.PersistChanges();
		}
	}

	class DeckLimitMaxCardCopiesProvider : MaxCardCopiesProvider
	{
		public int GetMaxCopiesOfCard(int cardId)
		{
			// Every card is limited to 4 copies in a player deck here, regardless of card id.
			return 4;
		}
	}
}
