/*
 * On each TurnEndEffect, adds one to the Count of the TurnCounter component on every entity that
 * has one. The query comes from the InstanceManager pool for each effect and goes back to the pool
 * after the loop.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems
{
	public class TurnCountSystem : EffectSystem
	{
		[Inject]
		public InstanceManager Instances { private get; set; }

		[Inject]
		public EntityFinder Finder { private get; set; }

		public void RegisterEffectHandlers(EffectRouter router)
		{
			router.RegisterForEffect<TurnEndEffect>(ProcessEffect);
		}

		public void ProcessEffect(TurnEndEffect effect)
		{
			EntityQuery turnQuery = CreateTurnQuery();
			foreach (Entity entity in Finder.FindEntities(turnQuery))
			{
				TurnCounter turnCounter = entity.GetComponent<TurnCounter>();
				turnCounter.Count++;
			}
			// Returned only once the loop over its results has finished.
			Instances.Return(turnQuery);
		}

		private EntityQuery CreateTurnQuery()
		{
			return HasComponentQuery.GetInstance<TurnCounter>(Instances);
		}
	}
}
