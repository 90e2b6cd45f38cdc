/*
 * Decides by components alone: an entity needs Card and none of Health, Attack or Environment, and
 * with no settings, pooling and copying leave it unchanged.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches trick cards: cards that are neither fighters nor environments.
    /// </summary>
    public class TrickQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            // A card with Health or Attack alone still fails here.
            return entity.HasComponent<Card>()
                && !entity.HasComponent<Health>()
                && !entity.HasComponent<Attack>()
                && !entity.HasComponent<Environment>();
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
