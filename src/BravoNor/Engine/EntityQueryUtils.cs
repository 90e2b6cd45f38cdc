/*
 * Provides null-tolerant helpers for returning EntityQuery instances to the pool and copying them.
 */
namespace BravoNor.Engine
{
	public static class EntityQueryUtils
	{

		/// <summary>
		/// Always returns null, so a caller can write field = ReturnToPool(field, instances) and
		/// drop its reference in one step.
		/// </summary>
		public static EntityQuery ReturnToPool(EntityQuery query, InstanceManager instances)
		{
			if (query != null) instances.Return(query);
			return null;
		}

		/// <summary>
		/// Acquires an instance of the source's runtime type, with injection, so a subclass is
		/// copied into its own type.
		/// </summary>
		public static EntityQuery DeepCopy(EntityQuery source, InstanceManager instances)
		{
			if (source != null)
			{
				EntityQuery copy = (EntityQuery)instances.Acquire(source.GetType(), true);
				copy.DeepCopyFrom(source, instances);
				return copy;
			}
			return null;
		}
	}
}
