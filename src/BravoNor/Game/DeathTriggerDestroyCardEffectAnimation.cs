/*
 * Effect animation that removes a card destroyed by a death trigger. On start it finds the card's
 * view, dispatches the discard-from-play signal, listens for the frame leaving its die state and
 * starts the die animation. When that state is exited, it unregisters the listener, deletes the
 * card view and marks itself complete. CanYield always returns true.
 */
using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class DeathTriggerDestroyCardEffectAnimation : EffectAnimation, CardViewProvider
    {
        [Inject]
        public CardViewDeleter CardDeleter { private get; set; }

        [Inject]
        public DiscardFromPlaySignal DiscardSignal { private get; set; }

        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set; }

        /// <summary>
        /// Must be set before the animation starts, because it is used to look up the card view.
        /// </summary>
        public int DestroyedCardId;
        private bool IsComplete;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return true;
        }

        public CardView CardView { get; private set; }

        protected override void OnStarted()
        {
            CardView = EntityViewMapper.GetViewObject<CardView>(DestroyedCardId);
            DiscardSignal.Dispatch(CardView.GetCardEntityId());
            CardFrameView cardFrameView = CardView.GetFrame();
            // Registered before Die is called, so the exit from the die state is not missed.
            cardFrameView.GetStateChangeListener().RegisterExitAction(AnimatorStates.DieState.Id, HandleFrameDieComplete);
            cardFrameView.Die();
        }

        private void HandleFrameDieComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs args)
        {
            CardFrameView cardFrameView = CardView.GetFrame();
            // Unregistered first, so this handler runs only once for this card.
            cardFrameView.GetStateChangeListener().UnRegisterExitAction(AnimatorStates.DieState.Id, HandleFrameDieComplete);
            CardDeleter.DeleteCard(CardView);
            IsComplete = true;
        }
    }
}
