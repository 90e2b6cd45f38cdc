/*
 * Matches entities whose Health component's MaxHealth carries at least one modifier. It counts
 * modifiers rather than looking at the resulting value, and entities without Health never match.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    public class ModifiedHealthQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var health = entity.GetComponent<Health>();
            if (health == null) {
                return false;
            }

            return health.MaxHealth.Modifiers.Count > 0;
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
