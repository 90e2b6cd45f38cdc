/*
 * Animates one card swap on the local mulligan screen. The returned card's slot goes to the newly
 * drawn card, which is shown in hand and rotated in to the draw animation's final scale. When the
 * rotation finishes, the returned card's view is deleted, the mulligan tracker's count goes down
 * by one, and completion is dispatched. Both card ids must be set, through SetCardSwap or the
 * public fields, before the animation starts, because OnStarted resolves their views by id.
 */
using BravoNor.Application;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
	public class AllyMulliganCardAnimation : EffectAnimation, MulliganCardAnimation
	{
	    [Inject] public EntityViewMapper EntityViewMapper { private get; set; }
	    [Inject] public NonEntityViewMapper NonEntityViewMapper { private get; set; }
        [Inject] public CardViewDeleter CardDeleter { private get; set; }
	    [Inject] public MulliganTracker MulliganTracker { private get; set; }

	    public int CardId;
		public int ReturnedCardId;

		private MulliganView MulliganUI;
		private CardView ReturnedCard;
		private bool AnimationsComplete;

		/// <summary>
		/// Both CanYield and IsCompleted stay false until the rotation ends.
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
            CardView newCard = EntityViewMapper.GetViewObject<CardView>(CardId);
            // The returned card is kept in a field because it is deleted later, in the completion
            // handler.
            ReturnedCard = EntityViewMapper.GetViewObject<CardView>(ReturnedCardId);
            MulliganUI = NonEntityViewMapper.GetViewObject<MulliganView>(NonEntityViewId.LocalMulliganScreen);

            MulliganUI.ReplaceCard(ReturnedCard, newCard);
            newCard.ShowInHand();
            RotateCardIn(newCard);
        }

        private void RotateCardIn(CardView newCard)
        {
            LocalDrawCardForMulliganAnimationProperties drawProps = MulliganUI.GetDrawCardAnimProperties();
            Vector3 finalScale = drawProps.FinalScale;

            CardRotationTweener.RotateCardIn(newCard, finalScale, HandleAnimationComplete);
        }

        private void HandleAnimationComplete()
        {
            // Deletion waits until the rotation has ended, so the replaced card's view still
            // exists while the swap plays.
            CardDeleter.DeleteCard(ReturnedCard);
			MulliganTracker.DecrementMulliganCount();
		    AnimationsComplete = true;
		    CompleteSignal.Dispatch(this);
		}

	    public void SetCardSwap(int cardId, int returnedCardId)
	    {
	        CardId = cardId;
	        ReturnedCardId = returnedCardId;
	    }
	}
}
