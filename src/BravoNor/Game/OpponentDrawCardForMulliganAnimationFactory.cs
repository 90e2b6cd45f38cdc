/*
 * Builds the opponent's mulligan draw as one DrawCardsForHandAnimation that holds a silent child
 * animation for each card. Every card is registered with the hand as about to be drawn before any
 * child animation is attached, so the hand already has the full set when the first child is added.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
    public class OpponentDrawCardForMulliganAnimationFactory : MonoBehaviour, DrawCardForMulliganAnimationFactory
    {
        public DrawCardsForHandAnimation CreateAnimation(EffectAnimationFactory factory, List<CardView> cards, HandView hand)
        {
            DrawCardsForHandAnimation animation = factory.CreateEffectAnimation<DrawCardsForHandAnimation>();

            foreach (CardView card in cards) {
                hand.AddCardToBeDrawn(card);
            }
            foreach (CardView card in cards) {
                DrawCardAnimation childDraw = CreateChildAnimation(factory);
                animation.AddDrawCardAnimation(childDraw, card, hand);
            }

            return animation;
        }

        public DrawCardAnimation CreateChildAnimation(EffectAnimationFactory factory)
        {
            OpponentDrawCardForMulliganAnimation animation = factory.CreateEffectAnimation<OpponentDrawCardForMulliganAnimation>();

            return animation;
        }
    }
}
