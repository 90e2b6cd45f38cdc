/*
 * Matches entities whose Attack component's AttackValue carries at least one modifier. It counts
 * modifiers rather than looking at the resulting attack, and entities without Attack never match.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    public class ModifiedAttackQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var attack = entity.GetComponent<Attack>();
            if (attack == null) {
                return false;
            }

            return attack.AttackValue.Modifiers.Count > 0;
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
