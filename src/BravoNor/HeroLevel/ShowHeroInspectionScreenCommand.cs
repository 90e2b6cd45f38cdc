/*
 * Opens the hero inspection screen as an overlay for the injected hero id. Execute fills a context
 * with the id, the localized hero name and the hero config. It then sets the screen's name, prefab
 * path, and fade with a top HUD that disallows interaction, and hands the screen to the loader.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Game;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.injector.api;

namespace BravoNor.HeroLevel
{
    /// <summary>
    /// Data handed to the inspection screen through Screen.Context.
    /// </summary>
    public class HeroInspectionContext
    {
        public string HeroId;
        public string HeroName;
        public HeroConfig HeroConfig;
    }
    
    public class ShowHeroInspectionScreenCommand : HeroesCommand
    {
        [Inject]
        public string HeroId { private get; set; }
        [Inject]
        public PrefabListLoadableScreenWithContext Screen  { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        public override void Execute()
        {
            Screen.Context = new HeroInspectionContext
            {
            	HeroId = HeroId,
            	HeroName = LocalizationMapper.TranslateString(HeroTextConstants.GetNameLocKey(HeroId)),
                HeroConfig = HeroDataService.GetHero(HeroId),
            };
            Screen.Name = "HeroInspection";
            // Appends to the screen's existing path list rather than replacing it.
            Screen.PrefabPaths.Add("Prefabs/UI/HeroInspectionScreen");
            Screen.ScreenConfig = new ScreenConfig
            {
                HudConfig = new TopHudConfig {DisallowInteraction = true},
                UseFade = true,
            };
            // Called last so the loader receives the fully configured screen.
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }
}
