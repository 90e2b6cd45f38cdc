/*
 * Resets a card entity in place, so it keeps its id. The components that IsKept accepts stay;
 * every other component goes, and so does every entity listed in the card's EffectEntities. The
 * gaps are then filled from a fresh entity that CardEntityFactory builds from the card's guid, and
 * that fresh entity is removed from the model afterwards. Any effect entities listed in the copied
 * EffectEntities get the card's id as their SourceId. Reset also writes a CardResetRecord;
 * ResetWithoutRecord does not.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Takes a card back to its printed state when it leaves play: it is copied again from its
    /// backing entity, with new effect entities, and keeps only its owner and the place it is in.
    /// </summary>
    public class CardResetter
    {
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public CardEntityFactory CardEntityFactory { private get; set; }
        [Inject]
        public History History { private get; set; }

        public virtual void Reset(Entity card)
        {
            // The record then names no effect entity.
            Reset(card, Entity.INVALID_ID);
        }

        public virtual void Reset(Entity card, int effectEntityId)
        {
            // The record is written only when the reset took place.
            if (ResetWithoutRecord(card))
            {
                var record = History.AddRecord<CardResetRecord>();
                record.CardId = card.Id;
                record.TargetId = card.Id;
                record.EffectEntityId = effectEntityId;
            }
        }

        /// <summary>
        /// False, and the card left as it is, when it has no backing entity.
        /// </summary>
        public virtual bool ResetWithoutRecord(Entity card)
        {
            Entity backing = CardEntityFactory.GetBackingEntity(Card.GetGuid(card));
            if (backing == null)
            {
                return false;
            }
            // Kept components are gathered before anything is removed.
            var kept = new List<Component>();
            foreach (Component component in card.Components)
            {
                if (IsKept(component))
                {
                    kept.Add(component);
                }
            }
            // This runs while the old EffectEntities is still on the card, since that component is
            // not kept and is removed in the loop below.
            RemoveEffectEntities(card);
            // The guid is read now because the Card component is not kept and is removed below.
            int guid = Card.GetGuid(card);
            // A copy is iterated because components are removed from the card inside the loop.
            foreach (Component component in new List<Component>(card.Components))
            {
                if (!kept.Contains(component))
                {
                    card.RemoveComponent(component.GetType());
                }
            }
            Entity fresh = CardEntityFactory.CreateCardEntity(guid);
            foreach (Component component in new List<Component>(fresh.Components))
            {
                // Only types the card lacks are moved, so the kept Owner and element components
                // are not replaced; the fresh entity's copies of those stay behind on it.
                if (!card.HasComponent(component.GetType()))
                {
                    fresh.Components.Remove(component);
                    card.Components.Add(component);
                }
            }
            RepointEffectEntities(card);
            // The fresh entity, left holding only what was not moved, is dropped from the model.
            Model.RemoveEntity(fresh);
            return true;
        }

        private static bool IsKept(Component component)
        {
            return component is Owner || component is HandElement || component is DeckElement
                || component is LaneElement || component is DiscardPileElement
                || component is SuperpowerPoolElement || component is OneTimeEffectZoneElement;
        }

        private void RemoveEffectEntities(Entity card)
        {
            var effectEntities = card.GetComponent<EffectEntities>();
            if (effectEntities == null)
            {
                return;
            }
            foreach (int id in effectEntities.EntityIds)
            {
                Entity effectEntity = Model.GetEntityById(id);
                if (effectEntity != null)
                {
                    Model.RemoveEntity(effectEntity);
                }
            }
        }

        private void RepointEffectEntities(Entity card)
        {
            var effectEntities = card.GetComponent<EffectEntities>();
            if (effectEntities == null)
            {
                return;
            }
            foreach (int id in effectEntities.EntityIds)
            {
                var effectEntity = Model.GetComponentByEntityId<EffectEntity>(id);
                if (effectEntity != null)
                {
                    effectEntity.SourceId = card.Id;
                }
            }
        }
    }
}
