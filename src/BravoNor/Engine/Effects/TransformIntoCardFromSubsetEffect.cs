/*
 * Effect that carries an entity query for a card subset, handing the query to EntityQueryUtils
 * when the effect is returned to the pool or copied.
 */
using BravoNor.Engine.Utilities;

namespace BravoNor.Engine.Effects
{
    public class TransformIntoCardFromSubsetEffect : NonBlockingEffect
    {
        public EntityQuery SubsetQuery = null;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            // The field takes whatever ReturnToPool returns instead of keeping the query that was
            // handed back.
            SubsetQuery = EntityQueryUtils.ReturnToPool(SubsetQuery, instanceManager);
            base.HandleReturnToPool(instanceManager);
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            var transformEffect = (TransformIntoCardFromSubsetEffect)source;
            // The query is copied through EntityQueryUtils.DeepCopy before the base copy runs.
            SubsetQuery = EntityQueryUtils.DeepCopy(transformEffect.SubsetQuery, instanceManager);
            base.DeepCopyFrom(source, instanceManager);
        }
    }
}
