/*
 * The signal carries a PackOpeningScreenConfig. The command that is injected with that config
 * records when new cards were last received and fills in the injected loadable screen. It then
 * loads that screen either over the current one or in its place. Last, it dispatches the signal
 * that marks all unopened packs as opened. The timestamp is saved before the screen load begins,
 * and the mark-opened signal is dispatched only after the load has been requested.
 */
using strange.extensions.signal.impl;
using strange.extensions.command.impl;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Social;
using BravoNor.UI;
using BravoNor.LocalDataStore;

namespace BravoNor.PackOpening
{
    public class ShowPackOpeningScreenSignal : Signal<PackOpeningScreenConfig>
    {
    }

	public class ShowPackOpeningScreenCommand : HeroesCommand
	{
		[Inject]
		public PackOpeningScreenConfig Config { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public LocalDataProvider LocalDataProvider{ private get; set; }

		[Inject]
		public MarkAllUnopenedPacksAsOpenedSignal MarkAllUnopenedPacksAsOpenedSignal { private get; set; }

		[Inject]
		public PrefabListLoadableScreenWithContext FatStacksScreen { private get; set; }

		public override void Execute()
		{			
			UpdateLastReceivedNewCardsDate();

			SetupFatStacksPackOpeningScreen();

			ShowScreen(FatStacksScreen);

			// This runs right after the async load is requested, not after the screen has finished
			// showing.
			MarkAllUnopenedPacksAsOpenedSignal.Dispatch();
		}

		private void UpdateLastReceivedNewCardsDate()
		{
			// UTC is stored so the value does not depend on the device's time zone, and it is
			// persisted at once.
			LocalDataProvider.GetLocalData().LastReceivedNewCards = System.DateTime.UtcNow;
			LocalDataProvider.PersistLocalData();
		}

		private void SetupFatStacksPackOpeningScreen()
		{
			FatStacksScreen.PrefabPaths.Add("Prefabs/UI/PackOpeningFatStacksScreen");
			FatStacksScreen.Context = new PackOpeningFatStacksContext
			{
				Presentation = Config
			};
			FatStacksScreen.Name = "PackOpeningScreen";
			FatStacksScreen.ScreenConfig = new ScreenConfig
			{
				HudConfig = TopHudConfig.HiddenConfig,
				UseFade = !Config.ShowAsOverlay,
				Presence = HeroesPresenceKey.OpeningPacks
			};
			FatStacksScreen.WaitsForView = true;
		}

		private void ShowScreen(LoadableScreen screen)
		{
			if (Config.ShowAsOverlay)
			{
				// In overlay mode the current screen is kept under the new one. Otherwise the new
				// screen replaces it.
				ScreenLoader.ReplaceScreenAndMaintainAsync(screen);
			}
			else
			{
				ScreenLoader.ReplaceScreenAsync(screen);
			}
		}
	}
}
