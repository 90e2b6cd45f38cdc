namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches the entity the query is evaluated for (the context's self).
    /// </summary>
    public class SelfQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            return entity.Id == context.SelfId;
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
