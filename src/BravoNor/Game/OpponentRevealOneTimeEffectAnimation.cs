/*
 * Plays the opponent casting a one-time effect card as a chain of tweens and delays. The card
 * flips, leaves the hand, and glides to a fixed board spot while its tooltip follows. It is then
 * shown face up for TimeCardIsFullyShown, and a looping arrow points at the target if there is
 * one. Next the card moves onto the target, or back to the board spot when there is no target, and
 * waits TimeCardIsOnTarget. Finally the tooltip hides, the card goes to
 * HandlePlayedAsOneTimeEffect, and completion is signalled. Each step starts from the previous
 * step's callback, so the order is fixed.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public class OpponentRevealOneTimeEffectAnimation : RevealOneTimeEffectAnimation
    {
        public OpponentRevealOneTimeEffectAnimationProperties AnimationProperties;
        public CardToolTipViewComponent SelectedCardToolTip;

        [Inject]
        public TweenFactory TweenFactory { private get; set; }
        [Inject]
        public DamageVisualUtility DamageVisualUtility { private get; set; }
        [Inject]
        public EntityViewMapper ViewMap { private get; set; }
        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }
        [Inject]
        public ObjectLifecycleManager ObjectLifecycleManager { private get; set; }
        [Inject]
        public GenericSoundSignal SoundSignal { private get; set; }
        [Inject]
        public ValidTargetSignalDispatcher ValidTargetSignalDispatcher { private get; set; }
        [Inject]
        public DeactivateHighlightSignal DeactivateHighlightSignal { private get; set; }
        [Inject]
        public SoundManagerInterface SoundManager { private get; set; }
        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }
        [Inject]
        public AudioUtils AudioUtils { private get; set; }
        [Inject]
        public InGameCardTooltipManager InGameCardTooltipManager { private get; set; }
        [Inject]
        public GameModel GameModel { private get; set; }

        /// <summary>
        /// Set only in HandleAnimationComplete; IsCompleted and CanYield both report it.
        /// </summary>
        private bool IsComplete;
        /// <summary>
        /// Created only for targeted reveals and destroyed when the card leaves for its target.
        /// </summary>
        private GameObject ArrowObject;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return IsComplete;
        }

        /// <summary>
        /// Views must be resolved first, because every later step reads Card, Hand or Target. The
        /// three audio stats are set from CardId as the card starts moving.
        /// </summary>
        protected override void OnStarted()
        {
            GetViewObjects();
            Card.GetCardBack().FlipOver();
            Hand.RemoveFromHand(Card);
            string cardText = InGameCardTooltipManager.GetCasualText(Card.GetCardEntityId());
            SelectedCardToolTip.Show(cardText);
            SelectedCardToolTip.UpdatePosition(Card.GetGameObject().transform.position, ToolTipPositionType.Card);
            AnimateToCenterOfScreen();
            SoundManager.GlobalStatUpdate(AudioRTPCList.METACARDSLASTPLAYEDTYPERTPC, AudioUtils.GetAudioCardType(CardId));
            SoundManager.GlobalStatUpdate(AudioRTPCList.METACARDSLASTPLAYEDDEFENSERTPC, CardTypeUtils.GetCardHealth(CardId));
            SoundManager.GlobalStatUpdate(AudioRTPCList.METACARDSLASTPLAYEDATTACKRTPC, CardTypeUtils.GetCardAttack(CardId));
        }

        private void GetViewObjects()
        {
            Hand = ViewMap.GetViewObject<HandView>(HandId);
            Card = ViewMap.GetViewObject<CardView>(CardId);
            // A TargetId of -1 means there is no target; Target is then null and the reveal takes
            // the untargeted path.
            Target = TargetId == -1 ? null : ViewMap.GetViewObject(TargetId);
        }

        private void AnimateToCenterOfScreen()
        {
            Vector3 spotOnBoard = AnimationProperties.ToBoardUntargetedPosition;
            AnimateCardToPosition(spotOnBoard, AnimationProperties.ToBoardAnimationTime, AnimationProperties.ToBoardAnimationCurve, ShowCardDelay);
        }

        private void ShowCardDelay()
        {
            Card.ShowInHand();
            float timeShown = AnimationProperties.TimeCardIsFullyShown;

            // The arrow, the valid-target signal and the later highlight deactivation all use this
            // same test, so they appear and clear together.
            if (IsTargetedAnimation())
            {
                ArrowObject = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(AnimationProperties.ArrowPrefabPath, null);
                TweenArrowToTarget(timeShown);
                ValidTargetSignalDispatcher.SendValidTargetSignal(Card.GetCardEntityId(), TargetId);
            }
            SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Card_Opponent_Appear"));
            // The card stays shown for timeShown before it moves on, and the arrow tween below is
            // sized to fill the same span.
            TweenFactory.DelayedCall(timeShown, AnimateTweenToTarget);
        }

        private void TweenArrowToTarget (float timeDelay)
        {
            Vector3 positionOnBoard = Card.GetGameObject().transform.position;
            Vector3 positionOnTarget = GetTargetOverlayPosition((PositionedTarget)Target);
            Quaternion rotation = VectorUtils.RotateToTarget(positionOnBoard, positionOnTarget);

            ArrowObject.transform.position = positionOnBoard;
            ArrowObject.transform.localRotation = rotation;

            // The arrow's end point is shifted along its rotated y axis by ArrowOffsetFromTarget,
            // which is -1.5 by default.
            Vector3 arrowOffsetFromTarget = rotation * new Vector3(0, AnimationProperties.ArrowOffsetFromTarget, 0); 
            int loopCount = AnimationProperties.ArrowLoopTimes;

            // Each loop lasts timeDelay divided by the loop count. With the defaults, a shown time
            // of 2 and 2 loops make each pass last 1, so the arrow finishes as the card moves on.
            var tween = TweenFactory.Move(ArrowObject, positionOnTarget + arrowOffsetFromTarget, timeDelay / loopCount);
            tween.setLoopCount(loopCount);
            tween.setEase(AnimationProperties.ArrowTravelCurve);
            tween.setLoopType(LeanTweenType.linear);
        }

        private void AnimateTweenToTarget()
        {
            if (IsTargetedAnimation())
            {
                ObjectLifecycleManager.Destroy(ArrowObject);
            }
            // A targeted card heads for the target's own transform position, not the overlay
            // position the arrow aimed at. An untargeted card reuses the board spot it already
            // went to, with z set to 0.
            Vector3 targetPosition = GetTargetAbsolutePosition(Target);
            AnimateCardToPosition(targetPosition, AnimationProperties.ToTargetAnimationTime, AnimationProperties.ToTargetAnimationCurve, OnTargetDelay);
            SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Card_Move_OneShot"));
        }

        private void OnTargetDelay()
        {
            // This callback only waits; completion follows after TimeCardIsOnTarget.
            TweenFactory.DelayedCall(AnimationProperties.TimeCardIsOnTarget, HandleAnimationComplete);
        }

        private void HandleAnimationComplete()
        {
            if (IsTargetedAnimation()) {
                DeactivateHighlightSignal.Dispatch();
            }
            SelectedCardToolTip.Hide();
            Card.HandlePlayedAsOneTimeEffect(GameModel.IsLocalPlayerPlants());
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }

        private bool IsTargetedAnimation()
        {
            // A target that exists but is not a PositionedTarget counts as untargeted: no arrow is
            // shown and the card returns to the board spot.
            return Target is PositionedTarget;
        }

        private Vector3 GetTargetOverlayPosition(PositionedTarget target)
        {
            Vector3 originalPosition = target.GetTargetPosition(Card, null, DamageVisualUtility);
            // The arrow's end point is flattened to z 0.
            return OneTimeEffectPositioner.VectorAtDefaultZ(originalPosition);
        }

        private Vector3 GetTargetAbsolutePosition(ViewObject target)
        {
            if (IsTargetedAnimation()) {
                Vector3 originalPosition = target.GetGameObject().transform.position;
                return OneTimeEffectPositioner.VectorAtDefaultZ(originalPosition);
            } else {
                Vector3 originalPosition = AnimationProperties.ToBoardUntargetedPosition;
                return OneTimeEffectPositioner.VectorAtDefaultZ(originalPosition);
            }
        }

        private void AnimateCardToPosition(Vector3 position, float time, LeanTweenType animCurve, System.Action onComplete)
        {
            // Each card tween is tracked in RunningTweens from creation until it completes, and
            // the tooltip follows the card on every update.
            LTDescr cardTween = TweenFactory.Move(Card.GetGameObject(), position, time);
            cardTween.setEase(animCurve);
            cardTween.setOnUpdate(UpdatePositionFromCard);
            SetCompleteHandler(onComplete, cardTween);
            RunningTweens.Add(cardTween);
        }

        private void UpdatePositionFromCard(Vector3 position)
        {
            SelectedCardToolTip.UpdatePosition(position, ToolTipPositionType.Card);
        }

        private void SetCompleteHandler(System.Action onComplete, LTDescr cardTween)
        {
            System.Action handleAnimationDone = () =>
            {
                // Removal happens before onComplete runs, so the finished tween is untracked
                // before the next step starts its own tween.
                RunningTweens.Remove(cardTween);
                onComplete();
            };
            cardTween.setOnComplete(handleAnimationDone);
        }
    }
}
