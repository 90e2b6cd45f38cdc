/*
 * Shows the landing screen on an emptied screen stack, first copying a completed plant FTUE from
 * progression into persisted local data. Execute configures the injected screen object in place:
 * it sets the stinger-event flag, the start signal, the name, and a config with a non-interactable
 * top HUD and landing presence. PopAllAndShow then replaces every earlier screen with it. Store
 * content is requested and the funnel event completed only after the show call.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Engine.Data;
using BravoNor.LocalDataStore;
using BravoNor.Progression;
using BravoNor.StingerEvent;
using BravoNor.Store;

namespace BravoNor.LandingScreen
{
	public class ShowLandingScreenCommand : HeroesCommand
	{
		
		// Injected values
		[Inject] public ScreenLoader ScreenLoader { private get; set; }
		[Inject] public LandingScreenPrefabListLoadableScreen Screen { private get; set; }
		[Inject] public LandingScreenStartSignal StartSignal { private get; set; }
		[Inject] public FunnelProgressTracker FunnelProgressTracker { private get; set; }
		[Inject] public ProgressionUtility ProgressionUtility { private get; set; }
		[Inject] public LocalDataProvider LocalDataProvider { private get; set; }
		[Inject] public RequestStoreContentSignal RequestStoreContentSignal { private get; set; }
		[Inject] public IStingerEventUtils StingerEventUtils { private get; set; }

		public ShowLandingScreenCommand()
		{
		}

		public override void Execute()
		{
			PersistFtueCompletionState();
			Screen.IsStingerEvent = StingerEventUtils.IsStingerEventActive();
			Screen.StartSignal = StartSignal;
			Screen.Name = "LandingScreen";
			Screen.ScreenConfig = new ScreenConfig
				{
					HudConfig = LandingScreenEventManager.NonInteractableTopHudConfig,
					Presence = Social.HeroesPresenceKey.LandingScreen
				};
			ScreenLoader.PopAllAndShow(Screen);

			RequestStoreContentSignal.Dispatch();
			FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.LandingScreenAppears);
		}

		private void PersistFtueCompletionState()
		{
			// Writes only on the first transition. Once the local flag is true the disk write is
			// skipped, and nothing here sets the flag back to false.
			bool shouldPersistFtueCompletion = ProgressionUtility.HasCompletedPlantFtue() && !LocalDataProvider.GetLocalData().HasCompletedFtue;

			if (shouldPersistFtueCompletion) {
				LocalDataProvider.GetLocalData().HasCompletedFtue = true;
				LocalDataProvider.PersistLocalData();
			}
		}
	}
}
