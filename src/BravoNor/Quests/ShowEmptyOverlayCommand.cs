/*
 * Replaces the current screen, with a fade, by an empty overlay screen loaded from a single prefab
 * path.
 */
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Quests
{

    public class ShowEmptyOverlayCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }
        


        public override void Execute()
        {
            Screen.Name = "EmptyOverlay";
            Screen.ScreenConfig = new ScreenConfig { UseFade = true };
            // The path is appended to the injected screen's list.
            Screen.PrefabPaths.Add("Prefabs/UI/EmptyOverlay");
            ScreenLoader.ReplaceScreenAsync(Screen);
        }
    }
}
