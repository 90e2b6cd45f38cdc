/*
 * Removes one card id from the TargetIds of every entity that has an ActiveTargets component. The
 * query is built once per instance and reused on every call.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems.Utilities
{
	public class ActiveTargetRemover
	{
		[Inject]
		public EntityFinder Finder { private get; set; }
		
		private readonly EntityQuery ActiveTargetQuery = new HasComponentQuery(typeof(ActiveTargets));

		public virtual void RemoveFromActiveTargets (int cardId)
		{
			foreach (Entity entity in Finder.FindEntities(ActiveTargetQuery))
			{
				ActiveTargets activeTargets = entity.GetComponent<ActiveTargets>();
				activeTargets.TargetIds.Remove(cardId);
			}
		}
	}
}
