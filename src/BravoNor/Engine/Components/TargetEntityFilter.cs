/*
 * Extends EntityFilter with target-selection settings: the selection type, the target count, the
 * scope, the sort value and method, and an optional extra-target query. The scalar settings are
 * reset and copied directly. AdditionalTargetQuery is a pooled EntityQuery that this filter owns.
 * Pooling runs the base reset, restores each setting's default and returns the query to the pool.
 * A deep copy runs the base copy, copies the settings and then clones the query.
 * PrimaryTargetFilter and SecondaryTargetFilter inherit all of this unchanged.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Components
{
    public class TargetEntityFilter : EntityFilter
    {
        public TargetSelectionType SelectionType;

        public int NumTargets = 0;
        public TargetScopeType TargetScopeType;
        public TargetScopeSortValue TargetScopeSortValue;
        public TargetScopeSortMethod TargetScopeSortMethod;
        public AdditionalTargetType AdditionalTargetType;
        public EntityQuery AdditionalTargetQuery;

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);
            SelectionType = TargetSelectionType.All;
            NumTargets = 0;
            TargetScopeType = TargetScopeType.All;
            TargetScopeSortValue = TargetScopeSortValue.None;
            TargetScopeSortMethod = TargetScopeSortMethod.None;
            AdditionalTargetType = AdditionalTargetType.None;
            ReturnAdditionalTargetQuery(instanceManager);
        }

        public override void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            base.DeepCopyFrom(source, instanceManager);
            SelectionType = ((TargetEntityFilter)source).SelectionType;
            NumTargets = ((TargetEntityFilter)source).NumTargets;
            TargetScopeType = ((TargetEntityFilter)source).TargetScopeType;
            TargetScopeSortValue = ((TargetEntityFilter)source).TargetScopeSortValue;
            TargetScopeSortMethod = ((TargetEntityFilter)source).TargetScopeSortMethod;
            AdditionalTargetType = ((TargetEntityFilter)source).AdditionalTargetType;
            CopyAdditionalTargetQuery(source,instanceManager);
        }
        
        /// <summary>
        /// Sets the field to null after returning the query, so a later pooling pass cannot return
        /// the same query a second time.
        /// </summary>
        private void ReturnAdditionalTargetQuery(InstanceManager instanceManager)
        {
            if (AdditionalTargetQuery != null)
            {
                instanceManager.Return(AdditionalTargetQuery);
                AdditionalTargetQuery = null;
            }
        }

        /// <summary>
        /// Acquires an instance of the source query's runtime type, so a query of a derived type is
        /// cloned as that type before DeepCopyFrom fills it. A null source query leaves this filter
        /// with no query.
        /// </summary>
        private void CopyAdditionalTargetQuery(object source, InstanceManager instanceManager)
        {
            AdditionalTargetQuery = null;
            if(((TargetEntityFilter)source).AdditionalTargetQuery != null)
            {
                EntityQuery queryClone = (EntityQuery)instanceManager.Acquire(((TargetEntityFilter)source).AdditionalTargetQuery.GetType(),true);
                queryClone.DeepCopyFrom(((TargetEntityFilter)source).AdditionalTargetQuery, instanceManager);
                AdditionalTargetQuery = queryClone;
            }
        }               
    }
}
