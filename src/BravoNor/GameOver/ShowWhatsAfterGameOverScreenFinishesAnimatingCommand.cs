using BravoNor.Application;

namespace BravoNor.GameOver
{
	/// <summary>
	/// The won or lost screen is done; the game over flow goes on to the rewards.
	/// </summary>
	public class ShowWhatsAfterGameOverScreenFinishesAnimatingCommand : HeroesCommand
	{
		[Inject]
		public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

		public override void Execute()
		{
			GameOverFlowCoordinator.GameOverScreenFinishedAnimating();
		}
	}
}
