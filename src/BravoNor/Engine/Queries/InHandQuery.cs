/*
 * Tests only an entity's HandElement and holds no state, so its pool reset and deep copy do
 * nothing.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches cards held in a hand.
    /// </summary>
    public class InHandQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var handElement = entity.GetComponent<HandElement>();
            // A HandElement whose HandEntityId is INVALID_ID counts as not in a hand.
            return handElement != null && handElement.HandEntityId != VirtualEntityIds.INVALID_ID;
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
