/*
 * Condition that owns a pooled EntityQuery plus an evaluation mode. Pool reset returns the query
 * to the InstanceManager and sets the mode to All. Deep copy acquires a new query of the source
 * query's exact runtime type and fills it with that query's DeepCopyFrom, so subclass query types
 * survive copying.
 */
namespace BravoNor.Engine.Components
{
    public class QueryEntityCondition : EntityFilter, Condition
    {
        public EntityQuery Finder;
        public QueryEntityConditionEvaluationType ConditionEvaluationType;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);
            if (Finder != null)
            {
                instanceManager.Return(Finder);
                Finder = null;
            }
            ConditionEvaluationType = QueryEntityConditionEvaluationType.All;
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            base.DeepCopyFrom(source, instanceManager);
            // Starts from null so that a source with no query leaves this condition with none too.
            Finder = null;
            if (((QueryEntityCondition)source).Finder != null)
            {
                EntityQuery entityQuery = (EntityQuery)instanceManager.Acquire(
                    ((QueryEntityCondition)source).Finder.GetType(),
                    true
                );
                entityQuery.DeepCopyFrom(((QueryEntityCondition)source).Finder, instanceManager);
                Finder = entityQuery;
            }
            ConditionEvaluationType = ((QueryEntityCondition)source).ConditionEvaluationType;
        }
    }
}
