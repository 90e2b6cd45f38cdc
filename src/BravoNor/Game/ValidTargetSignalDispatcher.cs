using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	/// <summary>
	/// Tells the board that an entity became a valid target of a source: as an ally target when it
	/// is on the source's side, else as an enemy target. A player entity is on its own side.
	/// </summary>
	public class ValidTargetSignalDispatcher
	{
		[Inject]
		public GameFacadeDecider GameFacadeDecider { private get; set; }

		[Inject]
		public EntityBecameValidAllyTargetSignal AllyTargetSignal { private get; set; }

		[Inject]
		public EntityBecameValidEnemyTargetSignal EnemyTargetSignal { private get; set; }

		public virtual void SendValidTargetSignal(int sourceId, int targetId)
		{
			GameFacade game = GameFacadeDecider.GetGameFacade();
			int sourceSide = GetSide(game.GetEntityById(sourceId));
			int targetSide = GetSide(game.GetEntityById(targetId));
			if (sourceSide != Entity.INVALID_ID && sourceSide == targetSide)
			{
				AllyTargetSignal.Dispatch(targetId);
			}
			else
			{
				EnemyTargetSignal.Dispatch(targetId);
			}
		}

		private static int GetSide(Entity entity)
		{
			if (entity == null)
			{
				return Entity.INVALID_ID;
			}
			if (entity.HasComponent<Player>())
			{
				return entity.Id;
			}
			Owner owner = entity.GetComponent<Owner>();
			return owner == null ? Entity.INVALID_ID : owner.OwnerId;
		}
	}
}
