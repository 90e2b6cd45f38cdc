/*
 * Switches the match type to a PvE test match, then adds the automated game player prefab to a
 * named screen and gives it to the screen loader to replace the current screen. The match type is
 * set before the load begins.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.PVE;

namespace BravoNor.Cheats.Automation
{
    public class ShowAutomatedGameCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        public override void Execute()
        {
            MatchType.SetToPveMatch(PveMode.Test);
            Screen.PrefabPaths.Add("Prefabs/UI/Cheats/AutomatedGamePlayer");
            Screen.Name = "AutomatedGamePlayer";
            ScreenLoader.ReplaceScreenAndMaintainAsync(Screen);
        }
    }
}
