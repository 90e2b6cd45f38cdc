/*
 * Shows the spark reward step only when the rewards hold more than zero sparks, labelled with a
 * plus sign (7 sparks gives "+7").
 */
namespace BravoNor.GameOver
{
    public class GameOverSparkRewardsPresentationController : GameOverRewardsBasePresentationController
    {
        public override bool IsNeeded(GameOverRewardsViewContext context)
        {
            return context.Rewards.Sparks > 0;
        }

        protected override string GetRewardLabelText()
        {
            return string.Format("+{0}", Context.Rewards.Sparks);
        }
    }
}
