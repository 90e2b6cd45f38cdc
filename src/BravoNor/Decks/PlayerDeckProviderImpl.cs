/*
 * Creates, finds, counts, deletes and names the player's decks, and records each change. The
 * collection lives in DecksHolder. Each add, modify or delete also appends an entry to
 * DecksDeltaHolder's collection and writes the delta file at once. The full collection is written
 * only by PersistChanges, which throws unless IsDeckCollectionDirty was set by one of these
 * mutating methods. Each faction has one recipe deck with a fixed id, and it is left out of custom
 * deck counts.
 */
namespace BravoNor.Decks
{
	using System;
	using System.Collections.Generic;

	using Core.Data;
	using Core.Services;
	using Engine;
	using Engine.Data;
	using Game;
	using strange.extensions.injector.api;
	using Utilities;

	using UnityEngine;

	public class PlayerDeckProviderImpl : PlayerDeckProvider 
	{
		/// <summary>
		/// Hero name, then number: a translated name "X" with number 3 gives "X #3".
		/// </summary>
		public const string DECK_NAME_FORMAT_STRING = @"{0} #{1}";

		const string PLANT_RECIPE_DECK_ID = @"PLANT_RECIPE_DECK";
		const string ZOMBIE_RECIPE_DECK_ID = @"ZOMBIE_RECIPE_DECK";
	
		const int CUSTOM_DECK_LIMIT = 90;
	
		/// <summary>
		/// Set when a deck is added, deleted or marked as modified. ClearAllDecks assigns it, and
		/// PersistChanges resets it.
		/// </summary>
		bool IsDeckCollectionDirty = false;
	
		[Inject]
		public PlayerDeckCollectionPersister PlayerDeckCollectionPersister { set; private get; }

		[Inject]
		public PlayerDeckCollectionDeltaPersister DeltaPersister { set; private get; }

		[Inject]
		public LocalizationMapper LocalizationMapper { set; private get; }

		[Inject]
		public HeroDataService HeroDataService { set; private get; }
	
		[Inject]
		public DecksHolder DecksHolder { set; private get; }

		[Inject]
		public DecksDeltaHolder DecksDeltaHolder { set; private get; }
	
		[Inject]
		public ChannelLogger ChannelLogger { set; private get; }
	
		public PlayerDeck CreateNewCustomDeck(string heroId)
		{
			Guid guid = Guid.NewGuid();
			string deckName = FindUniqueDeckName(heroId);
			PlayerDeck newPlayerDeck = new PlayerDeck
			{
				Id = guid.ToString(),
				HeroId = heroId,
				Name = deckName,

				// No default theme.  The player can choose one later.
				Theme = String.Empty
			};

			ChannelLogger.LogDebug(@"PERSISTENCE", string.Format("[PlayerDeckProviderImpl] CreateNewDeck {{Id = {0}, HeroId = {1}, Name = {2} }}", newPlayerDeck.Id, newPlayerDeck.HeroId, newPlayerDeck.Name));
			
			// Throws DeckIdCollisionException if the id is already present. The main deck file is
			// not written until PersistChanges.
			AddDeck(newPlayerDeck);

			return newPlayerDeck;
		}

		public PlayerDeck CreateOrGetRecipeDeck(string heroId)
		{
			HeroConfig hero = HeroDataService.GetHero(heroId);
			// The id follows the hero's faction, so every faction other than Plants maps to the
			// zombie recipe deck.
			string deckId = GetRecipeDeckId(hero.Faction);

			PlayerDeck recipeDeck = FindDeckById(deckId);

			if (recipeDeck == null)
			{
				recipeDeck = new PlayerDeck()
				{
					Id = deckId,
					HeroId = heroId,
					
					// No default theme.  The player can choose one later.
					Theme = String.Empty
				};
				
				AddDeck(recipeDeck);
			}

			// An existing recipe deck is moved to the requested hero, and no modified delta is
			// recorded here.
			recipeDeck.HeroId = heroId;
			return recipeDeck;
		}

		public int GetCustomDeckLimit()
		{
			return CUSTOM_DECK_LIMIT;
		}
		
		public bool IsRecipeDeck(string deckId)
		{
			return deckId == PLANT_RECIPE_DECK_ID || deckId == ZOMBIE_RECIPE_DECK_ID;
		}

