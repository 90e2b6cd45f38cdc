/*
 * Clears the shared GameConfig's game-in-progress flag, reversing SetGameToInProgressCommand.
 */
using BravoNor.Application;

namespace BravoNor.Game
{
    public class SetGameToNotInProgressCommand : HeroesCommand
    {

        [Inject]
        public GameConfig GameConfig { private get; set; }

        public override void Execute()
        {
            GameConfig.IsGameInProgress = false;
        }
    }
}
