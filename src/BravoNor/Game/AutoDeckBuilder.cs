using System;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using BravoNor.HeroSelect;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using Random = System.Random;
using BravoNor.Utilities;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Core.Services;
using BravoNor.Core.DeckEditor;
using JetBrains.Annotations;

namespace BravoNor.Game
{
	public class AutoDeckBuilder
	{
		/// <summary>
		/// Builds a full 40 card deck for a given hero and deck theme. 
		/// 
		/// If the hero and theme combination match an existing deck counter,
		/// organizes that deck to enforce the current theme's biases.
		/// 
		/// If a new hero/theme combination, builds a full 40 card deck from the full
		/// card pool, enforcing the theme's biases.
		/// 
		/// If a partially filled deck is passed in currentDeck, will pad out that 
		/// deck with cards from the pool to ensure it has a full mainDeck (padding
		/// will be legal, but not necessarily theme-aligned -- usually things that passed
		/// in the existing deck).
		/// </summary>
		public virtual AutoDeckBuilderResults BuildDeckForHero(string heroId,
													   string themeName,
													   DeckData currentDeck,
													   bool useRng = true)
		{
			// A fresh generator per call, so two builds in quick succession can share a time-based
			// seed and draw the same random weights.
			Rando = new Random();

			Logger.LogDebug(
				"DECKBUILDER",
				$"AutoDeckBuilder.BuildDeckForHero called with heroId: {heroId}  themeName: {themeName}  currentDeck.DeckName: {currentDeck?.DeckName ?? "<NULL>"}"
			);

			// Both null and empty fall back to the default theme name, which is then looked up in
			// the hero's themes like any other name.
			if (String.IsNullOrEmpty(themeName))
			{
				themeName = DEFAULT_DECK_THEME;
			}

			// Get the theme
			List<DeckThemeInterface> themes = GetThemesForHero(heroId);
			int themeIndex = themes.FindIndex((DeckThemeInterface deckTheme) => 
			{ 
				return deckTheme.Name == themeName; 
			});
			// An unknown theme name does not fail; a random theme for the hero is picked instead.
			// If the hero has no themes at all, Next(0) returns 0 and the indexing below throws.
			if (themeIndex < 0)
			{
				themeIndex = Rando.Next(themes.Count);
			}

			DeckThemeInterface theme = themes[themeIndex];
			Logger.LogDebug(
				"DECKBUILDER",
				$"AutoDeckBuilder.BuildDeckForHero using theme: {theme.Name}"
			);

			// Get player inventory
			PlayerInventory = this.PlayerInventoryHolder.GetLocalPlayerInventory();

			// DoMakeDeck edits currentDeck's card list in place, so the results hand back the same
			// object, now filled or trimmed.
			DoMakeDeck(theme, heroId, currentDeck, useRng);

			// Done
			return new AutoDeckBuilderResults
			{
				DeckData = currentDeck,
				HeroId = heroId,
				Theme = theme.Name
			};
		}

		/// <summary>
		/// Helper to count number of cards that are currently in the deck
		/// for a given cost
		/// </summary>
		private int ExistingCardCountForCost(
			List<int> cardIds,
			int targetCost)
		{
			// Compares against DisplaySunCost exactly, so cards whose shown cost differs from
			// their play cost land in the shown bucket.
			List<int> cardsInThisCostBucket = cardIds.FindAll((int id) =>
				{
					CardData cardData = CardDataProvider.GetCardData(id);
					return cardData.DisplaySunCost == targetCost;
				}
			);

			return cardsInThisCostBucket.Count;
		}

