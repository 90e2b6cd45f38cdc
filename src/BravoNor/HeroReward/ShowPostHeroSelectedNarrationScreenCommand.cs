/*
 * Tells the game-over flow coordinator that the hero reward screen has been shown.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.GameOver;

namespace BravoNor.HeroReward
{
	public class ShowPostHeroSelectedNarrationScreenCommand : HeroesCommand
	{
		[Inject]
		public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

		public override void Execute()
		{
			GameOverFlowCoordinator.HeroRewardScreenShowed();
		}
	}
}
