/*
 * A Multiplier that carries an optional pooled EntityQuery, returned to the pool on reset and
 * deep-copied into a fresh instance on copy.
 */
namespace BravoNor.Engine.Components
{
	public class QueryMultiplier : Multiplier
	{
		public EntityQuery Query = null;

		public override void HandleReturnToPool(InstanceManager instanceManager)
		{
			base.HandleReturnToPool(instanceManager);
			if (Query != null)
			{
				instanceManager.Return(Query);
			}
			Query = null;
		}

		public override void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			base.DeepCopyFrom(source, instanceManager);
			// Cleared first, so a null source query leaves this copy without a query.
			Query = null;

			if (((QueryMultiplier)source).Query != null)
			{
				EntityQuery query = (EntityQuery)instanceManager.Acquire(((QueryMultiplier)source).Query.GetType(), true);
				query.DeepCopyFrom(((QueryMultiplier)source).Query, instanceManager);
				Query = query;
			}
		}
	}
}
