/*
 * Animates a drawn superblock card from a start point near the hand to its resting point, then
 * hands it to the hand. OnStarted resolves the CardView for CardId and shows or hides its face
 * depending on whether the card is local. It places the card at the configured start scale and
 * offset from the hand, then immediately starts the scale and move tweens. When the move tween
 * ends, HandleAnimationComplete gives the card to the hand, shows the tooltip if one was set, and
 * sets the flag that both CanYield and IsCompleted report.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public class RegularDrawSuperpowerAnimation : EffectAnimation
    {
        /// <summary>
        /// CardId, Hand and AnimationConfig must be assigned before the animation starts, because
        /// OnStarted reads all three.
        /// </summary>
        public int CardId;
        public SuperblockHandView Hand;
        public DrawSuperblockAnimationConfig AnimationConfig;

        /// <summary>
        /// Optional, and set through SetToolTip; it must be set before the move tween finishes, or
        /// no tooltip is shown.
        /// </summary>
        private CardToolTipViewComponent ToolTipView;

        private CardView Card;
        private bool AnimationsComplete;

        [Inject]
        public TweenFactory TweenFactory { private get; set; }

        [Inject]
        public EntityViewMapper ViewMapper { private get; set; }

        [Inject]
        public LocalCardChecker LocalCardChecker { private get; set; }

        [Inject]
        public SoundManagerInterface SoundManager { private get; set; }

        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }

        [Inject]
        public AudioUtils AudioUtils { private get; set; }

        [Inject]
        public InGameCardTooltipManager InGameCardTooltipManager { private get; set; }

        public virtual void SetToolTip(CardToolTipViewComponent toolTipView)
        {
            ToolTipView = toolTipView;
        }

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
            Card = ViewMapper.GetViewObject<CardView>(CardId);

            bool isCardLocal = this.LocalCardChecker.IsCardLocal(Card);

            // Only a local card updates the audio RTPCs, passing its audio card type, health and
            // attack.
            if (isCardLocal)
            {
                Card.ShowInHand();
                SoundManager.GlobalStatUpdate(global::AudioRTPCList.METACARDSLASTDRAWNTYPERTPC, AudioUtils.GetAudioCardType(CardId));
                SoundManager.GlobalStatUpdate(global::AudioRTPCList.METACARDSLASTPLAYEDDEFENSERTPC, CardTypeUtils.GetCardHealth(CardId));
                SoundManager.GlobalStatUpdate(global::AudioRTPCList.METACARDSLASTPLAYEDATTACKRTPC, CardTypeUtils.GetCardAttack(CardId));
            }
            else
            {
                Card.HideInHand();
            }

            var cardObject = Card.GetGameObject();
            // The start transform is applied before the tweens begin, so they run from StartScale
            // and from the hand's position plus StartPositionOffsetFromHand.
            cardObject.transform.localScale = AnimationConfig.StartScale;
            cardObject.transform.position = Hand.GetGameObject().transform.position + AnimationConfig.StartPositionOffsetFromHand;

            HandleIntroComplete();
        }

        private void HandleIntroComplete()
        {
            GameObject cardObject = Card.GetGameObject();
            Vector3 endPosition = Hand.GetGameObject().transform.position + AnimationConfig.EndPositionOffsetFromHand;

            // Scale and move share the same AnimationTime, so only the move tween's onComplete is
            // hooked to finish the animation.
            var scaleTween = TweenFactory.Scale(cardObject, AnimationConfig.EndScale, AnimationConfig.AnimationTime);
            scaleTween.tweenType = AnimationConfig.ScaleCurve;
            var moveTween = TweenFactory.Move(cardObject, endPosition, AnimationConfig.AnimationTime);
            moveTween.tweenType = AnimationConfig.MoveCurve;
            moveTween.onComplete += HandleAnimationComplete;
        }

        private void HandleAnimationComplete()
        {
            Hand.AddCardToBeDrawn(Card);
            Hand.OwnCard(Card);

            // The tooltip text comes from the card's entity id and is placed at the position the
            // move tween has just reached.
            if (ToolTipView != null)
            {
                var cardTooltip = InGameCardTooltipManager.GetCasualText(Card.GetCardEntityId());

                ToolTipView.Show(cardTooltip);
                ToolTipView.UpdatePosition(Card.GetGameObject().transform.position, ToolTipPositionType.Card);
            }

            AnimationsComplete = true;
        }
    }
}
