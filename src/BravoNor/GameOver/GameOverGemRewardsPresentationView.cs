/*
 * Gem reward row for the game-over rewards screen. The view only supplies its controller. The
 * controller is needed only when the context's rewards hold more than zero gems, and it labels
 * them with a plus sign; for example, 25 gems gives "+25".
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.GameOver {
    public class GameOverGemRewardsPresentationView: GameOverRewardsBasePresentationView {
        public GameOverGemRewardsPresentationView(): base() { }

        public override GameOverRewardPresentationController CreateController() {
            return new GameOverGemRewardsPresentationController();
        }
    }

    public class GameOverGemRewardsPresentationController: GameOverRewardsBasePresentationController {
        public GameOverGemRewardsPresentationController(): base() { }

        public override bool IsNeeded(GameOverRewardsViewContext context) {
            return context.Rewards.Gems > 0;
        }

        protected override string GetRewardLabelText() {
            return string.Format("+{0}", Context.Rewards.Gems);
        }
    }

}
