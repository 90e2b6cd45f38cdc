/*
 * An effect descriptor that holds a pooled subset query, which it owns. ToEffect acquires a
 * TransformIntoCardFromSubsetEffect and gives it its own deep copy of the query, so the descriptor
 * and each effect can be returned to the pool separately. Pooling hands the query to
 * EntityQueryUtils and keeps whatever that call returns.
 */
using BravoNor.Engine.Effects;
using BravoNor.Engine;

namespace BravoNor.Engine.Components
{
	public class TransformIntoCardFromSubsetEffectDescriptor : EffectDescriptor
	{
		public EntityQuery SubsetQuery;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			SubsetQuery = EntityQueryUtils.ReturnToPool(SubsetQuery, instanceManager);
		}

		public Effect ToEffect(InstanceManager instances, Entity effectEntity)
		{
			TransformIntoCardFromSubsetEffect newEffect = instances.Acquire<TransformIntoCardFromSubsetEffect>(true);
			newEffect.SubsetQuery = EntityQueryUtils.DeepCopy(this.SubsetQuery, instances);
			return newEffect;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			TransformIntoCardFromSubsetEffectDescriptor sourceDescriptor = (TransformIntoCardFromSubsetEffectDescriptor)source;
			SubsetQuery = EntityQueryUtils.DeepCopy(sourceDescriptor.SubsetQuery, instanceManager);
		}
	}
}
