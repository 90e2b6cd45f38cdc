/*
 * Tests and performs superpower draws. Callers can check that a pool has entries and that a hand
 * has room. DrawSuperpower then takes the next card from the pool through PooledCardRetriever,
 * removes it from the pool, adds it to the hand and writes a DrawCardFromSuperpowerPoolRecord.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Draws the next superpower from a player's superpower pool into their hand.
    /// </summary>
    public class DrawSuperpowerHelper
    {
        [Inject]
        public PooledCardRetriever CardRetriever { private get; set; }
        [Inject]
        public SuperpowerPoolModifier PoolModifier { private get; set; }
        [Inject]
        public HandModifier HandModifier { private get; set; }
        [Inject]
        public History History { private get; set; }

        public virtual bool CanDrawFromPool(Entity superpowerPoolEntity)
        {
            return GetNumCardsInPool(superpowerPoolEntity) > 0;
        }

        public virtual bool CanAcceptCardInHand(Entity handEntity)
        {
            // A null hand gives false.
            return handEntity != null && handEntity.GetComponent<Hand>().ContainsLessThanMaximum();
        }

        public virtual int GetNumCardsInPool(Entity superpowerPoolEntity)
        {
            // A null entity, or one without an OrderedCardPool, counts as empty.
            var pool = superpowerPoolEntity == null ? null : superpowerPoolEntity.GetComponent<OrderedCardPool>();
            return pool == null ? 0 : pool.Entries.Count;
        }

        /// <summary>
        /// The draw is recorded, telling whether a block made it.
        /// </summary>
        public virtual Entity DrawSuperpower(Entity superpowerPoolEntity, Entity handEntity, bool isBlock)
        {
            // Neither the pool nor the hand is checked here; CanDrawFromPool and
            // CanAcceptCardInHand give those tests.
            Entity card = CardRetriever.GetNextCard(superpowerPoolEntity);
            PoolModifier.RemoveCard(card.Id, superpowerPoolEntity.Id);
            HandModifier.AddCard(handEntity, card);
            var record = History.AddRecord<DrawCardFromSuperpowerPoolRecord>();
            record.Card = CardIdData.CreateFromEntity(card);
            record.PoolId = superpowerPoolEntity.Id;
            record.HandId = handEntity.Id;
            // The player in the record is the card's owner, not read from the hand.
            record.PlayerId = EntityUtils.GetOwnerId(card);
            record.IsBlock = isBlock;
            return card;
        }
    }
}
