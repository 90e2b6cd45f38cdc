/*
 * Ends pack opening. A caller-supplied OnComplete callback on the config takes over entirely;
 * without one, the screen named PackOpeningScreen is popped and the game-over coordinator is
 * notified.
 */
using BravoNor.Common;
using BravoNor.GameOver;
using BravoNor.Application;

namespace BravoNor.PackOpening
{
    public class PackOpeningFinishedCommand : HeroesCommand
    {
        [Inject]
        public PackOpeningScreenConfig Config { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void Execute()
        {
            if (Config.OnComplete != null)
            {
                Config.OnComplete.Invoke();
            }
            else
            {
                ScreenLoader.PopScreenByName("PackOpeningScreen");
                GameOverFlowCoordinator.HandlePackOpeningFinished();
            }
        }
    }
}
