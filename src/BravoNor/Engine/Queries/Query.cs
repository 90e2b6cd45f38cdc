using System;
using System.Reflection;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Base of the data-only queries: their settings are public properties, which a return to the
    /// pool sets back to their defaults and a deep copy takes over from the source.
    /// </summary>
    public abstract class Query : EntityQuery, Poolable, DeepCopyable
    {
        public abstract bool Matches(Entity entity, EntityQueryContext context);

        public virtual void HandleReturnToPool(InstanceManager instanceManager)
        {
            foreach (PropertyInfo property in GetSettings())
            {
                Type type = property.PropertyType;
                property.SetValue(this, type.IsValueType ? Activator.CreateInstance(type) : null);
            }
        }

        public virtual void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            foreach (PropertyInfo property in GetSettings())
            {
                property.SetValue(this, property.GetValue(source));
            }
        }

        private PropertyInfo[] GetSettings()
        {
            return GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
        }
    }
}
