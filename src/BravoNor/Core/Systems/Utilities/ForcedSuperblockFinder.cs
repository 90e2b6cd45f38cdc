/*
 * Returns the first entity with a ForcedSuperblock whose TurnNumber equals the current turn count,
 * provided the target carries that ForcedSuperblock's FactionType component. If none qualifies, it
 * returns null. The query is created once in the constructor, while the turn count is read again
 * for each candidate.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems.Utilities
{
	public class ForcedSuperblockFinder
	{
		private readonly EntityFinder Finder;
		private readonly TurnCountGetter TurnCountGetter;
		
		private readonly HasComponentQuery ForcedBlockQuery;

		public ForcedSuperblockFinder (EntityFinder finder, TurnCountGetter turnCountGetter)
		{
			Finder = finder;
			TurnCountGetter = turnCountGetter;
			ForcedBlockQuery = new HasComponentQuery(typeof(ForcedSuperblock));
		}

		public Entity FindForcedBlockEntity (Entity target)
		{
			foreach (Entity entity in Finder.FindEntities(ForcedBlockQuery))
			{
				ForcedSuperblock forcedSuperblock = entity.GetComponent<ForcedSuperblock>();
				Component blockerType = target.GetComponent(forcedSuperblock.FactionType);
				bool isTurn = TurnCountGetter.GetTurnCount() == forcedSuperblock.TurnNumber;
				if (isTurn && blockerType != null)
				{
					return entity;
				}
			}
			return null;
		}
	}
}
