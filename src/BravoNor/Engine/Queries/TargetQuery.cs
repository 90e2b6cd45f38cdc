/*
 * Compares a tested entity's id with the context's TargetId, keeping no state of its own.
 */
namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches the target of the current effect.
    /// </summary>
    public class TargetQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            return entity.Id == context.TargetId;
        }

        /// <summary>
        /// With no fields, returning to the pool and deep copying have nothing to do.
        /// </summary>
        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
