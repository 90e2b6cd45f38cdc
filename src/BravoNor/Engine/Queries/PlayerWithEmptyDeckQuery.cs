/*
 * Matches entities with a DeckAssociation whose deck's OrderedCardPool holds no more entries than
 * the deck's MinimumSize.
 */
using System;
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    public class PlayerWithEmptyDeckQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var deckAssociation = entity.GetComponent<DeckAssociation>();
            if (deckAssociation == null) return false;
            Entity deckEntity = context.Model.GetEntityById(deckAssociation.DeckEntityId);
            Deck deck = deckEntity.GetComponent<Deck>();
            // This is an at-most test. With MinimumSize 0 only an empty pool matches, and with
            // MinimumSize 2 a pool of 2 entries also matches.
            return deckEntity.GetComponent<OrderedCardPool>().Entries.Count <= deck.MinimumSize;
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
