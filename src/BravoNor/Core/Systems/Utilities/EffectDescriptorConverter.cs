/*
 * Builds lists of effects from one descriptor, one new effect per target id.
 * CreateEffectsForTargets uses ToEffect and CreateRemovalEffectsForTargets uses ToRemovalEffect.
 * SetOrigin stamps each effect with its target, the source id, the effect entity's id and the
 * source's owner.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Makes a descriptor's effect, or the effect that undoes it, once for each target, from the
    /// given source and effect entity. The list comes from the pool; the caller returns it.
    /// </summary>
    public class EffectDescriptorConverter
    {
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public EntityModel Model { private get; set; }

        public virtual PoolableList<Effect> CreateEffectsForTargets(EffectDescriptor descriptor, IEnumerable<int> targetIds, int sourceId, Entity effectEntity)
        {
            var effects = Instances.Acquire<PoolableList<Effect>>(false);
            // Targets are taken in the order given. An empty sequence gives an empty list, and a
            // repeated id gives a second effect.
            foreach (int targetId in targetIds)
            {
                effects.Add(SetOrigin(descriptor.ToEffect(Instances, effectEntity), targetId, sourceId, effectEntity));
            }
            return effects;
        }

        public virtual PoolableList<Effect> CreateRemovalEffectsForTargets(RemovableEffectDescriptor descriptor, IEnumerable<int> targetIds, int sourceId, Entity effectEntity)
        {
            var effects = Instances.Acquire<PoolableList<Effect>>(false);
            // Same loop as above, using the effect that undoes the descriptor.
            foreach (int targetId in targetIds)
            {
                effects.Add(SetOrigin(descriptor.ToRemovalEffect(Instances, effectEntity), targetId, sourceId, effectEntity));
            }
            return effects;
        }

        private Effect SetOrigin(Effect effect, int targetId, int sourceId, Entity effectEntity)
        {
            effect.TargetId = targetId;
            effect.SourceId = sourceId;
            effect.EffectEntityId = effectEntity.Id;
            // A source without an Owner component gives INVALID_ID as the player.
            var owner = Model.GetComponentByEntityId<Owner>(sourceId);
            effect.PlayerId = owner == null ? Entity.INVALID_ID : owner.OwnerId;
            return effect;
        }
    }
}
