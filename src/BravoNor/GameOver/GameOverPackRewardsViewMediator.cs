/*
 * Connects GameOverPackRewardsView to the RewardsCoordinator. A continue tap starts the view's
 * outro, and the view's completion tells the coordinator that the packs have been shown. Each
 * handler removes its own listener before acting, so extra taps do not replay the outro and
 * completion reaches the coordinator only once. OnRemove detaches both listeners when the mediator
 * is torn down.
 */
using BravoNor.Common;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver {
    public class GameOverPackRewardsViewMediator: Mediator {
        public GameOverPackRewardsViewMediator(): base() { }

        [Inject] public GameOverPackRewardsView View { private get; set; }
        [Inject] public RewardsCoordinator Coordinator { private get; set; }

        public override void OnRegister() {
            View.ContinueTappedSignal.AddListener(HandleContinueTapped);
            View.CompleteSignal.AddListener(HandleViewComplete);
        }

        public override void OnRemove() {
            View.ContinueTappedSignal.RemoveListener(HandleContinueTapped);
            View.CompleteSignal.RemoveListener(HandleViewComplete);
        }

        private void HandleContinueTapped() {
            View.ContinueTappedSignal.RemoveListener(HandleContinueTapped);
            View.PlayOuttro();
        }

        private void HandleViewComplete() {
            View.CompleteSignal.RemoveListener(HandleViewComplete);
            Coordinator.HandleShowingPacksComplete();
        }
    }
}
