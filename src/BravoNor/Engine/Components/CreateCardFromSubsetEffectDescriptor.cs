/*
 * Describes creating a card from a subset chosen by an EntityQuery, with a flag to force the card
 * face down. The query is a pooled object: DeepCopyFrom and ToEffect both pass it through
 * EntityQueryUtils.DeepCopy, and returning to the pool hands it to EntityQueryUtils.ReturnToPool
 * and resets the flag to false.
 */
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Components
{
    public class CreateCardFromSubsetEffectDescriptor : EffectDescriptor, Component, Poolable, DeepCopyable
    {
        public bool ForceFaceDown = false;
        public EntityQuery SubsetQuery;

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            ForceFaceDown = false;
            SubsetQuery = EntityQueryUtils.ReturnToPool(SubsetQuery, instanceManager);
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            CreateCardFromSubsetEffectDescriptor domain = (CreateCardFromSubsetEffectDescriptor)source;
            ForceFaceDown = domain.ForceFaceDown;
            SubsetQuery = EntityQueryUtils.DeepCopy(domain.SubsetQuery, instanceManager);
        }

        public Effect ToEffect(InstanceManager instances, Entity effectEntity)
        {
            CreateCardFromSubsetEffect createCardFromSubsetEffect = instances.Acquire<CreateCardFromSubsetEffect>();
            createCardFromSubsetEffect.ForceFaceDown = ForceFaceDown;
            // Uses the same DeepCopy helper as DeepCopyFrom instead of handing over SubsetQuery,
            // whose reference this descriptor later passes to EntityQueryUtils.ReturnToPool.
            createCardFromSubsetEffect.SubsetQuery = EntityQueryUtils.DeepCopy(SubsetQuery, instances);
            return createCardFromSubsetEffect;
        }
    }
}
