/*
 * Matches entities whose card guid, read through Card.GetGuid, equals the configured Guid.
 */
using System;
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    public class CardGuidQuery : EntityQuery, Poolable, DeepCopyable
    {
        #region Fields

        /// <summary>
        /// Starts at -1 and goes back to -1 when returned to the pool, so a recycled instance
        /// compares the same way as a new one.
        /// </summary>
        public int Guid = -1;

        #endregion

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            Guid = -1;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            Guid = ((CardGuidQuery)source).Guid;
        }

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            return Card.GetGuid(entity) == Guid;
        }
    }
}
