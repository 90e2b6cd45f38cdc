using System;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches entities holding a component of ComponentType. A concrete type must match exactly,
    /// as Entity.HasComponent does; an interface or abstract type matches any component of it.
    /// </summary>
    public class HasComponentQuery : EntityQuery, Poolable, DeepCopyable
    {
        public Type ComponentType;

        public HasComponentQuery() {}

        public HasComponentQuery(Type componentType)
        {
            ComponentType = componentType;
        }

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            return HasComponent(entity, ComponentType);
        }

        /// <summary>
        /// A pooled query for component T; the caller returns it.
        /// </summary>
        public static HasComponentQuery GetInstance<T>(InstanceManager instances) where T : Component
        {
            var query = instances.Acquire<HasComponentQuery>(false);
            query.ComponentType = typeof(T);
            return query;
        }

        public static bool HasComponent(Entity entity, Type componentType)
        {
            if (!componentType.IsAbstract)
            {
                return entity.HasComponent(componentType);
            }
            foreach (Component component in entity.Components)
            {
                if (componentType.IsInstanceOfType(component))
                {
                    return true;
                }
            }
            return false;
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            ComponentType = null;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            ComponentType = ((HasComponentQuery)source).ComponentType;
        }
    }
}