		public string GetRecipeDeckId(FactionType faction)
		{
			// Any faction other than Plants, including All, gives the zombie id.
			return faction == FactionType.Plants ? PLANT_RECIPE_DECK_ID : ZOMBIE_RECIPE_DECK_ID;
		}
	
		public PlayerDeck FindDeckById(string deckId)
		{
			PlayerDeckCollection playerDeckCollection = GetPlayerDeckCollection();
			int deckIndex = playerDeckCollection.Decks.FindIndex(arg => arg.Id == deckId);

			if (deckIndex >= 0)
			{
				return playerDeckCollection.Decks[deckIndex];
			}

			return null;
		}

		public List<string> GetDeckIdsForFaction(FactionType faction)
		{
			List<string> deckIds = new List<string>();
			PlayerDeckCollection playerDeckCollection = GetPlayerDeckCollection();

			for (int i = 0; i < playerDeckCollection.Decks.Count; i++)
			{
				PlayerDeck deck = playerDeckCollection.Decks[i];
		
				// A deck without a hero is skipped, because its faction can't be looked up. Such
				// decks count for no faction, not even All.
				if (deck.HeroId == null)
				{
					continue;
				}
		
				HeroConfig heroConfig = HeroDataService.GetHero(deck.HeroId);
				if (faction == FactionType.All || heroConfig.Faction == faction)
				{
					deckIds.Add(deck.Id);
				}
			}

			return deckIds;
		}

		public bool HasDecksForFaction(FactionType factionType)
		{
			// Every id here comes from the collection, so the first lookup succeeds. This returns
			// true when the faction has at least one deck with a hero.
			var deckIds = GetDeckIdsForFaction(factionType);
			for (int i = 0; i < deckIds.Count; i++)
			{
				string deckId = deckIds[i];
				PlayerDeck playerDeck = FindDeckById(deckId);
				if (playerDeck != null)
				{
					return true;
				}
			}

			return false;
		}

		public List<string> GetDeckIdsForHero(string heroId)
		{
			List<string> deckIds = new List<string>();
			PlayerDeckCollection playerDeckCollection = GetPlayerDeckCollection();
	
			for(int i = 0; i < playerDeckCollection.Decks.Count; i++)
			{
				PlayerDeck deck = playerDeckCollection.Decks[i];

				if (deck.HeroId == heroId)
				{
					deckIds.Add(deck.Id);
				}
			}
	
			return deckIds;
		}

		public int GetCustomDeckCount(FactionType faction)
		{
			int deckCount = 0;
			var deckIds = GetDeckIdsForFaction(faction);
			
			for (int deckIndex = 0; deckIndex < deckIds.Count; deckIndex++)
			{
				// For example, three plant decks plus the plant recipe deck count as 3.
				if (IsRecipeDeck(deckIds[deckIndex]))
				{
					continue;
				}
				
				deckCount++;
			}
			
			return deckCount;
		}

		public void DeleteDeck(string deckId)
		{
			PlayerDeck deck = FindDeckById(deckId);
	
			if (deck != null)
			{
				PlayerDeckCollection deckCollection = GetPlayerDeckCollection();

				deckCollection.Decks.Remove(deck);
				AddDeletedDeckDelta(deck.Id);
				IsDeckCollectionDirty = true;
			}
		}

		public void ClearAllDecks()
		{
			PlayerDeckCollection deckCollection = GetPlayerDeckCollection();

			for (int i = 0; i < deckCollection.Decks.Count; i++)
			{
				AddDeletedDeckDelta(deckCollection.Decks[i].Id);
			}
			
			// Dirty only if something was removed. The assignment overwrites any earlier value.
			IsDeckCollectionDirty = deckCollection.Decks.Count > 0;
			deckCollection.Decks.Clear();
		}
	
		public void PersistChanges()
		{
			// Stops a write of changes made to the collection without the methods that record
			// deltas.
			if (!IsDeckCollectionDirty)
			{
				throw new System.InvalidOperationException("You've attempted to persist deck changes without using the proper PlayerDeckProvider APIs.");
			}

			PlayerDeckCollection deckCollection = DecksHolder.GetLocalPlayerDecks();
			PlayerDeckCollectionPersister.Write(deckCollection);

			PlayerDeckCollection deckCollectionDelta = DecksDeltaHolder.GetLocalPlayerDeckDeltas();
			DeltaPersister.Write(deckCollectionDelta);

			IsDeckCollectionDirty = false;
		}

