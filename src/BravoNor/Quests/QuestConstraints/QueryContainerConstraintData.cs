/*
 * Base for constraint data that holds child constraints and merges their entity queries, in list
 * order, into one CompositeAllQuery for subclasses to use.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Queries;
namespace BravoNor.Quests.QuestConstraints
{
	public abstract class QueryContainerConstraintData
	{
		public List<QuestConstraintData> Constraints { get; set; }
		
		public QueryContainerConstraintData()
		{
			Constraints = new List<QuestConstraintData>();
		}
		
		protected EntityQuery CreateQueryFromChildConstraints()
		{
			CompositeAllQuery compositeAllQuery = new CompositeAllQuery();
			foreach (QuestConstraintData questConstraintData in Constraints)
			{
				// The cast is explicit, so a child that is not an EntityQueryConstraintData throws
				// InvalidCastException.
				EntityQueryConstraintData entityQueryConstraintData = (EntityQueryConstraintData)questConstraintData;
				EntityQuery query = entityQueryConstraintData.ToEntityQuery();
				compositeAllQuery.AddQuery(query);
			}
			return compositeAllQuery;
		}
	}
}
