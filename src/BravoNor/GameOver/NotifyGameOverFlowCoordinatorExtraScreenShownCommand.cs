/*
 * Passes an "extra screen shown" notice to the injected game-over flow coordinator, so the caller
 * does not need its own reference to the coordinator.
 */
using BravoNor.Application;

namespace BravoNor.GameOver
{
    public class NotifyGameOverFlowCoordinatorExtraScreenShownCommand : HeroesCommand
    {
        [Inject] public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void Execute()
        {
            GameOverFlowCoordinator.HandleExtraScreenShown();
        }
    }
}
