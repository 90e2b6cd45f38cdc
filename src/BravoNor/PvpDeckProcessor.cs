/*
 * Rebuilds the deck in Config.PlayerSelectionData.Deck in place from a DeckData. It clears the
 * "main" and "super" count maps and then counts card ids into them. "Super" takes the override ids
 * when any exist, otherwise the selected hero's superpower ids from HeroDataService. Both keys
 * must already exist in the deck dictionary, or its indexer throws KeyNotFoundException.
 */
using System.Collections.Generic;
using System.Linq;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Game;

namespace BravoNor
{
	public class PvpDeckProcessor : DeckProcessor
    {
		
		private readonly GameConfig Config;
		private readonly HeroDataService HeroDataService;

		public PvpDeckProcessor(GameConfig config, HeroDataService heroDataService)
		{
			Config = config;
			HeroDataService = heroDataService;
		}

		public void ProcessDeck(Core.Utilities.DeckData deckdata)
		{
			Dictionary<string, Dictionary<int, int>> bareDeck = Config.PlayerSelectionData.Deck;

			// Sanitize the deck from any values it might have
			SanitizeDeck(bareDeck);

			// Count cards and insert in proper structure
			IncrementCount("main", deckdata.MainDeckCardIds, bareDeck);

			// A non-empty override list replaces the hero's superpowers entirely; the two sources
			// are never mixed.
			if(deckdata.SuperpowerOverrideCardIds.Count > 0)
			{
				IncrementCount("super", deckdata.SuperpowerOverrideCardIds, bareDeck);
			}
			else
			{
				string heroId = Config.PlayerSelectionData.HeroId;
				HeroConfig hero = HeroDataService.GetHero(heroId);
				IncrementCount("super", hero.SuperpowerCardIds, bareDeck);
			}
		}

		private void SanitizeDeck(Dictionary<string, Dictionary<int, int>> deck)
		{
			deck["main"].Clear();
			deck["super"].Clear();
		}

		/// <summary>
		/// Maps card id to number of copies: ids [5, 5, 7] give {5: 2, 7: 1}, added to any counts
		/// already under the key.
		/// </summary>
		private static void IncrementCount(string key, IEnumerable<int> bareCardList, Dictionary<string, Dictionary<int, int>> deck)
		{
			foreach(int card in bareCardList)
			{
				if(deck[key].ContainsKey(card))
				{
					deck[key][card]++;
				}
				else
				{
					deck[key][card] = 1;
				}
			}
		}
	}
}
