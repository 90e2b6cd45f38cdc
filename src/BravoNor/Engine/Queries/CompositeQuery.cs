using System.Collections.Generic;
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Holds child queries; subclasses decide how their answers combine. The children belong to
    /// the composite and go back to the pool with it.
    /// </summary>
    public abstract class CompositeQuery : EntityQuery, Poolable, DeepCopyable
    {
        public readonly List<EntityQuery> Queries = new List<EntityQuery>();

        /// <summary>
        /// When set, the component queries added by MustHaveComponent and MustNotHaveComponent
        /// come from this pool.
        /// </summary>
        public InstanceManager InstanceManager;

        public abstract bool Matches(Entity entity, EntityQueryContext context);

        public void AddQuery(EntityQuery query)
        {
            Queries.Add(query);
        }

        public void MustHaveComponent<T>() where T : Component
        {
            var query = InstanceManager != null ? InstanceManager.Acquire<HasComponentQuery>() : new HasComponentQuery();
            query.ComponentType = typeof(T);
            AddQuery(query);
        }

        public void MustNotHaveComponent<T>() where T : Component
        {
            var query = InstanceManager != null ? InstanceManager.Acquire<LacksComponentQuery>() : new LacksComponentQuery();
            query.ComponentType = typeof(T);
            AddQuery(query);
        }

        public virtual void HandleReturnToPool(InstanceManager instanceManager)
        {
            foreach (EntityQuery query in Queries)
            {
                instanceManager.Return(query);
            }
            Queries.Clear();
            InstanceManager = null;
        }

        public virtual void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            CompositeQuery castSource = (CompositeQuery)source;
            Queries.Clear();
            foreach (EntityQuery query in castSource.Queries)
            {
                Queries.Add(EntityQueryUtils.DeepCopy(query, instanceManager));
            }
            InstanceManager = castSource.InstanceManager;
        }
    }
}
