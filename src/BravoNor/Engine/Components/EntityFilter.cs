/*
 * Wraps an EntityQuery that is pooled and deep-copied through EntityQueryUtils; both methods are
 * virtual, and PlayerInfoCondition overrides them.
 */
namespace BravoNor.Engine.Components
{
	public class EntityFilter : Component, Poolable, DeepCopyable
	{
		public EntityQuery Query;

		public virtual void HandleReturnToPool(InstanceManager instanceManager)
		{
			// Query is replaced by whatever value ReturnToPool returns.
			Query = EntityQueryUtils.ReturnToPool(Query, instanceManager);
		}

		public virtual void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			EntityFilter castSource = (EntityFilter)source;
			Query = EntityQueryUtils.DeepCopy(castSource.Query, instanceManager);
		}
	}
}
