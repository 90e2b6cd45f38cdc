using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Moves cards in and out of discard piles, keeping the pile's card list and the card's
    /// DiscardPileElement in step.
    /// </summary>
    public class DiscardPileModifier
    {
        [Inject]
        public EntityModel Model { private get; set; }

        public virtual void AddCard(int cardId, int discardPileId)
        {
            Model.GetComponentByEntityId<DiscardPile>(discardPileId).CardIds.Add(cardId);
            Model.GetEntityById(cardId).GetOrAddComponent<DiscardPileElement>().DiscardPileId = discardPileId;
        }

        public virtual void RemoveCard(int cardId, int discardPileId)
        {
            Model.GetComponentByEntityId<DiscardPile>(discardPileId).CardIds.Remove(cardId);
            Model.GetEntityById(cardId).RemoveComponent<DiscardPileElement>();
        }
    }
}
