/*
 * Describes drawing DrawAmount cards from a subset picked by an EntityQuery. ToEffect builds a
 * pooled DrawCardFromSubsetAbilityEffect and passes the query through EntityQueryUtils.DeepCopy,
 * DeepCopyFrom uses the same helper, and pooling hands the query to EntityQueryUtils.ReturnToPool
 * and zeroes the draw count.
 */
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Components
{
    public class DrawCardFromSubsetEffectDescriptor : EffectDescriptor, Component, Poolable, DeepCopyable
    {
        public EntityQuery SubsetQuery;
        public int DrawAmount;

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            // The field takes whatever ReturnToPool returns, so that helper decides what this
            // descriptor holds afterwards.
            SubsetQuery = EntityQueryUtils.ReturnToPool(SubsetQuery, instanceManager);
            DrawAmount = 0;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            DrawCardFromSubsetEffectDescriptor sourceComponent = (DrawCardFromSubsetEffectDescriptor)source;
            SubsetQuery = EntityQueryUtils.DeepCopy(sourceComponent.SubsetQuery, instanceManager);
            DrawAmount = sourceComponent.DrawAmount;
        }

        public Effect ToEffect(InstanceManager instances, Entity effectEntity)
        {
            DrawCardFromSubsetAbilityEffect effect = instances.Acquire<DrawCardFromSubsetAbilityEffect>();
            effect.SubsetQuery = EntityQueryUtils.DeepCopy(SubsetQuery, instances);
            effect.DrawAmount = DrawAmount;
            return effect;
        }
    }
}
