/*
 * Moves the local player's kept mulligan cards into the hand and closes the mulligan screen. On
 * start, the cards are registered with the hand and the mulligan UI is ended. After a configurable
 * wait, the cards animate in one by one, and each card shakes when it lands. Completion is not
 * tied to the tweens themselves. It is set by a fixed TotalCardDropTime delay counted from when
 * the card animations begin. Hand and MulliganUI must be assigned before the animation starts.
 */
using System.Collections.Generic;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public class EndMulliganAnimation : EffectAnimation
    {
        [Inject]
        public ObjectLifecycleManager ObjectLifecycleManager { private get; set; }
        [Inject]
        public TweenFactory TweenFactory { private get; set; }

        public HandView Hand;
        public MulliganView MulliganUI;

        private bool AnimationsComplete;
        /// <summary>
        /// Holds the cards between OnStarted and the delayed callbacks. It is cleared on exit.
        /// </summary>
        private readonly List<CardView> Cards = new List<CardView>();

        private MulliganDropAnimationProperties AnimProperties;

        public EndMulliganAnimation() { }

        public override bool CanYield() { return AnimationsComplete; }

        public override bool IsCompleted() { return AnimationsComplete; }

        protected override void OnStarted()
        {
            // The cards are captured before VisualEndMulligan and EndMulligan run, and kept here
            // so the delayed callback animates the same set.
            Cards.AddRange(MulliganUI.GetCards());
            foreach (var cardView in Cards)
            {
                Hand.AddCardToBeDrawn(cardView);
                Hand.OwnCard(cardView);
            }
            MulliganUI.VisualEndMulligan();
            MulliganUI.EndMulligan(ObjectLifecycleManager);

            AnimProperties = MulliganUI.GetDropAnimProperties();
            
            // Flow: wait WaitAfterDoneButtonPress, start the card tweens, then wait
            // TotalCardDropTime before marking the animation complete.
            TweenFactory.DelayedCall(AnimProperties.WaitAfterDoneButtonPress, AnimateCardsIntoHand);
        }

        private void AnimateCardsIntoHand()
        {
            var animationIndex = 0;
            foreach (var cardView in Cards)
            {
                // The counter is incremented before use, so even the first card is delayed. For
                // example, with DelayBetweenCards 0.1 and three cards, the delays are 0.1, 0.2 and
                // 0.3.
                animationIndex++;
                AnimateIntoHand(animationIndex, cardView);
            }
            // This timer starts as soon as the tweens are scheduled. If TotalCardDropTime is
            // shorter than the last card's delay plus its move time, the animation reports
            // completion while cards are still moving.
            TweenFactory.DelayedCall(AnimProperties.TotalCardDropTime, HandleMulliganExit);
        }

        private void AnimateIntoHand(int animationIndex, CardView cardView)
        {
            // The scale and move tweens share this delay, so each card grows and travels together.
            var delayTime = AnimProperties.DelayBetweenCards * animationIndex;

            var targetPosition = Hand.GetTargetCardPosition(cardView);
            var targetScale = Hand.GetScaleForCard(cardView);

            var scaleTween = TweenFactory.Scale(cardView.GetGameObject(), targetScale, AnimProperties.ScaleTime);
            scaleTween.setEase(AnimProperties.ScaleCurve);
            scaleTween.setDelay(delayTime);

            var moveTween = TweenFactory.Move(cardView.GetGameObject(), targetPosition, AnimProperties.MoveTime);
            moveTween.setEase(AnimProperties.MoveCurve);
            moveTween.setDelay(delayTime);
            // The shake is chained to the end of the move, so a card only shakes once it has
            // reached its slot.
            moveTween.onComplete = () => ShakeCard(cardView);
        }

        private void ShakeCard(ViewObject view)
        {
            // The rotation is saved before the shake, so it can be restored exactly afterwards.
            var originalOrientation = view.GetGameObject().transform.localRotation;
            // The card is first tilted by -ShakeAngle. The ping-pong Z rotation tween then swings
            // it back and forth for ShakeCount loops.
            view.GetGameObject().transform.Rotate(0, 0, -AnimProperties.ShakeAngle);
            var shakeTween = TweenFactory.RotateZ(view.GetGameObject(), AnimProperties.ShakeAngle, AnimProperties.ShakeTime);
            shakeTween.setLoopCount(AnimProperties.ShakeCount);
            shakeTween.setLoopPingPong();
            // Restoring the saved rotation leaves the card in its original orientation, wherever
            // the ping-pong loop stopped.
            shakeTween.onComplete = () => view.GetGameObject().transform.localRotation = originalOrientation;
        }

        private void HandleMulliganExit()
        {
            Cards.Clear();
            AnimationsComplete = true;
        }
    }
}
