/*
 * Replaces one opponent card with another during the mulligan, with no visible motion. SetCardSwap
 * must supply both ids before the animation starts, because OnStarted looks up both cards by id.
 * OnStarted queues the new card in the opponent hand, removes and deletes the returned card, parks
 * the new card face down at the predraw position, and then completes at once.
 */
namespace BravoNor.Game
{
    public class OpponentMulliganCardAnimation : EffectAnimation, MulliganCardAnimation
    {
        public int CardId;
        public int ReturnedCardId;

        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set; }
        [Inject]
        public NonEntityViewMapper NonEntityViewMapper { private get; set; }
        [Inject]
        public CardViewDeleter CardDeleter { private get; set; }

        private HandView OpponentHand;
        private bool AnimationsComplete = false;

        private CardView NewCard;
        private CardView ReturnedCard;

        /// <summary>
        /// Stays false until OnStarted has finished the swap and dispatched completion.
        /// </summary>
        public override bool CanYield()
        {
            return AnimationsComplete;
        }

        public override bool IsCompleted()
        {
            return AnimationsComplete;
        }

        protected override void OnStarted()
        {
            SwapCardsInHand();
            OpponentHand.SetToPredrawPosition(NewCard);
            NewCard.HideInHand();
            HandleAnimationComplete();
        }

        private void SwapCardsInHand()
        {
            OpponentHand = NonEntityViewMapper.GetViewObject<HandView>(NonEntityViewId.OpponentHand);
            NewCard = EntityViewMapper.GetViewObject<CardView>(CardId);
            ReturnedCard = EntityViewMapper.GetViewObject<CardView>(ReturnedCardId);
            // The new card joins the hand as a card to be drawn before the returned card leaves.
            // The returned card's view is then deleted, not kept.
            OpponentHand.AddCardToBeDrawn(NewCard);
            OpponentHand.RemoveFromHand(ReturnedCard);
            CardDeleter.DeleteCard(ReturnedCard);
        }

        private void HandleAnimationComplete()
        {
            AnimationsComplete = true;
            CompleteSignal.Dispatch(this);
        }

        public virtual void SetCardSwap(int cardId, int returnedCardId)
        {
            CardId = cardId;
            ReturnedCardId = returnedCardId;
        }
    }
}
