/*
 * Ownership test for entity constraints. Until LocallyOwnedConstraintData arrives, every entity
 * passes. After that, an entity passes only when GameModel's local-player card check equals the
 * requested ownership.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
namespace BravoNor.Quests.QuestConstraints
{
	public class EntityGameModelEvaluator : EntityConstraintEvaluator
	{
		private bool ShouldBeOwned;
		
		private bool AnyOwner;
		
		private readonly GameModel GameModel;
		
		public EntityGameModelEvaluator(GameModel gameModel)
		{
			GameModel = gameModel;
			AnyOwner = true;
		}
		
		public void HandleConstraintData(QuestConstraintData data)
		{
			LocallyOwnedConstraintData locallyOwnedConstraintData = data as LocallyOwnedConstraintData;
			if (locallyOwnedConstraintData != null)
			{
				AnyOwner = false;
				// A later LocallyOwnedConstraintData overwrites the earlier value.
				ShouldBeOwned = locallyOwnedConstraintData.IsLocallyOwned;
			}
		}
		
		public bool EntityMatches(Entity entity, EntityQueryContext context)
		{
			return AnyOwner || GameModel.IsLocalPlayersCard(entity.Id) == ShouldBeOwned;
		}
	}
}
