/*
 * Matches entities tied to a hand through HandAssociation when that hand's card count meets the
 * comparison against NumCards.
 */
using System;
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    public class CardsInHandQuery : EntityQuery, Poolable, DeepCopyable
    {
        #region Fields

        public int NumCards;
        public StatComparisonOperator ComparisonOperator;

        #endregion

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var handZone = entity.GetComponent<HandAssociation>();
            // Entities without a HandAssociation fail before any hand is looked up.
            return handZone != null && HasCorrectNumberOfCards(handZone.HandEntityId, context);
        }

        private bool HasCorrectNumberOfCards(int handId, EntityQueryContext context)
        {
            // Gets the hand entity from the context and counts its CardIds. For example, with
            // NumCards 0 and Equal, a hand with no card ids matches.
            return StatComparisonEvaluator.CompareValue(context.GetEntity(handId).GetComponent<Hand>().CardIds.Count, NumCards, ComparisonOperator);
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            NumCards = 0;
            ComparisonOperator = StatComparisonOperator.Equal;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            var castedSource = (CardsInHandQuery)source;
            NumCards = castedSource.NumCards;
            ComparisonOperator = castedSource.ComparisonOperator;
        }
    }
}