		private int GetRemainingAllowedCountOfCard(
			int cardGuid,
			int currentCountOfCard,
			DeckData deck)
		{
            CardData cardData = CardDataProvider.GetCardData(cardGuid);
            int countAlreadyInDeck = NumCardInstancesInDeck(cardGuid, deck);
			// Cards already in the deck use up collection copies: owning 3 with 1 already in the
			// deck leaves 2.
			int countAfterPlayerCollection = currentCountOfCard - countAlreadyInDeck;
			// The per-deck cap is 4 copies unless the card ignores it. Example: owning 5 with 1 in
			// the deck gives min(4, 3) = 3 more allowed. The result can be zero or negative, and
			// callers skip it then.
			int maxPerDeckRule = cardData.IgnoreDeckLimit ? countAfterPlayerCollection : 4 - countAlreadyInDeck;

			// What's the real max number of this card we can add? 
			int countAllowedToAdd = Math.Min(countAfterPlayerCollection, maxPerDeckRule);

			return countAllowedToAdd;
		}

		private bool IsCardInHeroFaction(CardData cardData, string heroId)
		{
			HeroConfig heroConfig = HeroDataService.GetHero(heroId);
			FactionType activeHeroRealmType = heroConfig.Faction;
			return cardData.Faction == activeHeroRealmType;
		}

		private Candidate CreateCandidate(int cardGuid, int countOfCard, CardData cardData)
		{
			return new Candidate
			{
				GUID = cardGuid,
				Num = countOfCard,
				Weight = 1, //recalculated in Weigh
				Data = cardData //reference
			};
		}

		// guaranteed mainDeck is fully full at the end of this call
		// assumes the deck passed in is valid based on inventory
		private void DoMakeDeck(
			DeckThemeInterface theme, 
			string heroId,
			[NotNull] DeckData targetDeck,
            bool useRng)
		{
			Logger.LogDebug(
				"DECKBUILDER",
				() => "AutoDeckBuilder.DoMakeDeck called with heroId: " + heroId +
				      "  theme.Name: " + theme.Name +
				      "  DeckName: " + targetDeck.DeckName
			);

			// Exactly 40 also takes this branch; the fill loop then adds nothing because the deck
			// is already at the target size.
			if (targetDeck.MainDeckCardIds.Count <= 40)
			{
				Logger.LogVerbose("DECKBUILDER", () => "Target Deck has less than " + 40 + " cards. Filling...");


				// If there's fewer than 40, fill to 40
				Logger.LogVerbose("DECKBUILDER", () => " - Building Candidate List from PlayerInventory ");
				// Candidates come from the whole inventory but with counts reduced by the copies
				// already in the deck, so existing cards stay and only the gap is filled.
				List<Candidate> allCards = BuildCandidateListFromInventory(heroId, targetDeck);

				Logger.LogVerbose("DECKBUILDER", () => " - WeighAndPopulateDeck on all cards pool to fill out MainDeckCard list...");
				WeighAndPopulateDeck(allCards, targetDeck.MainDeckCardIds, 40, theme, useRng);
			}
			else
			{
				Logger.LogVerbose("DECKBUILDER", () => "Target Deck has more than " + 40 + " cards. Cutting...");

				// Else, deck was overfilled, so clamp to 40 by weighing and sorting the current also-overfilled deck
				Logger.LogVerbose("DECKBUILDER", () => " - Building Candidate List from Target Deck ");
				List<Candidate> allCards = BuildCandidateListFromDeck(targetDeck);

				Logger.LogVerbose("DECKBUILDER", () => " - WeighAndPopulateDeck on all cards pool to fill out MainDeckCard list...");
				// Cleared only after the candidates were built from it, since the candidates are
				// the deck's own cards grouped by id.
				targetDeck.MainDeckCardIds.Clear();
				// Random weighting is off here, so trimming the same overfilled deck with the same
				// theme gives the same result every time.
				WeighAndPopulateDeck(allCards, targetDeck.MainDeckCardIds, 40, theme, false);
			}

			Logger.LogDebug(
				"DECKBUILDER",
				() => GenerateDebugDeckListString("Main Deck", targetDeck.MainDeckCardIds)
			);
		}

