/*
 * Presentation view whose factory method returns a new spark rewards presentation controller on
 * each call.
 */
namespace BravoNor.GameOver
{
    public class GameOverSparkRewardsPresentationView : GameOverRewardsBasePresentationView
    {
        public override GameOverRewardPresentationController CreateController()
        {
            return new GameOverSparkRewardsPresentationController();
        }
    }
}
