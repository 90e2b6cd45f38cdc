/*
 * Builds the opening-hand draw animation by creating a parent animation from the supplied factory
 * and attaching one freshly created child per card, each paired with that card and the target
 * hand.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Opening-hand variant: one mulligan child animation per card, with no pending-card
    /// registration and no layout properties.
    /// </summary>
    public class LocalDrawCardForMulliganAnimationFactory : MonoBehaviour, DrawCardForMulliganAnimationFactory
    {
        public DrawCardsForHandAnimation CreateAnimation(EffectAnimationFactory factory, List<CardView> cards, HandView hand)
        {
            var parentAnimation = factory.CreateEffectAnimation<DrawCardsForHandAnimation>();
            // Children are added in list order; an empty list returns a parent with no children.
            foreach (var card in cards)
            {
                var childAnimation = CreateChildAnimation(factory);
                parentAnimation.AddDrawCardAnimation(childAnimation, card, hand);
            }
            return parentAnimation;
        }

        /// <summary>
        /// Returns the mulligan animation through its DrawCardAnimation base type, which is the
        /// type AddDrawCardAnimation takes.
        /// </summary>
        private DrawCardAnimation CreateChildAnimation(EffectAnimationFactory factory)
        {
            return factory.CreateEffectAnimation<DrawCardForMulliganAnimation>();
        }
    }
}
