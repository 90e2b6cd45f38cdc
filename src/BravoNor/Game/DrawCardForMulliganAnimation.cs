/*
 * Animates one drawn card on the mulligan screen, from a starting pose to its slot. OnStarted
 * reads the pose and timing from the mulligan view, places the card there, and schedules a delayed
 * call that is staggered by the card's index. When that call fires, CreateAnimationTweens starts
 * rotation, scale and move tweens. When the move ends, HandleAnimationComplete hands the card to
 * the mulligan view and finishes. CanYield and IsCompleted both return the same flag, so anything
 * that checks either one sees this animation as blocking until the card has landed.
 */
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{

    public class DrawCardForMulliganAnimation : DrawCardAnimation
    {
        public LocalDrawCardForMulliganAnimationProperties AnimProperties;
        private MulliganView MulliganUI;

        /// <summary>
        /// Set only in HandleAnimationComplete, after the mulligan view has taken the card; it
        /// drives both CanYield and IsCompleted.
        /// </summary>
        private bool AnimationsComplete = false;

        [Inject]
        public TweenFactory TweenFactory { private get; set; }

        [Inject]
        public NonEntityViewMapper NonEntityViewMapper { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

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
            Card.ShowInHand();
            MulliganUI = NonEntityViewMapper.GetViewObject<MulliganView>(NonEntityViewId.LocalMulliganScreen);
            AnimProperties = MulliganUI.GetDrawCardAnimProperties();

            GameObject cardObject = Card.GetGameObject();
            cardObject.transform.localScale = AnimProperties.InitialScale;
            cardObject.transform.position = AnimProperties.InitialPosition;
            // Rotate applies the angle on top of the current rotation; it does not set an absolute
            // angle.
            cardObject.transform.Rotate(0, 0, AnimProperties.InitialRotationDegrees);

            // The start is staggered by position: at index 2 with TimeBetweenEachCard 0.15 the
            // tweens begin after 0.3 s. The delay tween is tracked in RunningTweens, so cancelling
            // before it fires stops it.
            LTDescr tween = TweenFactory.DelayedCall(IndexInAnimation * AnimProperties.TimeBetweenEachCard, CreateAnimationTweens);
            RunningTweens.Add(tween);
        }

        private void CreateAnimationTweens()
        {
            // Drops the finished delay tween, so RunningTweens holds only the three live tweens
            // that a cancel would need to stop.
            RunningTweens.Clear();
            GameObject cardObject = Card.GetGameObject();

            // The slot comes from the mulligan view's position list, indexed by this card's
            // position in the draw. That list must have an entry for every index in use.
            Vector3 finalPosition = MulliganUI.GetCardPositions()[IndexInAnimation];

            LTDescr rotationTween = TweenFactory.RotateZ(cardObject, AnimProperties.FinalRotationDegrees, AnimProperties.AnimationTime);
            rotationTween.tweenType = AnimProperties.RotationCurve;
            RunningTweens.Add(rotationTween);

            LTDescr scaleTween = TweenFactory.Scale(cardObject, AnimProperties.FinalScale, AnimProperties.AnimationTime);
            scaleTween.tweenType = AnimProperties.ScaleCurve;
            RunningTweens.Add(scaleTween);

            LTDescr positionTween = TweenFactory.Move(cardObject, finalPosition, AnimProperties.AnimationTime);
            positionTween.tweenType = AnimProperties.MoveCurve;
            // Only the move tween gets the completion handler. All three tweens share
            // AnimationTime, so they end together.
            positionTween.onComplete += HandleAnimationComplete;
            RunningTweens.Add(positionTween);
        }

        private void HandleAnimationComplete()
        {
            // The card is given to the mulligan view before the flag is set and FinishAnimation
            // clears the tweens and dispatches CompleteSignal.
            MulliganUI.AddCard(Card, IndexInAnimation, ResourceInstantiator);
            AnimationsComplete = true;
            FinishAnimation();
        }
    }
}
