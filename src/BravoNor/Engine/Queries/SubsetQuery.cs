/*
 * Matches entities whose Tags component contains the configured Subset string. Entities without
 * Tags never match.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    public class SubsetQuery : EntityQuery, Poolable, DeepCopyable
    {
        #region Fields

        /// <summary>
        /// Tag name passed to Tags.HasTag. It is set to null when the instance returns to the pool,
        /// so it must be assigned again before reuse.
        /// </summary>
        public string Subset;

        #endregion

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var tags = entity.GetComponent<Tags>();
            if (tags == null)
            {
                return false;
            }
            return tags.HasTag(Subset);
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            Subset = null;
        }

        public void DeepCopyFrom(object source, InstanceManager instances)
        {
            Subset = ((SubsetQuery)source).Subset;
        }
    }
}
