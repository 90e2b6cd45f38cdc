/*
 * Looks up the destroyed card's view by id, announces its discard, then either waits for the
 * frame's die state to exit or deletes the card straight away; IsComplete and the complete signal
 * come with the deletion. CanYield returns true from the start, so later animations need not wait
 * for the die animation to end.
 */
using BravoNor.Common;

namespace BravoNor.Game
{
    /// <summary>
    /// Removes a destroyed card from the board: a fighter plays its frame's die animation first,
    /// while a card destroyed as a gravestone, which has no face to show, is deleted at once.
    /// </summary>
    public class DestroyCardEffectAnimation : EffectAnimation, CardViewProvider
    {
        [Inject]
        public CardViewDeleter CardDeleter { private get; set; }

        [Inject]
        public DiscardFromPlaySignal DiscardSignal { private get; set; }

        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set; }

        public int DestroyedCardId;
        public bool WasGravestone;
        private bool IsComplete;

        /// <summary>
        /// Set in OnStarted and read again by HandleFrameDieComplete and DeleteCard, so it must
        /// refer to the same card from start to deletion.
        /// </summary>
        public CardView CardView { get; private set; }

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return true;
        }

        protected override void OnStarted()
        {
            CardView = EntityViewMapper.GetViewObject<CardView>(DestroyedCardId);
            // No view is mapped to the id, so there is nothing to remove and the animation counts
            // as complete at once.
            if (CardView == null)
            {
                IsComplete = true;
                return;
            }
            // The discard is announced with the view's entity id before any die animation plays.
            DiscardSignal.Dispatch(CardView.GetCardEntityId());

            // A gravestone skips its frame, so it takes the same path as a card that has no frame.
            CardFrameView cardFrameView = WasGravestone ? null : CardView.GetFrame();
            if (cardFrameView == null)
            {
                DeleteCard();
                return;
            }
            // The delete waits until the animator leaves the die state.
            cardFrameView.GetStateChangeListener().RegisterExitAction(AnimatorStates.DieState.Id, HandleFrameDieComplete);
            cardFrameView.Die();
        }

        private void HandleFrameDieComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs args)
        {
            // Unregistered first, so a later pass through the die state cannot delete the card a
            // second time.
            CardView.GetFrame().GetStateChangeListener().UnRegisterExitAction(AnimatorStates.DieState.Id, HandleFrameDieComplete);
            DeleteCard();
        }

        private void DeleteCard()
        {
            CardDeleter.DeleteCard(CardView);
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
