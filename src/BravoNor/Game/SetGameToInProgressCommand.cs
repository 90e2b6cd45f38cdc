/*
 * Sets the shared GameConfig's game-in-progress flag to true; SetGameToNotInProgressCommand sets
 * it back to false.
 */
using BravoNor.Application;

namespace BravoNor.Game
{
    public class SetGameToInProgressCommand : HeroesCommand
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        public override void Execute()
        {
            GameConfig.IsGameInProgress = true;
        }
    }
}
