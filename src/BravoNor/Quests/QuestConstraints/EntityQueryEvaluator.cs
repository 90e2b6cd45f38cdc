/*
 * Collects the entity query of each EntityQueryConstraintData into one CompositeAllQuery and tests
 * entities against it with the given context.
 */
using BravoNor.Engine;
using BravoNor.Engine.Queries;
namespace BravoNor.Quests.QuestConstraints
{
	public class EntityQueryEvaluator : EntityConstraintEvaluator
	{
		private bool Any;
		
		private readonly CompositeAllQuery Query;
		
		public EntityQueryEvaluator()
		{
			Query = new CompositeAllQuery();
		}
		
		public void HandleConstraintData(QuestConstraintData data)
		{
			EntityQueryConstraintData entityQueryConstraintData = data as EntityQueryConstraintData;
			if (entityQueryConstraintData != null)
			{
				Any = false;
				// Queries are appended in arrival order, and data of other types is ignored.
				Query.AddQuery(entityQueryConstraintData.ToEntityQuery());
			}
		}
		
		public bool EntityMatches(Entity entity, EntityQueryContext context)
		{
			return Any || Query.Matches(entity, context);
		}
	}
}
