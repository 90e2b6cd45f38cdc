using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /*  Matches entities that have a health at or below 0 **after** calculating their health modifications.
     *
     *  \ingroup query
     */
    public class ZeroHealthQuery : EntityQuery, Poolable, DeepCopyable
    {
        /// <summary>
        /// This query holds no state, so there is nothing to reset or copy.
        /// </summary>
        public void HandleReturnToPool(InstanceManager instanceManager)
        {
        }
        
        /// <summary>
        /// Entities with no Health never match. Uses the calculated health, so 0 or -3 match and 1
        /// does not.
        /// </summary>
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var health = entity.GetComponent<Health>();
            return health != null && 0 >= health.CalculateHealth();
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
        }
    }
}
