/*
 * Animates one set of hero color cards. ArrangeInGrid slides them into a staggered grid, and
 * CollectCards flies them to the collection anchor while shrinking them. Each step schedules
 * tweens, per-card sound calls and a delayed completion signal, so Cards, the anchors and
 * AnimProperties must be set before either call.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.HeroReward
{
    public class NewHeroColorCollectCardView
    {
        public CardColor HeroColor;
        public Vector3 GridAnchorPosition;
        public Vector3 CollectAnchorPosition;
        public CollectCardsAnimationProperties AnimProperties;

        public readonly List<CardView> Cards = new List<CardView>();

        public Signal OnArrangeInGridCompleteSignal = new Signal();
        public Signal OnMoveToCollectionCompleteSignal = new Signal();

        public void ArrangeInGrid()
        {
            int itemsPerRow = AnimProperties.ItemsPerRow;
            float horzSpacing = AnimProperties.HorzSpacing;
            float vertSpacing = AnimProperties.VertSpacing;
            float halfWidth = (itemsPerRow - 1) * horzSpacing / 2f;
            // Cards are placed on the anchor grid and then tweened by minus the anchor's x, ending
            // with the grid centered on x = 0 at the anchor's height.
            float maxXRelativeToGrid = -GridAnchorPosition.x;

            for (int i = 0; i < Cards.Count; i++)
            {
                // With 4 per row, card 5 is row 1, column 1: offset x = 1*2.5 - 3.75 = -1.25, y =
                // -1.8, delay = 0.1 + 0.05 = 0.15.
                int rowIndex = i / itemsPerRow;
                int columnIndex = i % itemsPerRow;

                var offset = new Vector3(columnIndex * horzSpacing - halfWidth, rowIndex * vertSpacing, 0);
                Vector3 toPos = GridAnchorPosition + offset;
                var card = Cards[i];
                card.ShowInHand();
                card.SetPosition(toPos);
                card.GetGameObject().transform.localScale = AnimProperties.CardScale;

                var travel = TweenFactory.GetInstance().Move(card.GetGameObject(), toPos + new Vector3(maxXRelativeToGrid, 0, 0), AnimProperties.GridTravelTime);
                travel.setEase(AnimProperties.GridTravelCurve);

                float delay = columnIndex * AnimProperties.TimeDelayBetweenEachColumn + rowIndex * AnimProperties.TimeDelayBetweenEachRow;
                travel.delay = delay;

                TweenFactory.GetInstance().DelayedCall(delay, SendCardSlideInAudioEvent);
            }

            // Completion is timed from this call by a fixed value and is not tied to the last
            // tween ending.
            TweenFactory.GetInstance().DelayedCall(AnimProperties.GridTravelCompletionTime, HandleArrangeInGridComplete);
        }

        private void SendCardSlideInAudioEvent()
        {
            SoundManager.GetInstance().GenericSoundEvent(AnimProperties.SlideInAudioEvent);
        }

        private void HandleArrangeInGridComplete()
        {
            OnArrangeInGridCompleteSignal.Dispatch();
        }

        public void CollectCards()
        {
            // Walks from the last card back, so the last card leaves first: with 8 cards, card 7
            // gets delay 0.05 and card 0 gets 0.4.
            for (int i = Cards.Count - 1; i >= 0; i--)
            {
                int reverseIndex = Cards.Count - i;
                float delay =  reverseIndex * AnimProperties.TimeDelayBetweenEachCardCollect;
                var card = Cards[i];
                var travelTween = TweenFactory.GetInstance().Move(card.GetGameObject(), CollectAnchorPosition, AnimProperties.AlmanacTravelTime);
                travelTween.delay = delay;
                travelTween.setEase(AnimProperties.AlmanacTravelCurve);

                // Shrinking to zero with the same duration and delay as the move makes each card
                // vanish as it reaches the anchor.
                var scaleTween = TweenFactory.GetInstance().Scale(card.GetGameObject(), Vector3.zero,
                    AnimProperties.AlmanacTravelTime);
                scaleTween.delay = delay;
                scaleTween.setEase(AnimProperties.AlmanacScaleCurve);
                TweenFactory.GetInstance().DelayedCall(delay, SendCardCollectAudioEvent);
            }

            TweenFactory.GetInstance().DelayedCall(AnimProperties.AlamanacTravelCompletionTime, HandleCollectCardsComplete);
        }

        private void SendCardCollectAudioEvent()
        {
            SoundManager.GetInstance().GenericSoundEvent(AnimProperties.SlideOutAudioEvent);
        }

        private void HandleCollectCardsComplete()
        {
            OnMoveToCollectionCompleteSignal.Dispatch();
        }
    }
}
