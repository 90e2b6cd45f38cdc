/*
 * Describes creating AmountToCreate cards of the card with CardGuid at a DeckPosition. ToEffect
 * moves the three fields unchanged into a pooled CreateCardInDeckEffect, DeepCopyFrom copies them
 * one by one, and pooling restores the invalid guid, a zero amount and Top.
 */
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Components
{
    public class CreateCardInDeckEffectDescriptor : EffectDescriptor, Component, Poolable, DeepCopyable
    {
        /// <summary>
        /// Starts as INVALID_CARD_GUID, so a descriptor that was never filled in carries an id that
        /// Card.ValidId rejects.
        /// </summary>
        public int CardGuid = Card.INVALID_CARD_GUID;
        public int AmountToCreate;
        public DeckPosition DeckPosition;

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            CardGuid = Card.INVALID_CARD_GUID;
            AmountToCreate = 0;
            DeckPosition = DeckPosition.Top;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            CardGuid = ((CreateCardInDeckEffectDescriptor)source).CardGuid;
            AmountToCreate = ((CreateCardInDeckEffectDescriptor)source).AmountToCreate;
            DeckPosition = ((CreateCardInDeckEffectDescriptor)source).DeckPosition;
        }

        public Effect ToEffect(InstanceManager instances, Entity effectEntity)
        {
            CreateCardInDeckEffect createCardInDeckEffect = instances.Acquire<CreateCardInDeckEffect>();
            createCardInDeckEffect.CardGuid = CardGuid;
            createCardInDeckEffect.AmountToCreate = AmountToCreate;
            createCardInDeckEffect.DeckPosition = DeckPosition;
            return createCardInDeckEffect;
        }
    }
}
