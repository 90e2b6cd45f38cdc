/*
 * Matches every entity whatever the context. It holds no state, so pooling and deep copy have
 * nothing to reset or copy.
 */
namespace BravoNor.Engine.Queries
{
    public class AlwaysMatchesQuery : EntityQuery, Poolable, DeepCopyable
    {
        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instances) { }

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            return true;
        }
    }
}
