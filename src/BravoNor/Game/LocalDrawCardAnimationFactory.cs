/*
 * Builds draw animations for the local hand: a parent animation holding one
 * RegularDrawCardAnimation child per card, each given the AnimationProperties set on this
 * component. CreateAnimation handles a group of cards, and CreateCalloutAnimation handles a single
 * card in a callout parent. Both register the cards with the hand as cards to be drawn before
 * adding the children.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
    public class LocalDrawCardAnimationFactory : MonoBehaviour, DrawCardForHandAnimationFactory
    {
        public RegularDrawCardAnimationProperties AnimationProperties;

        public DrawCardsForHandAnimation CreateAnimation(EffectAnimationFactory factory, List<CardView> cards, HandView hand)
        {
            var parentAnimation = factory.CreateEffectAnimation<DrawCardsForHandAnimation>();

            // All cards are registered with the hand in a separate pass before any child animation
            // is added.
            foreach (var card in cards)
            {
                hand.AddCardToBeDrawn(card);
            }
            
            for (var index = 0; index < cards.Count; index++)
            {
                var childAnimation = CreateChildAnimation(factory);
                parentAnimation.AddDrawCardAnimation(childAnimation, cards[index], hand);

            }
            return parentAnimation;
        }

        public DrawCardCalloutAnimation CreateCalloutAnimation(EffectAnimationFactory factory, CardView card, HandView hand)
        {
            var parentAnimation = factory.CreateEffectAnimation<DrawCardCalloutAnimation>();
            hand.AddCardToBeDrawn(card);        
            var childAnimation = CreateChildAnimation(factory);
            parentAnimation.AddDrawCardAnimation(childAnimation, card, hand);
            return parentAnimation;
        }

        private RegularDrawCardAnimation CreateChildAnimation(EffectAnimationFactory factory)
        {
            var childAnimation = factory.CreateEffectAnimation<RegularDrawCardAnimation>();
            childAnimation.Properties = AnimationProperties;
            return childAnimation;
        }
    }
}
