/*
 * Decides whether to overlay a warning screen before play with a recipe deck, and shows it at most
 * a fixed number of times per user. Execute retains the command and asks ShouldShow. It then
 * either completes at once, or tags and saves the seen count and overlays a blocking screen whose
 * context calls back into Complete. Complete releases the command and fires the injected config's
 * callback, so the caller continues whether or not the screen appeared.
 */
using strange.extensions.command.impl;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Decks;
using BravoNor.Inventory;
using BravoNor.Identity;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using UnityEngine;

namespace BravoNor.DeckRecipes
{
	public class ShowDeckRecipeWarningScreenIfNecessaryCommand : Command
	{
		/// <summary>
		/// Cap on showings: ShouldShow compares the saved count against it, and Execute derives the
		/// remaining count from it.
		/// </summary>
		public const int NUM_TIMES_TO_SHOW = 3;

		[Inject] public ShowDeckRecipeWarningScreenConfig ShowDeckRecipeWarningScreenConfig { private get; set; }
		[Inject] public PrefabListLoadableScreenWithContext Screen { private get; set; }
		[Inject] public ScreenLoader ScreenLoader { private get; set; }
		[Inject] public UserService UserService { private get; set; }
		[Inject] public PreGamePlayerSelectionModel PreGamePlayerSelectionModel { private get; set; }
		[Inject] public PlayerDeckProvider PlayerDeckProvider { private get; set; }
		[Inject] public RecipeDeckAssociator RecipeDeckAssociator { private get; set; }
		[Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
		[Inject] public DeckRecipeProvider DeckRecipeProvider { private get; set; }

		public override void Execute ()
		{
			// Keeps the command alive past Execute. Every path must reach Complete, either
			// directly below or through the screen context's OnComplete, or the release and
			// callback never happen.
			Retain();

			bool shouldShow = ShouldShow();

			if ( !shouldShow )
            {
				Complete();
				return;
            }

			// Increment the value
			UserService.Tag(UserTag.DeckRecipeWarningSeenCount, 1);
			UserService.Save();

			// Read back after the save, so the remaining count includes this showing: if the tag
			// reads 1 here, 3 - 1 gives 2 more showings.
			int currentValue = UserService.GetTagValue(UserTag.DeckRecipeWarningSeenCount);
			int numTimesLeftToShow = NUM_TIMES_TO_SHOW - currentValue;

			// Prepare the screen to show
			Screen.PrefabPaths.Add("Prefabs/UI/DeckRecipeWarningScreen");
			Screen.ScreenConfig = new ScreenConfig{ UseFade = false, HudConfig = UI.TopHudConfig.HiddenConfig };
			Screen.Context = new DeckRecipeWarningScreenContext
			{
				OnComplete = this.Complete,
				WillShowThisManyMoreTimes = numTimesLeftToShow
			};
			Screen.Name = "RecipeWarningScreen";

			// Actually show it
			ScreenLoader.OverlayScreenBlocking(Screen);
		}

		/// <summary>
		/// Any failed check returns false: not a recipe deck, count already at or above the cap, no
		/// associated recipe id, recipe not found, or nothing in the recipe left unowned by the
		/// local inventory.
		/// </summary>
		bool ShouldShow()
        {
			// Should not show if not selecting a recipe deck
			bool isRecipeDeck = PlayerDeckProvider.IsRecipeDeck(PreGamePlayerSelectionModel.DeckId);
			if ( !isRecipeDeck )
            {
				return false;
            }

			// Should not show if already shown 3 times
			int showValue = UserService.GetTagValue(UserTag.DeckRecipeWarningSeenCount);
			if ( showValue >= NUM_TIMES_TO_SHOW )
			{
				return false;
			}

			string recipeId = RecipeDeckAssociator.GetRecipeAssociatedWithDeck(PreGamePlayerSelectionModel.DeckId);
			if ( string.IsNullOrEmpty(recipeId) )
            {
				return false;
            }
			DeckRecipeDefinition recipe = DeckRecipeProvider.TryFindDeckRecipe(recipeId);
			if ( recipe == null )
            {
				return false;
            }

			var shownRecipeInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
			var ownershipData = DeckRecipeOwnershipCalculator.CalculateRecipeOwnership(shownRecipeInventory.Cards, recipe);

			// Should not show if recipe is fully owned
			if ( ownershipData.TotalUnownedCardCount <= 0 )
			{
				return false;
			}

			return true;
		}

		void Complete()
        {
			Release();
			ShowDeckRecipeWarningScreenConfig.OnComplete?.Invoke();
		}
	}
}
