/*
 * Resolves the DeckData for the deck id in the player selection data, stores it in
 * ConfigurableDeckDataService, and hands it to whichever processor DeckProcessorDecider returns.
 * Built-in decks come from DeckDataService. When that throws MissingDeckException, the id is
 * treated as a player deck: the deck is first rebuilt from any associated recipe and then
 * converted to DeckData. A debug option can replace the superpower overrides before the deck is
 * stored.
 */
using BravoNor.Application;
using BravoNor.Cheats;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.DeckRecipes;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;

namespace BravoNor.HeroSelect
{
	public class FinalizeDeckSelectionCommand : HeroesCommand
	{
		/// <summary>
		/// Card id written into every superpower override slot when the hacked-superpower debug
		/// option is on.
		/// </summary>
		private const int CHEAT_CARD_ID = 278;

		[Inject]
		public DeckProcessorDecider DeckProcessor
		{
			private get;
			set;
		}

		[Inject]
		public GameConfig GameConfig
		{
			private get;
			set;
		}

		[Inject]
		public ConfigurableDeckDataService ConfigurableDeckDataService
		{
			private get;
			set;
		}

		[Inject]
		public DeckDataService DeckDataService
		{
			private get;
			set;
		}

		[Inject]
		public PlayerDeckProvider PlayerDeckProvider
		{
			private get;
			set;
		}

		[Inject]
		public DeckListConverter DeckListConverter
		{
			private get;
			set;
		}

		[Inject]
		public DebugConfig CheatsConfig
		{
			private get;
			set;
		}

		[Inject]
		public RecipeDeckBuilder RecipeDeckBuilder
		{
			private get;
			set;
		}

		[Inject]
		public RecipeDeckAssociator RecipeDeckAssociator
		{
			private get;
			set;
		}

		[Inject]
		public ChannelLogger ChannelLogger
		{
			private get;
			set;
		}

		public override void Execute()
		{
			string deckId = GameConfig.PlayerSelectionData.DeckId;
			DeckData data;
			try
			{
				data = DeckDataService.GetDeck(deckId);
			}
			catch (MissingDeckException)
			{
				// Runs before the player deck lookup below. It does nothing for an id that has no
				// associated recipe, whether the recipe id is null or empty.
				UpdateRecipeDeck(deckId);
				data = GetDataFromCustomDeck(deckId);
			}
			if (CheatsConfig.UseHackedSuperpowerCards)
			{
				data.SuperpowerOverrideCardIds.Clear();
				// Whatever the list held before, it ends with exactly four entries, all equal to
				// the cheat card id.
				for (int i = 0; i < 4; i++)
				{
					data.SuperpowerOverrideCardIds.Add(CHEAT_CARD_ID);
				}
			}
			ConfigurableDeckDataService.SetDeck(deckId, data);
			ProcessDeck(data);
		}

		private DeckData GetDataFromCustomDeck(string deckId)
		{
			PlayerDeck playerDeck = PlayerDeckProvider.FindDeckById(deckId);
			return DeckListConverter.ConvertToDeckData(playerDeck);
		}

		private void ProcessDeck(DeckData deckData)
		{
			DeckProcessor.Decide().ProcessDeck(deckData);
		}

		private void UpdateRecipeDeck(string deckId)
		{
			string recipeAssociatedWithDeck = RecipeDeckAssociator.GetRecipeAssociatedWithDeck(deckId);
			if (!string.IsNullOrEmpty(recipeAssociatedWithDeck))
			{
				ChannelLogger.LogVerbose("DECK_EDITOR", $"Autobuilding deck for recipe: {recipeAssociatedWithDeck}");
				RecipeDeckBuilder.BuildAndAssociateDeck(recipeAssociatedWithDeck);
			}
		}
	}
}
