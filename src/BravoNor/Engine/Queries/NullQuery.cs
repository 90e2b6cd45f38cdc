/*
 * Rejects every entity and holds no state, so its pool reset and deep copy do nothing.
 */
namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches nothing.
    /// </summary>
    public class NullQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            return false;
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
