/*
 * Puts the game config into stinger event mode before showing the headquarters. It sets the
 * faction to Plants, selects the default Plants deck and applies the stinger event progression. It
 * then configures the injected progression screen with the plant headquarters prefab, its name, a
 * visible top HUD and GamePve presence. Finally it replaces the current screen with it
 * asynchronously.
 */
namespace BravoNor.StingerEvent {

	using BravoNor.Application;
	using BravoNor.Common;
	using BravoNor.Decks;
	using BravoNor.Engine;
	using BravoNor.HeadQuarters;
	using BravoNor.Progression;
	using BravoNor.Game;
	using BravoNor.Social;
	using BravoNor.UI;
	
	using strange.extensions.signal.impl;

	public class ShowStingerEventHeadQuartersSignal : Signal {}

	public class ShowStingerEventHeadQuartersCommand : HeroesCommand {

		public const string STINGER_EVENT_PROGRESSIONS_SCREEN_NAME = "StingerEventProgression";

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public HeadQuartersViewLoadedSignal HeadQuartersViewLoadedSignal { private get; set; }

		[Inject]
		public SelectedDeckPersister SelectedDeckPersister { private get; set; }

		[Inject]
		public ProgressionUtility ProgressionUtility { private get; set; }

		[Inject]
		public ProgressionLoadableScreen Screen { private get; set; }

		[Inject]
		public GameConfig GameConfig { private get; set; }

		public override void Execute() {
			GameConfig.PlayerSelectionData.Faction = FactionType.Plants;
			SelectedDeckPersister.SelectDefaultDeck(FactionType.Plants);
			ProgressionUtility.SetGameConfigWithStingerEventProgression();
			Screen.PrefabPaths.Add("Prefabs/UI/PlantInHeadquartersScreen");
			// Assigning HeadQuartersViewLoadedSignal as OnVisibleSignal lets that signal's
			// listeners run when the loaded screen becomes visible.
			Screen.OnVisibleSignal = HeadQuartersViewLoadedSignal;
			Screen.Name = ShowStingerEventHeadQuartersCommand.STINGER_EVENT_PROGRESSIONS_SCREEN_NAME;
			Screen.ScreenConfig = GetScreenConfig();
			Screen.EnableTouchScript = true;
			ScreenLoader.ReplaceScreenAndMaintainAsync(Screen);
		}

		/// <summary>
		/// A new config is built on each call, so changes to it don't carry over between screens.
		/// </summary>
		ScreenConfig GetScreenConfig() {
			return new ScreenConfig() {
				HudConfig = TopHudConfig.VisibleConfig,
				Presence = HeroesPresenceKey.GamePve
			};
		}
	}
}