		private List<Candidate> BuildCandidateListFromInventory(string heroId, DeckData existingDeck)
		{
			List<Candidate> allCardsWeCanAdd = new List<Candidate>();

			HeroConfig heroConfig = HeroDataService.GetHero(heroId);

            foreach (KeyValuePair<int, int> inventoryEntry in PlayerInventory.Cards)
			{
                int cardGuid = inventoryEntry.Key;
                CardData cardData = CardDataProvider.GetCardData(cardGuid);
                if (!DeckEditorUtils.IsCardAllowedInMainDeck(heroConfig, cardData))
                {
                    // Some cards are not allowed in main deck
                    // so we don't want to add them to candidates list for main deck
                    continue;
                }

				Logger.LogVerbose("DECKBUILDER", () => "   - Considering card " + GetLocalizedCardName(cardGuid));

				// Check all per-deck rules that apply, adjust number lefts based on existing deck if applicable
				int countAllowedOfCard = GetRemainingAllowedCountOfCard(inventoryEntry.Key, inventoryEntry.Value, existingDeck);

				// Zero or negative means no more copies can be added, either from the collection
				// or the 4-copy cap.
				if (countAllowedOfCard < 1)
				{
					Logger.LogVerbose("DECKBUILDER", () => "     - REJECTING: GetRemainingAllowedCountOfCard < 1");
					continue;
				}

				// Make a candidate and add it to candidate list, ready to be weighed and potentially selected
				Candidate candidate = CreateCandidate(inventoryEntry.Key, countAllowedOfCard, cardData);
				allCardsWeCanAdd.Add(candidate);
			}

			return allCardsWeCanAdd;
		}

		private List<Candidate> BuildCandidateListFromDeck(DeckData existingDeck)
		{
			Dictionary<int, Candidate> candidateMap = new Dictionary<int, Candidate>();

			foreach (int cardId in existingDeck.MainDeckCardIds)
			{
				if (candidateMap.ContainsKey(cardId))
				{
					// Duplicate ids collapse into one candidate whose Num counts the copies, so a
					// card is later taken in a block of up to Num copies.
					candidateMap[cardId].Num += 1;
				}
				else
				{
					// Copied to a local so the logging lambda captures this iteration's id rather
					// than the loop variable.
					int localCardId = cardId;
					Logger.LogVerbose("DECKBUILDER", () => "   - Considering card " + GetLocalizedCardName(localCardId));

					CardData cardData = CardDataProvider.GetCardData(cardId);
					candidateMap[cardId] = CreateCandidate(cardId, 1, cardData);
				}
			}

			return new List<Candidate>(candidateMap.Values);
		}

		private string GetLocalizedCardName(int cardId)
		{
            return LocalizationMapper.TranslateString(CardTextConstants.GetName(CardDataProvider.GetCardData(cardId).PrefabName));
		}

		private string GenerateDebugDeckListString(string deckListName, ICollection<int> cardIds)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("Final " + deckListName + " contents (" + cardIds.Count + " total cards): ");

			Dictionary<int, int> cardsByDeckCount = new Dictionary<int, int>();
			// Eleven buckets for costs 0 to 10; higher costs are clamped into the last bucket and
			// negative ones into the first.
			int[] cardsByManaBucket = new int[11];

			foreach (int cardId in cardIds)
			{
				if (cardsByDeckCount.ContainsKey(cardId))
				{
					cardsByDeckCount[cardId] += 1;
				}
				else
				{
					cardsByDeckCount[cardId] = 1;
				}

				CardData cardData = CardDataProvider.GetCardData(cardId);
				int costBucket = Mathf.Clamp(cardData.DisplaySunCost, 0, 10);
				cardsByManaBucket[costBucket] += 1;
			}

			List<int> keys = new List<int>(cardsByDeckCount.Keys);
			var sorter = new HeroSelectScreenDeckSorter
			{
				CardDataProvider = CardDataProvider,
				LocalData = LocalDataProvider.GetLocalData()
			};
			keys.Sort(sorter);

