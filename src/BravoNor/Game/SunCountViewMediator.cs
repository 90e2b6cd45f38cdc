/*
 * Mediator that registers its SunCountViewComponent in the non-entity view map under the view's
 * ViewId. When the view's GameObject is active in the hierarchy, it also creates the view's
 * sun-dropper child under the context root and listens for failed card plays. On a failure caused
 * by insufficient sun, only the counter belonging to the player who played the card shows the
 * could-not-afford animation. OnRemove mirrors this: for an active view it stops listening and
 * destroys the child objects.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Game
{
    public class SunCountViewMediator : NotifyUiMediator
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject RootView { private get; set; }

        [Inject]
        public SunCountViewComponent SunView { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public ObjectLifecycleManager Murderer { private get; set; }

        [Inject]
        public NonEntityViewMapper ViewMap { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public FailReasonModel FailReasonModel { private get; set; }

        [Inject]
        public FailedToPlayCardSignal FailSignal { private get; set; }

        protected override void OnEnter()
        {
            SunView.DoIntro();
        }

        public override void OnRegister()
        {
            // Registration happens before the active check, so even an inactive counter can be
            // found through the view map.
            ViewMap.AddViewObject(SunView.ViewId, SunView);

            // An inactive view skips base registration, child creation and the listener. OnRemove
            // makes the same check, so it undoes only what was set up here.
            if (!this.SunView.gameObject.gameObject.activeInHierarchy)
            {
                return;
            }

            base.OnRegister();

            // child objects of the card are managed via code
            this.SunView.CreateChildren(this.ResourceInstantiator, this.RootView);

            FailSignal.AddListener(HandleCouldNotGetYourShipOut);
        }

        private void HandleCouldNotGetYourShipOut(int cardId)
        {
            var failures = FailReasonModel.FailureReasons;
            // Failure reasons other than insufficient sun leave the counter unchanged.
            if (failures.Contains(BravoNor.Engine.ServiceFailure.InsufficientSun))
            {
                // The ally counter reacts to the local player's cards and the opponent counter to
                // all other cards. For example, an opponent card rejected for lack of sun animates
                // only OpponentSunCounter.
                var isAlly = GameModel.IsLocalPlayersCard(cardId);
                if ((isAlly && SunView.ViewId == NonEntityViewId.AllySunCounter) ||
                    (!isAlly && SunView.ViewId == NonEntityViewId.OpponentSunCounter))
                {
                    // we are the player who played the card
                    this.SunView.ShowCouldNotAffordToPlayCard();   
                }
            }
        }

        public override void OnRemove()
        {
            if (!this.SunView.gameObject.gameObject.activeInHierarchy)
            {
                return;
            }

            base.OnRemove();
            // Removing the listener before destroying the children means no failure callback can
            // reach a half-torn-down view.
            FailSignal.RemoveListener(HandleCouldNotGetYourShipOut);

            // child objects of the card are managed via code
            this.SunView.DestroyChildren(this.Murderer);
        }
    }
}
