using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems.Utilities
{
	public class QueryEntityConditionEvaluator : ConditionEvaluator
	{
		[Inject]
		public EntityFinder EntityFinder { private get; set; }

		public bool Evaluate (Condition condition, Entity effectEntity, EntityQueryContext context)
		{
			QueryEntityCondition queryCondition = (QueryEntityCondition) condition;
			QueryEntityConditionEvaluationType evaluationType = queryCondition.ConditionEvaluationType;
			foreach (Entity entity in EntityFinder.FindEntities(queryCondition.Finder, context))
			{
				bool matches = queryCondition.Query.Matches(entity, context);
				// All returns false on the first entity that fails to match, and
				// Any returns true on the first match. With no entities found, the
				// first type gives true and the second gives false.
				switch (queryCondition.ConditionEvaluationType)
				{
					case QueryEntityConditionEvaluationType.All:
						if (!matches) return false;
						break;
					case QueryEntityConditionEvaluationType.Any:
						if (matches) return true;
						break;
				}
			}
			return evaluationType == QueryEntityConditionEvaluationType.All;
		}
	}
}
