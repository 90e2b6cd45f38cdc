/*
 * Returns the player to a screen after a PVE game. During first-time-user progression it builds a
 * fresh game screen and makes it the only screen on the stack. Otherwise it unwinds the stack to
 * the screen that PostPveGameScreenDecider names. If that screen is not on the stack, it falls
 * back to the headquarters of the player's faction.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.GameOver;
using BravoNor.Progression;
using BravoNor.Store;
using BravoNor.Utilities;

namespace BravoNor.Game
{
    public class ReplayPveGameCommand : HeroesCommand
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public PVEGameLoadableScreenBuilder ScreenBuilder { private get; set; }

        [Inject]
        public PostPveGameScreenDecider PostPveGameScreenDecider { private get; set; }

        [Inject]
        public ShowPlantHeadQuartersSignal ShowPlantHeadQuartersSignal { private get; set; }

        [Inject]
        public ShowZombieHeadQuartersSignal ShowZombieHeadQuartersSignal { private get; set; }

        public override void Execute()
        {
            // In the first-time-user flow the whole stack is replaced by a newly built game
            // screen, so no earlier screen is returned to.
            if (ProgressionUtility.InFtueProgression())
            {
                LoadableScreen screen = ScreenBuilder.BuildScreen();
                ScreenLoader.PopAllAndShow(screen);
            }
            else
            {
                try
                {
                    ScreenLoader.PopToScreen(PostPveGameScreenDecider.GetScreenName());
                }
                catch (ScreenNotFoundOnStackException)
                {
                    // This runs when the named screen is not on the stack. One screen is popped
                    // and the faction's headquarters is shown by signal. Any faction other than
                    // Plants goes to the zombie headquarters.
                    ScreenLoader.PopScreen();
                    if (GameConfig.PlayerSelectionData.Faction == Engine.FactionType.Plants)
                    {
                        ShowPlantHeadQuartersSignal.Dispatch();
                    }
                    else
                    {
                        ShowZombieHeadQuartersSignal.Dispatch();
                    }
                }
            }
        }
    }
}