		public string GetNextAvailableDeckName(string deckNameFormatString, int startingIndex)
		{
			int index = startingIndex;
			
			// Tries startingIndex, then startingIndex+1, and so on, until no deck has that name.
			// For example, format "Deck {0}" from 1, with "Deck 1" taken, returns "Deck 2".
			while (true)
			{
				string deckName = string.Format(deckNameFormatString, index);

				if (FindDeckByName(deckName) == null) 
				{
					return deckName;
				}
				
				++index;
			}
		}

		/// <summary>
		/// Same search from 1 with the default hero name format: if "X #1" is taken, the result is
		/// "X #2".
		/// </summary>
		string FindUniqueDeckName(string heroId)
		{
			int index = 1;
			
			while (true)
			{
				string deckName = GetDefaultDeckName(heroId, index);

				if (FindDeckByName(deckName) == null) 
				{
					return deckName;
				}
				
				++index;
			}
		}
		
		// Helper functions
		PlayerDeckCollection GetPlayerDeckCollection()
		{
			return DecksHolder.GetLocalPlayerDecks();
		}
	
		PlayerDeck FindDeckByName(string deckName)
		{
			PlayerDeckCollection deckCollection = GetPlayerDeckCollection();
			int index = deckCollection.Decks.FindIndex(arg => arg.Name == deckName);

			if (index >= 0) 
			{
				return deckCollection.Decks[index];
			}

			return null;
		}

		public string GetDefaultDeckName(string heroId, int deckNumber)
		{
			string heroNameLocKey = HeroTextConstants.GetNameLocKey(heroId);
			string heroName = LocalizationMapper.TranslateString(heroNameLocKey);

			return String.Format(DECK_NAME_FORMAT_STRING, heroName, deckNumber);
		}

		void AddDeck(PlayerDeck newDeck)
		{
			// Keeps ids unique; with duplicates, FindDeckById would return only the first match.
			if (FindDeckById(newDeck.Id) != null)
			{
				throw new DeckIdCollisionException(@"Deck ID Collision! Id: [" + newDeck.Id + "]");
			}
			
			PlayerDeckCollection deckCollection = GetPlayerDeckCollection();
			deckCollection.Decks.Add(newDeck);
			AddAddedDeckDelta(newDeck);
			
			IsDeckCollectionDirty = true;
		}

		public void MarkDeckAsModified(string modifiedDeckId)
		{
			PlayerDeck modifiedDeck = FindDeckById(modifiedDeckId);
			// An unknown id is ignored and leaves the dirty flag as it was.
			if (modifiedDeck != null)
			{
				AddModifiedDeckDelta(modifiedDeck);
				IsDeckCollectionDirty = true;
			}
		}

		/// <summary>
		/// Each delta helper appends to the cached delta collection and rewrites the whole delta
		/// file straight away.
		/// </summary>
		void AddAddedDeckDelta(PlayerDeck newDeck)
		{
			DecksDeltaHolder.GetLocalPlayerDeckDeltas().Decks.Add(newDeck.Clone());
			DeltaPersister.Write(DecksDeltaHolder.GetLocalPlayerDeckDeltas());
		}

		void AddDeletedDeckDelta(string deletedDeckId)
		{
			// A deletion is recorded as a PlayerDeck that has only its id set.
			PlayerDeck deck = new PlayerDeck
			                  {
				                  Id = deletedDeckId
			                  };
			DecksDeltaHolder.GetLocalPlayerDeckDeltas().Decks.Add(deck);
			DeltaPersister.Write(DecksDeltaHolder.GetLocalPlayerDeckDeltas());
		}

		void AddModifiedDeckDelta(PlayerDeck modifiedDeck)
		{
			DecksDeltaHolder.GetLocalPlayerDeckDeltas().Decks.Add(modifiedDeck.Clone());
			DeltaPersister.Write(DecksDeltaHolder.GetLocalPlayerDeckDeltas());
		}
	}
}
