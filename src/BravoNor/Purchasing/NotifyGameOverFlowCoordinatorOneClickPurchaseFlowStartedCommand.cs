/*
 * When executed, calls the game-over flow coordinator's handler for a started one-click purchase
 * flow; it keeps no state.
 */
using BravoNor.Application;
using BravoNor.GameOver;

namespace BravoNor.Purchasing
{
    public class NotifyGameOverFlowCoordinatorOneClickPurchaseFlowStartedCommand : HeroesCommand
    {
        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void Execute()
        {
            GameOverFlowCoordinator.HandleOneClickPurchaseFlowStarted();
        }
    }
}
