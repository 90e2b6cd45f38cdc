/*
 * Undoes the continuous effects attached to a card. Each effect entity listed in the card's
 * EffectEntities is looked up in the model. For every target it still holds and every removable
 * descriptor it carries, one removal effect is built and queued on the EffectCollection. The
 * effect's target list is then cleared, so a later call for the same effect finds nothing to undo.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    public class ContinuousEffectRemover
    {
        [Inject]
        public InstanceManager Instances { private get; set; }

        [Inject]
        public EffectCollection Effects { private get; set; }

        [Inject]
        public EntityModel Model { private get; set; }

        public virtual void RemoveContinuousEffects(Entity card)
        {
            var associated = card.GetComponent<EffectEntities>();
            // A card with no attached effect entities has nothing to undo.
            if (associated == null) return;

            foreach (int id in associated.EntityIds)
            {
                Entity continuousEffect = Model.GetEntityById(id);
                RemoveActiveEffects(continuousEffect);
            }
        }

        public void RemoveActiveEffects(Entity continuousEffect)
        {
            var targets = continuousEffect.GetComponent<ActiveTargets>();
            // Returning early when there are no targets also makes a repeat call a no-op, because
            // the targets are cleared at the end.
            if (targets == null || targets.TargetIds.Count == 0) return;

            var effectDescriptors = continuousEffect.GetComponents<RemovableEffectDescriptor>();
            AddRemovalEffects(continuousEffect, effectDescriptors, targets);

            // The descriptor list goes back to the pool only after every removal effect has been
            // built from it.
            Instances.Return(effectDescriptors);

            // Clearing marks the effect as no longer applied to anyone.
            targets.TargetIds.Clear();
        }

        /// <summary>
        /// Builds one removal effect per target and descriptor pair. For example, 2 targets and 3
        /// descriptors queue 6 removal effects.
        /// </summary>
        void AddRemovalEffects(Entity continuousEffect, PoolableList<Component> removableEffectDescriptors, ActiveTargets activeTargets)
        {
            int sourceEntityId = continuousEffect.GetComponent<EffectEntity>().SourceId;
            Entity sourceEntity = Model.GetEntityById(sourceEntityId);

            foreach (int targetId in activeTargets.TargetIds)
            {
                foreach (RemovableEffectDescriptor descriptor in removableEffectDescriptors)
                {
                    AddRemovalEffect(continuousEffect, descriptor, sourceEntity, targetId);
                }
            }
        }

        void AddRemovalEffect(Entity continuousEffect, RemovableEffectDescriptor descriptor, Entity sourceEntity, int targetId)
        {
            // Each removal effect is credited to the continuous effect's source entity rather than
            // to the continuous effect itself.
            Effect removalEffect = descriptor.ToRemovalEffect(Instances, continuousEffect);
            removalEffect.SourceId = sourceEntity.Id;
            removalEffect.TargetId = targetId;
            // Target validation is switched off for the removal effect.
            removalEffect.RequiresTargetValidation = false;
            Effects.AddAfterCurrentGroup(removalEffect);
        }
    }
}
