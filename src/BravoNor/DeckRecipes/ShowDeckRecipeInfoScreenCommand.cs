/*
 * Opens the recipe info screen as an overlay and reports a UI telemetry event for it. The injected
 * screen gets the context, a name, its prefab path and a fading configuration. In that
 * configuration the top HUD is hidden except for the gem count and takes no input. For telemetry,
 * the recipe is looked up by the context's id so the event can be tagged with the hero's faction.
 */
using BravoNor.Common;
using BravoNor.UI;
using BravoNor.Social;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Game;

namespace BravoNor.DeckRecipes
{
    public class ShowDeckRecipeInfoScreenCommand : strange.extensions.command.impl.Command
    {
        [Inject] public DeckRecipeInfoScreenContext                 Context                     { private get; set; }
        [Inject] public PrefabListLoadableScreenWithContext         Screen                      { private get; set; }
        [Inject] public ScreenLoader                                ScreenLoader                { private get; set; }
        [Inject] public UIBehaviorEntrySourceDecider                UIBehaviorEntrySourceDecider{ private get; set; }
        [Inject] public ReportUIBehaviorTelemetrySignal             ReportUIBehaviorTelemetrySignal { private get; set; }
        [Inject] public DeckRecipeProvider DeckRecipeProvider { private get; set; }

        public override void Execute()
        {
            Screen.Context = Context;
            Screen.Name = "RecipeInfoScreen";
            Screen.PrefabPaths.Add("Prefabs/UI/RecipeInfoScreen");

            TopHudConfig hudConfig = TopHudConfig.CloneHudConfig(TopHudConfig.HiddenConfig);
            hudConfig.ShowGemCount = true;
            hudConfig.DisallowInteraction = true;
            Screen.ScreenConfig = new ScreenConfig()
            {
                UseFade = true,
                HudConfig = hudConfig,
                Presence = HeroesPresenceKey.Collection
            };

            // Telemetry is reported right after the async overlay request, not after the screen
            // has finished loading.
            ScreenLoader.OverlayScreenAsync(Screen);
            ReportTelemetryEvent();
        }

        public void ReportTelemetryEvent()
        {
            DeckRecipeDefinition recipe = DeckRecipeProvider.TryFindDeckRecipe(Context.DeckRecipeId);
            // An unknown recipe id falls back to the Zombies faction rather than failing.
            FactionType faction = recipe != null ? recipe.Hero.Faction : FactionType.Zombies;
            // Subtype2 carries the raw recipe id even when no recipe matched.
            CopernicusUIBehaviorEvent newEvent = new CopernicusUIBehaviorEvent
            {
                Type = UIBehaviorType.DeckRecipe,
                EntrySource = UIBehaviorEntrySourceDecider.GetEntrySource(),
                Subtype = faction.ToString(),
                Subtype2 = Context.DeckRecipeId
            };
            ReportUIBehaviorTelemetrySignal.Dispatch(newEvent);
        }
    }
}
