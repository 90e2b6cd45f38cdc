/*
 * Matches entities whose LethalDamageList names at least one potential killer that satisfies the
 * nested Query. This instance owns the nested query. When this query goes back to the pool, the
 * nested one is returned and cleared. Deep copy builds a separate copy through CopyUtils.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    public class KilledByQuery : EntityQuery, Poolable, DeepCopyable
    {
        #region Fields

        /// <summary>
        /// Applied to each potential killer entity, not to the killed entity itself.
        /// </summary>
        public EntityQuery Query;

        #endregion

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            if (Query != null) {
                instanceManager.Return(Query);
                Query = null;
            }
        }

        public void DeepCopyFrom(object source, InstanceManager instances)
        {
            var castedSource = (KilledByQuery)source;
            Query = CopyUtils.Copy(castedSource.Query, instances);
        }

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var lethalDamage = entity.GetComponent<LethalDamageList>();
            if (lethalDamage == null) {
                return false;
            }
            return HasMatchingKiller(lethalDamage, context);
        }

        private bool HasMatchingKiller(LethalDamageList lethalDamage, EntityQueryContext context)
        {
            // Stops at the first matching killer. An empty PotentialKillers list gives no match.
            foreach (int killerId in lethalDamage.PotentialKillers)
            {
                if (IsMatchkingKiller(killerId, context))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsMatchkingKiller(int killerId, EntityQueryContext context)
        {
            // Killer ids that no longer resolve to an entity are skipped, and the loop moves on to
            // the next one.
            Entity killerEntity = context.GetEntity(killerId);
            return killerEntity != null && Query.Matches(killerEntity, context);
        }
    }
}
