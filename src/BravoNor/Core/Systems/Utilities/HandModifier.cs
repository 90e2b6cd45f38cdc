using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Moves cards in and out of hands, keeping the hand's card list and the card's HandElement
    /// in step.
    /// </summary>
    public class HandModifier
    {
        [Inject]
        public EntityModel Model { private get; set; }

        public virtual void AddCard(Entity hand, Entity card)
        {
            hand.GetComponent<Hand>().CardIds.Add(card.Id);
            card.GetOrAddComponent<HandElement>().HandEntityId = hand.Id;
        }

        public virtual void RemoveCard(Entity hand, Entity card)
        {
            hand.GetComponent<Hand>().CardIds.Remove(card.Id);
            card.RemoveComponent<HandElement>();
        }

        /// <summary>
        /// Does nothing for a card that is in no hand.
        /// </summary>
        public virtual void RemoveCardFromContainingHand(int cardId)
        {
            var card = Model.GetEntityById(cardId);
            var handId = HandUtils.GetContainingHandId(card);
            if (handId != VirtualEntityIds.INVALID_ID)
            {
                RemoveCard(Model.GetEntityById(handId), card);
            }
        }
    }
}
