/*
 * Gathers the player's unopened booster packs and flags the cards in the non-local ones as new. It
 * then turns every pack to open into screen data with deck recipe progressions and dispatches a
 * signal that shows the pack-opening screen, with the overlay choice taken from the injected
 * config.
 */
using LoggingChannels = BravoNor.Engine.LogChannels;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.DeckRecipes;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.Purchasing;

namespace BravoNor.PackOpening
{
	public class InitializePackOpeningSceneFromPlayerInventoryCommand : HeroesCommand
	{
		[Inject]
		public InitializePackOpeningSceneFromPlayerInventoryConfig Config { private get; set; }

		[Inject]
		public UnopenedPacksService UnopenedPacksService { private get; set; }

		[Inject]
		public PackDataConverter PackConverter { private get; set; }

		[Inject]
		public DeckRecipeProgressGenerator DeckRecipeProgressGenerator { private get; set; }

		[Inject]
		public ShowPackOpeningScreenSignal ShowPackOpeningScreenSignal{ private get; set; }

		[Inject]
		public MarkCardsInUnopenedBoosterPacksAsNewSignal MarkCardsInUnopenedBoosterPacksAsNewSignal { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		public override void Execute()
		{
			ChannelLogger.LogDebug (LoggingChannels.MTX, "[InitializePackOpeningSceneFromPlayerInventoryCommand] Execute");
			IList<UnopenedBoosterPack> nonLocalPacks = this.UnopenedPacksService.GetNonLocalPacksToOpen();
			// Marking uses only the non-local set and runs before any screen data is built, while
			// the screen itself is fed by GetPacksToOpen below.
			MarkCardsInUnopenedBoosterPacksAsNewSignal.Dispatch(nonLocalPacks);

			IList<UnopenedBoosterPack> packs = this.UnopenedPacksService.GetPacksToOpen();
			List<PackOpeningScreenConfig.PackAndRewards> packsData = this.PackConverter.ConvertUnopenedBoosterPacks(packs);

			PackOpeningScreenConfig config = new PackOpeningScreenConfig()
			{
				Packs = packsData,
				
				ShowAsOverlay = Config.ShowAsOverlay
			};
			// Progressions come from the same pack list the converter used, so the rewards and the
			// recipe progress describe the same packs.
			config.RecipeProgressions = DeckRecipeProgressGenerator.GenerateProgressionsFromUnopenedBoosterPacks(packs);

			ShowPackOpeningScreenSignal.Dispatch(config);
		}
	}
}
