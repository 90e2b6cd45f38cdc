/*
 * Presents a card reward: it is needed only when the rewards contain a card, and its label reads
 * "x1".
 */
namespace BravoNor.GameOver
{
	public class GameOverCardRewardsPresentationController : GameOverRewardsBasePresentationController
	{
		public override bool IsNeeded(GameOverRewardsViewContext context)
		{
			return context.Rewards.HasCard();
		}

		protected override string GetRewardLabelText()
		{
			return "x1";
		}
	}
}
