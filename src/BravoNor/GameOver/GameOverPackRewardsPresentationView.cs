/*
 * Pack reward row for the game-over rewards screen. SetPackImage writes the same sprite to both
 * the main image and the overlay image, skipping whichever reference is unassigned. The view
 * creates a controller that is needed only when the rewards include a pack, and that controller
 * always labels the row "x1".
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.GameOver {
    public class GameOverPackRewardsPresentationView: GameOverRewardsBasePresentationView {
        public Image PackImage;
        public Image PackOverlayImage;

        public GameOverPackRewardsPresentationView(): base() { }

        public void SetPackImage(Sprite packSprite) {
            if (PackImage != null) {
                PackImage.sprite = packSprite;
            }

            if (PackOverlayImage != null) {
                PackOverlayImage.sprite = packSprite;
            }
        }

        public override GameOverRewardPresentationController CreateController() {
            return new GameOverPackRewardsPresentationController();
        }
    }

    public class GameOverPackRewardsPresentationController: GameOverRewardsBasePresentationController {
        public GameOverPackRewardsPresentationController(): base() { }

        public override bool IsNeeded(GameOverRewardsViewContext context) {
            return context.Rewards.HasPack();
        }

        protected override string GetRewardLabelText() {
            return "x1";
        }
    }

}
