namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches exactly the entities its inner Query does not match. It owns the inner query.
    /// </summary>
    public class NotQuery : EntityQuery, Poolable, DeepCopyable
    {
        public EntityQuery Query;

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            return !Query.Matches(entity, context);
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            Query = EntityQueryUtils.ReturnToPool(Query, instanceManager);
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            Query = EntityQueryUtils.DeepCopy(((NotQuery)source).Query, instanceManager);
        }
    }
}
