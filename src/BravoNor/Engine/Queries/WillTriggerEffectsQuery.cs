using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches entities whose abilities still fire: not dead, not face down, and alive when they have health.
    /// </summary>
    public class WillTriggerEffectsQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            return WillTriggerEffects(entity);
        }

        public static bool WillTriggerEffects(Entity entity)
        {
            if (entity == null || entity.HasComponent<Dead>() || entity.HasComponent<FaceDown>())
            {
                return false;
            }
            var health = entity.GetComponent<Health>();
            return health == null || health.CalculateHealth() > 0;
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
