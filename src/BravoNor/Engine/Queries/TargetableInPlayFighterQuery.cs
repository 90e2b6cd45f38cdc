/*
 * Joins three sub-queries that must all match: a fighter check, an alive check and a
 * targetable-in-field-of-play check. They run in that order and stop at the first failure. The
 * parameterless constructor builds the default implementations, and the other constructor takes
 * any three queries in their place.
 */
namespace BravoNor.Engine.Queries
{
    public class TargetableInPlayFighterQuery : EntityQuery, Poolable, DeepCopyable
    {
        public TargetableInPlayFighterQuery()
        {
            FighterQuery = new FighterQuery();
            AliveQuery = new IsAliveQuery();
            InPlayQuery = new IsTargetableInFieldOfPlayQuery();
        }

        public TargetableInPlayFighterQuery(EntityQuery fighterQuery, EntityQuery aliveQuery, EntityQuery inPlayQuery)
        {
            this.FighterQuery = fighterQuery;
            AliveQuery = aliveQuery;
            InPlayQuery = inPlayQuery;
        }

        /// <summary>
        /// Set only in the constructors. Neither pooling nor deep copy touches these three fields.
        /// </summary>
        private readonly EntityQuery FighterQuery;
        private readonly EntityQuery AliveQuery;
        private readonly EntityQuery InPlayQuery;

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instances) { }

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            if (!FighterQuery.Matches(entity, context))
            {
                return false;
            }
            if (!AliveQuery.Matches(entity, context))
            {
                return false;
            }
            if (!InPlayQuery.Matches(entity, context))
            {
                return false;
            }
            return true;
        }
    }
}
