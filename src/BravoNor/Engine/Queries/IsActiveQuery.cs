/*
 * Treats an entity as active when it has no FaceDown component. Any entity matches unless it
 * carries FaceDown, whatever its other components.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    public class IsActiveQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            return !entity.HasComponent<FaceDown>();
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
