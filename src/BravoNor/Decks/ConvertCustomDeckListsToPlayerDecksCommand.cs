namespace BravoNor.Decks
{
	using System.Text.RegularExpressions;
	using Application;
	using Core.Utilities;
	using Engine;
	using Engine.Data;
	using Game;
	using strange.extensions.injector.api;
	using Utilities;

	/// <summary>
	/// One-time migration of per-hero old-style deck lists into player decks, after which the old
	/// lists are cleared.
	/// </summary>
	public class ConvertCustomDeckListsToPlayerDecksCommand : TimedCommand
	{
		const string DECK_NAME_POSTFIX = "'s Picks";

		[Inject]
		public CustomDeckListProvider CustomDeckListProvider { private get; set; }

		[Inject]
		public PlayerDeckProvider PlayerDeckProvider { private get; set; }

		[Inject]
		public DeckListConverter DeckListConverter { private get; set; }

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		protected override void OnExecute()
		{
			CustomDeckListCollection allDeckLists = CustomDeckListProvider.GetAllDeckLists();

			// CustomDecks maps hero id to that hero's list of old decks; a null list is skipped.
			foreach (var customDeckListEntry in allDeckLists.CustomDecks)
			{
				string heroId = customDeckListEntry.Key;
				var deckList = customDeckListEntry.Value;

				// convert every single deck
				if (deckList != null)
				{
					foreach (var customDeckList in deckList)
					{
						ConvertDeck(heroId, customDeckList);
					}
				}
			}

			// only perform a final persist and clear hero deck lists if we actually had something to convert
			if (allDeckLists.CustomDecks.Count > 0)
			{
				PlayerDeckProvider.PersistChanges();
				CustomDeckListProvider.ClearAllDecksAndPersist();
			}
		}
		
		/// <summary>
		/// Starts from a fresh custom deck so it gets a new id and unique default name, then copies
		/// over name, theme and cards.
		/// </summary>
		private void ConvertDeck(string heroId, CustomDeckList customDeckList)
		{
			PlayerDeck playerDeckFromOldStyleIds = DeckListConverter.ConvertToPlayerDeck(customDeckList, heroId);

			// create a new deck with default values
			PlayerDeck newCustomDeck = PlayerDeckProvider.CreateNewCustomDeck(heroId);

			// check for ODD and CRUSTY default names, and get outta there

			if (IsOldCustomDeckDefaultName(heroId, playerDeckFromOldStyleIds.Name) == false)
			{
				newCustomDeck.Name = playerDeckFromOldStyleIds.Name;
			}

			// keep their custom theme
			newCustomDeck.Theme = playerDeckFromOldStyleIds.Theme;

			// replace all of the cards, leave everything else default
			newCustomDeck.Cards.AddRange(playerDeckFromOldStyleIds.Cards);

			PlayerDeckProvider.MarkDeckAsModified(newCustomDeck.Id);
		}
		
		private string GetOldAndCrustyDefaultDeckName(string heroId)
		{
			return LocalizationMapper.TranslateString(HeroTextConstants.GetNameLocKey(heroId)) + DECK_NAME_POSTFIX;
		}
		
		/// <summary>
		/// Old default names are "Team_" plus digits, blank or whitespace only, or the localized
		/// hero name plus "'s Picks"; these are replaced by the new default name.
		/// </summary>
		public bool IsOldCustomDeckDefaultName(string heroId, string deckName)
		{
			if (Regex.IsMatch(deckName, @"^Team_\d+$"))
			{
				return true;
			}
			
			if (Regex.IsMatch(deckName, @"^\s*$"))
			{
				return true;
			}
			
			if (deckName == GetOldAndCrustyDefaultDeckName(heroId))
			{
				return true;
			}
			
			return false;
		}
	}
}