			foreach (int cardId in keys)
			{
				string name = GetLocalizedCardName(cardId);
				sb.Append(cardsByDeckCount[cardId] + "x " + name + ", ");
			}

			sb.Append("\nCurve: [");
			for (int i = 0; i < cardsByManaBucket.Length; ++i)
			{
				sb.Append(cardsByManaBucket[i]);
				if (i != cardsByManaBucket.Length - 1)
				{
					sb.Append(", ");
				}
			}
			sb.Append("]");

			return sb.ToString();
		}

		/// <summary>
		/// Given an unweighted candidate and all theme multipliers, update weights with
		/// calculated candidate values
		/// </summary>
		private void WeightCandidate(Candidate candidate, List<int> cardIds, DeckThemeInterface theme, bool applyRandomWeight)
		{
            float costWeight = AffinityCalculator.GetMultipliableAffinityValue(AffinityCalculator.GetCostAffinity(candidate, cardIds, theme));
			float rarityWeight = AffinityCalculator.GetMultipliableAffinityValue(AffinityCalculator.GetRarityAffinity(candidate, theme));
			float typeWeight = AffinityCalculator.GetMultipliableAffinityValue(AffinityCalculator.GetTypeAffinity(candidate, cardIds, theme));
			float teamWeight = AffinityCalculator.GetMultipliableAffinityValue(AffinityCalculator.GetTeamAffinity(candidate, cardIds));
			float themeSpecificWeight = AffinityCalculator.GetMultipliableAffinityValue(AffinityCalculator.GetThemeAffinity(candidate, theme));
			// Random factor in the range 1 to the theme's max. With a max of 1.5, a draw of 0.4
			// gives 1 + 0.4 * 0.5 = 1.2.
			float randomWeight = applyRandomWeight ? (float) (1.0 + (Rando.NextDouble() * (theme.GetRandomWeightMax() - 1f))) : 1;

			candidate.SetWeights(costWeight, rarityWeight, typeWeight, teamWeight, themeSpecificWeight, randomWeight);

			Logger.LogVerbose(
				"DECKBUILDER SUPERVERBOSE", 
				() =>
					"    - Weighting "
					+ GetLocalizedCardName(candidate.GUID)
					+ ", total weight: "
					+ candidate.Weight
					+ "\n        Cost weight: "
					+ candidate.CostWeight
					+ "\n        Rarity weight:  "
					+ candidate.RarityWeight
					+ "\n        Type weight:  "
					+ candidate.TypeWeight
					+ "\n        Team weight:  "
					+ candidate.TeamWeight
					+ "\n        Theme weight:  "
					+ candidate.ThemeWeight
					+ "\n        Random weight:  "
					+ candidate.RandomWeight
			);
		}

		private void FillWithCandidate(Candidate candidate, List<int> cardList, int maxSize)
		{
			int numSelectionsWeCanAdd = maxSize - cardList.Count;
			// Never adds past maxSize: with 38 cards, a max of 40 and Num 4, only 2 copies go in.
			int toFill = Math.Min(numSelectionsWeCanAdd, candidate.Num);
			for (int i = 0; i < toFill; ++i)
			{
				cardList.Add(candidate.GUID);
			}
			Logger.LogDebug(
				"DECKBUILDER",
				() => "    - Adding "
					+ toFill
					+ "x "
					+ GetLocalizedCardName(candidate.GUID)
					+ ", total weight: "
					+ candidate.Weight
			);
			Logger.LogVerbose(
				"DECKBUILDER",
				() => "        Cost weight: "
					+ candidate.CostWeight
					+ "\n        Rarity weight:  "
					+ candidate.RarityWeight
					+ "\n        Type weight:  "
					+ candidate.TypeWeight
					+ "\n        Team weight:  "
					+ candidate.TeamWeight
					+ "\n        Theme weight:  "
					+ candidate.ThemeWeight
					+ "\n        Random weight:  "
					+ candidate.RandomWeight
			);
		}

