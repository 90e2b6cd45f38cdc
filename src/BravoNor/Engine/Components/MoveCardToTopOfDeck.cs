/*
 * Holds a card guid, a turn number and an optional player query; the query is pooled on its own,
 * so reset returns it to the pool and copy builds a fresh one.
 */
namespace BravoNor.Engine.Components
{
	public class MoveCardToTopOfDeck : Component, Poolable, DeepCopyable
	{
		public int CardGuid;
		public EntityQuery PlayerQuery;
		public int TurnNumber;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			CardGuid = VirtualEntityIds.INVALID_ID;
			TurnNumber = 0;

			if (PlayerQuery != null)
			{
				instanceManager.Return(PlayerQuery);
			}
			PlayerQuery = null;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			MoveCardToTopOfDeck sourceData = (MoveCardToTopOfDeck)source;
			PlayerQuery = ClonePlayerQuery(sourceData, instanceManager);
			CardGuid = sourceData.CardGuid;
			TurnNumber = sourceData.TurnNumber;
		}

		private EntityQuery ClonePlayerQuery(MoveCardToTopOfDeck source, InstanceManager instanceManager)
		{
			if (source.PlayerQuery != null)
			{
				// Acquires by the source query's runtime type, so a query subclass is copied as
				// that subclass rather than as the base type.
				EntityQuery query = (EntityQuery)instanceManager.Acquire(source.PlayerQuery.GetType(), true);
				query.DeepCopyFrom(source.PlayerQuery, instanceManager);
				return query;
			}

			return null;
		}
	}
}
