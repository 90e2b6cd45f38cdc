/*
 * Holds the settings for a card search and turns them into a pooled CompositeAllQuery. Matching
 * cards must lack Unusable, match the query from CheatCardQuery.Create and match a copy of
 * SubsetQuery. They must also have Aquatic when MustBeAquatic is set. The caller receives the
 * composite and returns it to the InstanceManager.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems.Utilities
{
	public struct CardDataCriteria
	{
		public readonly EntityQuery SubsetQuery;
		public readonly bool MustBeAquatic;

		public CardDataCriteria (EntityQuery subsetQuery, bool mustBeAquatic)
		{
			SubsetQuery = subsetQuery;
			MustBeAquatic = mustBeAquatic;
		}

		public EntityQuery ToQuery (InstanceManager instances)
		{
			CompositeAllQuery query = instances.Acquire<CompositeAllQuery>();
			// The composite keeps the manager that supplied it and its sub-queries.
			query.InstanceManager = instances;
			AddUsableQuery(query);
			AddNotCheatsQuery(instances, query);
			AddSubtypeQuery(instances, query);
			AddAquaticQuery(query);
			return query;
		}

		private void AddNotCheatsQuery (InstanceManager instances, CompositeQuery query)
		{
			EntityQuery cheatsQuery = CheatCardQuery.Create(instances);
			query.AddQuery(cheatsQuery);
		}

		private static void AddUsableQuery (CompositeQuery query)
		{
			query.MustNotHaveComponent<Unusable>();
		}

		private void AddAquaticQuery (CompositeQuery query)
		{
			if (MustBeAquatic)
			{
				query.MustHaveComponent<Aquatic>();
			}
		}

		private void AddSubtypeQuery (InstanceManager instances, CompositeQuery query)
		{
			// SubsetQuery itself is not added; the composite holds a deep copy drawn from the same
			// InstanceManager.
			EntityQuery copiedQuery = EntityQueryUtils.DeepCopy(SubsetQuery, instances);
			query.AddQuery(copiedQuery);
		}
	}
}
