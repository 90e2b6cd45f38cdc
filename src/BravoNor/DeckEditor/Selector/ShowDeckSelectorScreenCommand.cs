/*
 * Signal carrying a selector context. Its command fills the injected loadable screen with the deck
 * selector prefab, the context and a screen config, then overlays it asynchronously.
 */
using BravoNor.Common;
using BravoNor.UI.FancyDeckSelector;
using BravoNor.Decks;
using strange.extensions.signal.impl;

namespace BravoNor.DeckEditor.Selector
{
	public class ShowDeckSelectorScreenSignal : Signal<FancyDeckSelectorScreenContext> {}

	public class ShowDeckSelectorScreenCommand : BravoNor.Application.HeroesCommand
	{
		[Inject]
		public FancyDeckSelectorScreenContext Context { private get; set; }
		
		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public ThrottleLookup ThrottleLookup { private get; set; }
		
		[Inject]
		public PrefabListLoadableScreenWithContext FancyScreen { private get; set; }

		public override void Execute()
		{
			FancyScreen.PrefabPaths.Add("Prefabs/UI/FancyDeckSelectorScreen");
			FancyScreen.Context = Context;
			// The context's FlippyTappy flag comes from the FancyDeckSelectorFlippyTappy feature
			// throttle at the moment the screen is shown.
			Context.FlippyTappy = ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.FancyDeckSelectorFlippyTappy);
			
			FancyScreen.Name = "DeckSelectorScreen";
			// The overlay fades in with the darker fade alpha and hides the top HUD.
			FancyScreen.ScreenConfig = new ScreenConfig
			{
				UseFade = true,
				FadeAlpha = ScreenConfig.DarkerFadeAlpha,
				HudConfig = BravoNor.UI.TopHudConfig.HiddenConfig
			};
			ScreenLoader.OverlayScreenAsync(FancyScreen);
		}
	}
}
