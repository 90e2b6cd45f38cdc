using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches dying entities whose on-death abilities fire: face up and dead, marked for death or out of health.
    /// </summary>
    public class WillTriggerOnDeathEffectsQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            if (entity.HasComponent<FaceDown>())
            {
                return false;
            }
            if (entity.HasComponent<Dead>() || entity.HasComponent<MarkedForDeath>())
            {
                return true;
            }
            var health = entity.GetComponent<Health>();
            return health != null && health.CalculateHealth() <= 0;
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
