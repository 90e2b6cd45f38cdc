/*
 * Builds the hero and deck layout for the deck selector for one faction, or for all heroes when
 * given FactionType.All. Heroes are first split by whether the local inventory holds them, and
 * only unlocked heroes then get their decks sorted into invalid, valid-unplayed and
 * valid-recently-played lists. Each unlocked hero's rank is the lowest index any of its decks has
 * in the faction's recent-deck list. Two comparers then sort the recent decks and the unlocked
 * heroes by those indices. Unlocked heroes come before locked ones in the returned list.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using UnityEngine;

namespace BravoNor.DeckSelector
{
	public class DeckSelectorDeckOrderGenerator
	{
		[Inject] public RecentDeckHelper RecentDeckHelper { private get; set; }
		[Inject] public HeroDataService HeroDataService { private get; set; }
		[Inject] public PlayerDeckProvider PlayerDeckProvider { private get; set; }
		[Inject] public SelectedDeckProvider SelectedDeckProvider { private get; set; }
		[Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

		public List<HeroAndDeckLists> GenerateDeckSelectorLayout(FactionType forFaction)
		{
			List<HeroAndDeckLists> unlockedHeroes = new List<HeroAndDeckLists>();
			List<HeroAndDeckLists> lockedHeroes = new List<HeroAndDeckLists>();

			// First, we simply group heroes into locked or unlocked
			List<string> heroIds = HeroDataService.GetAllHeroIds();
			PlayerInventory localPlayerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
			// Locked heroes keep the order the hero service returns, and their deck lists stay
			// empty.
			foreach ( string heroId in heroIds)
			{
				HeroConfig heroData = HeroDataService.GetHero(heroId);
				// FactionType.All lets every hero through, whatever its own faction.
				bool correctFaction = forFaction == FactionType.All || heroData.Faction == forFaction;
				if (!correctFaction)
				{
					continue; // Skip over the it
				}

				HeroAndDeckLists heroAndDecks = new HeroAndDeckLists { HeroId = heroId };

				bool unlocked = PlayerInventoryUtility.HasHero(heroId, localPlayerInventory.Heroes);
				List<HeroAndDeckLists> addTo = unlocked ? unlockedHeroes : lockedHeroes;
				addTo.Add(heroAndDecks);
			}

			/**
			 *  Finally, we need to sort by the timestamp of when the sub decks were played.
			 *  This is a double nested loop. One level for all the unlocked heroes, another level for the decks.
			 */
			Dictionary<string, int> heroIdToMostRecentDeckIdx = new Dictionary<string, int>();
			// Shared across all heroes. It only receives ids placed in ValidRecentlyPlayed, which
			// are the only ids DeckSorter looks up.
			Dictionary<string, int> deckIdToAgeIdx = new Dictionary<string, int>();
			List<PlayerDeck> allDecksForFaction = RecentDeckHelper.GetFactionPlayerDeckList(forFaction);
			foreach (HeroAndDeckLists heroAndDeckLists in unlockedHeroes)
			{
				string heroId = heroAndDeckLists.HeroId;
				List<string> deckIds = PlayerDeckProvider.GetDeckIdsForHero(heroId);

				// Stays Int32.MaxValue when none of the hero's decks appear in the recent list,
				// which sorts that hero after every ranked hero.
				int heroIdxInRecentList = Int32.MaxValue;

				// For each deck of this hero (in order of the hero's deck list)
				foreach (string id in deckIds)
				{
					string deckId = id;

					bool isValidDeck = SelectedDeckProvider.IsValidDeck(deckId);
					int indexInRecentList = allDecksForFaction.FindIndex(arg => arg.Id == deckId);
					bool isDeckInRecentList = indexInRecentList >= 0;

					// Validity is decided first, so a recent but invalid deck lands in Invalid,
					// yet it still counts toward the hero's rank below.
					if (!isValidDeck)
					{
						heroAndDeckLists.Decks.Invalid.Add(deckId);
					}
					else if (!isDeckInRecentList)
					{
						heroAndDeckLists.Decks.ValidUnplayed.Add(deckId);
					}
					else
					{
						heroAndDeckLists.Decks.ValidRecentlyPlayed.Add(deckId);
						deckIdToAgeIdx[deckId] = indexInRecentList;
					}

					// Set it only if it's lower than what we've currently saved (otherwise use what we've found.)
					if (isDeckInRecentList && indexInRecentList < heroIdxInRecentList)
					{
						heroIdxInRecentList = indexInRecentList;
					}
				}

				// For a hero whose decks sit at recent indices 4 and 1, this stores 1, and a hero
				// whose only recent deck is at index 2 then sorts after it.
				heroIdToMostRecentDeckIdx[heroId] = heroIdxInRecentList;
				// A lower index in the recent list sorts first.
				heroAndDeckLists.Decks.ValidRecentlyPlayed.Sort(new DeckSorter(deckIdToAgeIdx));
			}

			// List.Sort is not stable, so heroes tied at the same value, such as Int32.MaxValue,
			// may not keep their service order.
			unlockedHeroes.Sort(new UnlockedHeroAndDeckSorter(heroIdToMostRecentDeckIdx));

			List<HeroAndDeckLists> combinedResults = new List<HeroAndDeckLists>();
			combinedResults.AddRange(unlockedHeroes);
			combinedResults.AddRange(lockedHeroes);
			return combinedResults;
		}
	}

	/// <summary>
	/// Orders heroes by their stored index, ascending, and a stored -1 goes after every other
	/// value. Every compared hero id must be in the dictionary, or the indexer throws.
	/// </summary>
	class UnlockedHeroAndDeckSorter : IComparer<HeroAndDeckLists>
	{
		private readonly Dictionary<string, int> HeroIdToMostRecentDeckIdx;

		public UnlockedHeroAndDeckSorter(Dictionary<string, int> heroIdToMostRecentDeckIdx)
		{
			HeroIdToMostRecentDeckIdx = heroIdToMostRecentDeckIdx;
		}

		public int Compare(HeroAndDeckLists x, HeroAndDeckLists y)
		{
			int xValue = HeroIdToMostRecentDeckIdx[x.HeroId];
			int yValue = HeroIdToMostRecentDeckIdx[y.HeroId];

			if (xValue == -1 && yValue == -1) { return 0; }
			if (xValue == -1) { return 1; }
			if (yValue == -1) { return -1; }

			return xValue.CompareTo(yValue);
		}
	}

	/// <summary>
	/// Orders deck ids by their index in the recent list, ascending. Ids missing from the
	/// dictionary throw on lookup.
	/// </summary>
	class DeckSorter : IComparer<string>
	{
		private readonly Dictionary<string, int> DeckIdToAgeIdx;

		public DeckSorter(Dictionary<string, int> deckIdToAgeIdx)
		{
			DeckIdToAgeIdx = deckIdToAgeIdx;
		}

		public int Compare(string x, string y)
		{
			int xValue = DeckIdToAgeIdx[x];
			int yValue = DeckIdToAgeIdx[y];
			return xValue.CompareTo(yValue);
		}
	}

	public class HeroAndDeckLists
	{
		public string HeroId;
		public DeckLists Decks = new DeckLists();
	}

	/// <summary>
	/// For an unlocked hero, each of its deck ids ends up in exactly one of these lists.
	/// </summary>
	public class DeckLists
	{
		public List<string> ValidRecentlyPlayed = new List<string>();
		public List<string> ValidUnplayed = new List<string>();
		public List<string> Invalid = new List<string>();
	}
}