		private bool CanFill(List<Candidate> cardPool, List<int> cardList, int maxSize)
		{
			return cardList.Count < maxSize && cardPool.Count > 0;
		}

        /// <summary>
        /// From our full list of cards that could be in the deck, repeatedly weigh and fill the
        /// current candidate into the deck until full
        /// </summary>
		private void WeighAndPopulateDeck(
			List<Candidate> allCards,
			List<int> cardIds,
			int maxSize,
			DeckThemeInterface theme,
            bool applyRandomWeight
        )
		{
			Logger.LogVerbose(
				"DECKBUILDER",
				() => " - WeighAndPopulateDeck() called with " + allCards.Count + " candidates to fill out " +
								(maxSize - cardIds.Count) + " remaining slots out of " + maxSize + " max"
			);

			// Aliases the caller's list, so the sorting and removal below also change the list
			// that was passed in.
			List<Candidate> unusedCards = allCards;

			// Stops when the deck is full or the pool runs out, so a small collection can leave
			// the deck under maxSize.
			while (CanFill(unusedCards, cardIds, maxSize))
			{
				// Reweigh all cards based on current cards in here
				foreach (Candidate card in unusedCards)
				{
					WeightCandidate(card, cardIds, theme, applyRandomWeight);
				}

				// Select the card with the strongest weight
				unusedCards.Sort((Candidate lhs, Candidate rhs) => rhs.Weight.CompareTo(lhs.Weight));
				Candidate card1 = unusedCards[0];

				// Remove it from the current card pool
				unusedCards.RemoveAt(0);

				// Fill out the selection list with N of this card
				FillWithCandidate(card1, cardIds, maxSize);
			}
		}

		private bool MatchesHeroColor(CardColor heroColors, CardColor cardColor)
		{
			// Colorless cards match every hero.
			if (cardColor == CardColor.None)
			{
				return true;
			}
			else
			{
				return (heroColors & cardColor) != 0;
			}
		}

        private int NumCardInstancesInDeck(int cardId, DeckData deck)
        {
            return deck.MainDeckCardIds.FindAll((int id) => { return id == cardId; }).Count;
        }

        public List<DeckThemeInterface> GetThemesForHero(string heroId)
		{
			return DeckThemeProvider.GetThemesForHero(heroId);
		}

		public bool IsValidTheme(string heroId, string themeName)
		{
			List<DeckThemeInterface> themes = GetThemesForHero(heroId);
			for (int i = 0; i < themes.Count; ++i)
			{
				if (themes[i].Name == themeName)
				{
					return true;
				}
			}
			return false;
		}

		public class Candidate
		{
			public int GUID;
			public int Num;
			public float CostWeight;
			public float RarityWeight;
			public float TypeWeight;
			public float TeamWeight;
			public float ThemeWeight;
			public float RandomWeight;
			public float Weight;
			public CardData Data;

			public void SetWeights(float cost, float rarity, float type, float team, float theme, float random)
			{
				CostWeight = cost;
				RarityWeight = rarity;
				TypeWeight = type;
				TeamWeight = team;
				ThemeWeight = theme;
				RandomWeight = random;

				// The total is the product of the six factors, so a single zero factor drops the
				// card to the bottom of the order.
				Weight = CostWeight * RarityWeight * TypeWeight * TeamWeight * ThemeWeight * RandomWeight;
			}
		}

        public const string ALL_HEROES_HERO_ID = "All";
        public const string DEFAULT_DECK_THEME = "All_Dynamic_Theme";

        private PlayerInventory PlayerInventory;
        private Random Rando;

        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public BravoNor.Engine.ChannelLogger Logger { private get; set; }

        [Inject]
        public AffinityCalculator AffinityCalculator { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public DeckThemeProvider DeckThemeProvider { private get; set; }

        public bool VerboseLogging { get; set; }
	}
}
