/*
 * Fills the injected loadable screen with the hero picker prefab path, a fade, a hidden HUD, a
 * name and the faction, then overlays it asynchronously. The faction reaches the view when
 * SelectHeroForNewDeckLoadableScreen handles the instantiated prefab.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;


namespace BravoNor.UI
{
    public class ShowSelectHeroForNewDeckScreenCommand : HeroesCommand
    {
        [Inject]
        public FactionType FactionType { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public SelectHeroForNewDeckLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.PrefabPaths.Add("Prefabs/UI/SelectHeroForNewDeckScreen");
            Screen.ScreenConfig.UseFade = true;
            Screen.ScreenConfig.HudConfig = TopHudConfig.HiddenConfig;
            Screen.Name = "SelectHeroForNewDeck";

            Screen.FactionType = FactionType;
        
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }
}
