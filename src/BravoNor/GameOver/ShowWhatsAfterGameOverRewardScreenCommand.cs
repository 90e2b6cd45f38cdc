using BravoNor.Application;

namespace BravoNor.GameOver
{
	/// <summary>
	/// Card rewarding is complete; the game over flow goes on past the reward screen.
	/// </summary>
	public class ShowWhatsAfterGameOverRewardScreenCommand : HeroesCommand
	{
		[Inject]
		public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

		public override void Execute()
		{
			GameOverFlowCoordinator.RewardScreenFinished();
		}
	}
}
