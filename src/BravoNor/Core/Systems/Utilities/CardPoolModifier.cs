using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Puts cards into and takes them out of an ordered card pool, marking each card as an element
    /// of the pool while it is there. Cards added without a position go to the bottom, so a pool
    /// follows the order of its list.
    /// </summary>
    public abstract class CardPoolModifier
    {
        [Inject]
        public OrderedCardPoolUtils PoolUtils { private get; set; }
        [Inject]
        public EntityModel Model { private get; set; }

        protected abstract void MarkAsElement(Entity card);
        protected abstract void UnmarkAsElement(Entity card);

        public virtual void AddCard(Entity card, OrderedCardPool cardPool)
        {
            AddCardAt(card, cardPool, DeckPosition.Bottom);
        }

        public virtual void AddCardAt(Entity card, OrderedCardPool cardPool, DeckPosition position)
        {
            PoolUtils.AddCard(card, cardPool, position);
            MarkAsElement(card);
        }

        public virtual void AddCardGuid(int cardGuid, OrderedCardPool cardPool)
        {
            PoolUtils.AddCardGuid(cardGuid, cardPool, DeckPosition.Bottom);
        }

        public virtual void RemoveCard(int cardId, int poolId)
        {
            PoolUtils.RemoveCard(cardId, poolId);
            Entity card = Model.GetEntityById(cardId);
            if (card != null)
            {
                UnmarkAsElement(card);
            }
        }
    }
}
