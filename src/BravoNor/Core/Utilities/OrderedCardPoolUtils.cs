/*
 * Adds, removes and shuffles entries in the OrderedCardPool component of a pool entity. An entry
 * is acquired from the InstanceManager and given a card guid, plus the entity id when it is built
 * from an Entity. It is then placed at the top (index 0), at the bottom (the end) or at a random
 * index, as DeckPosition says. RemoveCard hands the entry back to the InstanceManager. Random
 * placement and shuffling both draw from the injected MtRandom.
 */
namespace BravoNor.Core.Utilities
{
    using System.Collections.Generic;
    using Engine;
    using Engine.Components;
    using Engine.Components.Data;
    using Engine.Effects;

    public class OrderedCardPoolUtils
    {
        [Inject]
        public EntityModel EntityModel
        {
            private get;
            set;
        }
        
        [Inject]
        public MtRandom Rng
        {
            private get;
            set;
        }

        [Inject]
        public InstanceManager Instances
        {
            private get;
            set;
        }

        public virtual bool IsCardInPool(int cardId, int poolId)
        {
            // Looks the card up by entity id through the pool component's own ContainsCardEntity.
            return this.GetCardPool(poolId).ContainsCardEntity(cardId);
        }

        public virtual void AddCard(Entity card, int poolId, DeckPosition position)
        {
            var entry = this.CreateCardEntry(card);
            this.AddCard(entry, poolId, position);
        }
        
        public virtual void AddCard(Entity card, OrderedCardPool cardPool, DeckPosition position)
        {
            var entry = this.CreateCardEntry(card);
            this.AddCard(entry, cardPool, position);
        }

        public virtual void AddCardGuid(int cardGuid, int poolId, DeckPosition position)
        {
            // Only Guid is set on entries built from a guid; EntityId keeps whatever value the
            // acquired entry has.
            var entry = this.CreateCardEntry(cardGuid);
            this.AddCard(entry, poolId, position);
        }

        public virtual void AddCardGuid(int cardGuid, OrderedCardPool cardPool, DeckPosition position)
        {
            var entry = this.CreateCardEntry(cardGuid);
            this.AddCard(entry, cardPool, position);
        }

        private void AddCard(CardPoolEntry entry, int poolId, DeckPosition position)
        {
            OrderedCardPool cardPool = this.GetCardPool(poolId);
            this.AddCard(entry, cardPool, position);
        }

        private void AddCard(CardPoolEntry entry, OrderedCardPool cardPool, DeckPosition position)
        {
            // A DeckPosition other than these three matches no case, so the acquired entry is not
            // inserted anywhere.
            switch (position)
            {
                case DeckPosition.Top:
                    AddCardToTop(entry, cardPool);
                    break;
                case DeckPosition.Bottom:
                    AddCardToBottom(entry, cardPool);
                    break;
                case DeckPosition.Random:
                    this.AddCardToRandomPosition(entry, cardPool);
                    break;
            }
        }

        private void AddCardToRandomPosition(CardPoolEntry entry, OrderedCardPool cardPool)
        {
            // The bound Count + 1 makes index Count possible, and Insert treats that as appending;
            // for example, 3 entries allow slots 0 through 3.
            var index = this.Rng.Next(cardPool.Entries.Count + 1);
            cardPool.Entries.Insert(index, entry);
        }

        private static void AddCardToBottom(CardPoolEntry entry, OrderedCardPool cardPool)
        {
            cardPool.Entries.Add(entry);
        }

        private static void AddCardToTop(CardPoolEntry entry, OrderedCardPool cardPool)
        {
            cardPool.Entries.Insert(0, entry);
        }

        /// <summary>
        /// Only the first entry whose EntityId matches is removed; if none matches, the pool is
        /// unchanged.
        /// </summary>
        public virtual void RemoveCard(int cardId, int deckId)
        {
            OrderedCardPool pool = this.GetCardPool(deckId);
            for (int i = 0; i < pool.Entries.Count; ++i)
            {
                CardPoolEntry poolEntry = pool.Entries[i];
                if (poolEntry.EntityId == cardId)
                {
                    pool.Entries.RemoveAt(i);
                    // The entry is taken out of the list before it is handed back, so the pool
                    // list does not keep an instance that has been returned.
                    Instances.Return(poolEntry);
                    return;
                }
            }
        }

        public virtual void ShuffleCardPool(int poolEntityId)
        {
            ShuffleEntityList(this.GetCardPool(poolEntityId).Entries, this.Rng);
        }

        /// <summary>
        /// Fisher–Yates shuffle that walks down from the last index and swaps each slot i with a
        /// slot j from 0 to i. For 3 entries, i = 2 picks j from 0 to 2, then i = 1 picks j from 0
        /// to 1. Lists of 0 or 1 entries are left as they are.
        /// </summary>
        private static void ShuffleEntityList(IList<CardPoolEntry> list, MtRandom rng)
        {
            for (var i = list.Count - 1; i >= 1; --i)
            {
                var j = rng.Next(i + 1);
                var tmp = list[i];
                list[i] = list[j];
                list[j] = tmp;
            }
        }

        private OrderedCardPool GetCardPool(int poolId)
        {
            return this.EntityModel.GetComponentByEntityId<OrderedCardPool>(poolId);
        }

        private CardPoolEntry CreateCardEntry(Entity card)
        {
            var guid = Card.GetGuid(card);
            var cardEntry = this.CreateCardEntry(guid);
            // Setting EntityId lets RemoveCard find this entry by the card's entity id later.
            cardEntry.EntityId = card.Id;
            return cardEntry;
        }

        private CardPoolEntry CreateCardEntry(int cardGuid)
        {
            var cardEntry = this.Instances.Acquire<CardPoolEntry>(false);
            cardEntry.Guid = cardGuid;
            return cardEntry;
        }
    }
}
