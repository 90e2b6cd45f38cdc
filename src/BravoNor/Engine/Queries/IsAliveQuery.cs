/*
 * Wraps the static IsAlive test, which EffectEntityOwnerIsAliveQuery also calls with the entity it
 * looks up.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches fighters that are still alive: health above 0 and not dead.
    /// </summary>
    public class IsAliveQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            return IsAlive(entity);
        }

        public static bool IsAlive(Entity entity)
        {
            // Null and Dead-marked entities fail first, so a Dead entity is never alive, whatever
            // its health.
            if (entity == null || entity.HasComponent<Dead>())
            {
                return false;
            }
            var health = entity.GetComponent<Health>();
            // An entity with no Health component is not alive, and health of exactly 0 fails.
            return health != null && health.CalculateHealth() > 0;
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
