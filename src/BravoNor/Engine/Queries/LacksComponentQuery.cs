/*
 * Inverts HasComponentQuery.HasComponent for one ComponentType. A concrete type must match
 * exactly, and an abstract or interface type rules out any component of it.
 */
using System;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches entities holding no component of ComponentType: the opposite of HasComponentQuery.
    /// </summary>
    public class LacksComponentQuery : EntityQuery, Poolable, DeepCopyable
    {
        public Type ComponentType;

        public LacksComponentQuery() {}

        public LacksComponentQuery(Type componentType)
        {
            ComponentType = componentType;
        }

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            return !HasComponentQuery.HasComponent(entity, ComponentType);
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            // Cleared on return to the pool, so ComponentType must be set again before Matches is
            // called on a reused query.
            ComponentType = null;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            ComponentType = ((LacksComponentQuery)source).ComponentType;
        }
    }
}
