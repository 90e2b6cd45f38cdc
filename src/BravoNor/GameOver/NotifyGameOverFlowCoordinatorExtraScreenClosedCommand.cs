/*
 * Passes an "extra screen closed" notice to the injected game-over flow coordinator, so the caller
 * does not need its own reference to the coordinator.
 */
using BravoNor.Application;

namespace BravoNor.GameOver
{
    public class NotifyGameOverFlowCoordinatorExtraScreenClosedCommand : HeroesCommand
    {
        [Inject] public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void Execute()
        {
            GameOverFlowCoordinator.HandleExtraScreenClosed();
        }
    }
}
