/*
 * Matches only the entity whose id equals the drawn-card id stored in the current effect data
 * under EffectValue.DrawnCardId. It has no fields, so pooling and copying do nothing.
 */
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Queries
{
    public class DrawnCardQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var drawnCardId = context.EffectData.GetEntityId(EffectValue.DrawnCardId);
            return entity.Id == drawnCardId;
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instances) { }
    }
}
