/*
 * Picks a random card from the card database among those matching a subset query. It returns the
 * card's guid, or -1 when nothing matches. Both public overloads build a CardDataCriteria. The
 * lane overload also demands aquatic cards when the lane entity has WaterTerrain. The criteria
 * become a pooled query, run with a context built from the effect, and both go back to the pool
 * before the injected random generator picks one result.
 */
using System.Collections.Generic;
using BravoNor.Core;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems.Utilities
{
	public class CardFromSubsetFinder
	{
		[Inject]
		public CardDatabase CardDatabase { private get; set; }

		[Inject]
		public MtRandom Rng { private get; set; }

		[Inject]
		public InstanceManager Instances { private get; set; }

		[Inject]
		public EntityModel Model { private get; set; }

		public int FindCard (EntityQuery subsetQuery, int laneId, Engine.Effect effect)
		{
			CardDataCriteria criteria = CreateCriteria(subsetQuery, laneId);
			
			return FindCard(criteria, effect);
		}

		public int FindCard (EntityQuery subsetQuery, Engine.Effect effect)
		{
			CardDataCriteria criteria = new CardDataCriteria(subsetQuery, false);		

			return FindCard(criteria, effect);
		}

		private int FindCard (CardDataCriteria criteria, Engine.Effect effect)
		{
			IList<Entity> cards = FindCardsInSubset(criteria, effect);

			return PickRandomGuid(cards);
		}

		private IList<Entity> FindCardsInSubset (CardDataCriteria criteria, Engine.Effect effect)
		{
			EntityQuery query = criteria.ToQuery(Instances);
			EntityQueryContext context = effect.ToEntityQueryContext(Instances);

			IList<Entity> results = CardDatabase.FindEntities(query, context);

			// Only the query and context are returned; the result list stays in use for the random
			// pick.
			Instances.Return(query);
			Instances.Return(context);

			return results;
		}

		private int PickRandomGuid (IList<Entity> cards)
		{
			// An empty result gives -1 rather than indexing into an empty list.
			if (cards.Count == 0)
			{
				return -1;
			}
			int cardIndex = Rng.Next(cards.Count);
			return Card.GetGuid(cards[cardIndex]);
		}

		private CardDataCriteria CreateCriteria (EntityQuery subsetQuery, int laneId)
		{
			Entity lane = Model.GetEntityById(laneId);
			bool mustBeAquatic = lane.HasComponent<WaterTerrain>();
			return new CardDataCriteria(subsetQuery, mustBeAquatic);
		}
	}
}
