/*
 * While a played card's target is being chosen, lights each valid target of the dragged card. A
 * target equal to the one-time-effect zone lights every lane instead. A fighter card aimed at a
 * lane sends a location signal. Every other target sends a valid-target signal.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine;


namespace BravoNor.Game
{
	public class HighlightPlayableLocationsOrTargetsForCardCommand : HeroesCommand
	{
		[Inject]
		public GameInputState GameInputState { private get; set; }

		[Inject]
		public DragModel DragModel { private get; set; }

		[Inject]
		public GameModel GameModel { private get; set; }

		[Inject]
		public GameFacadeDecider GameFacadeDecider { private get; set; }

		[Inject]
		public ValidTargetSignalDispatcher ValidTargetSignalDispatcher { private get; set;}

		[Inject]
		public ValidLocationSignalDispatcher ValidLocationSignalDispatcher { private get; set; }

		public override void Execute()
		{
			if (GameInputStateUtils.IsChooseTargetForPlayCardState(GameInputState))
			{
				// -1 means no card is being dragged, so nothing is lit.
				if (DragModel.CardEntityId == -1)
				{
					return;
				}

				var game = GameFacadeDecider.GetGameFacade();
				HiglightPlaybleTargetsCard(DragModel.CardEntityId, game);
			}
		}

		private void HiglightPlaybleTargetsCard(int cardEntityId, GameFacade game)
		{
			var validator = game.CreatePlayCardValidator();
			var validTargets = game.GetValidPlayTargetsForCard(GameModel.LocalPlayerId, cardEntityId, validator);

			foreach (var targetId in validTargets)
			{
				ActivateLightForTarget(cardEntityId, targetId, game);
			}

			// The target list is handed back to the facade after the loop.
			game.Return(validTargets);
		}

		private void ActivateLightForTarget(int cardId, int targetEntityId, GameFacade game)
		{
			var oneTimeEffectEntity = game.FindOneTimeEffectZoneEntity();

			// The one-time-effect zone stands for the whole board, so each lane is lit as a target
			// rather than the zone itself.
			if (targetEntityId == oneTimeEffectEntity.Id)
			{
				HighlightBoard(cardId, game);
			}
			else
			{
				var cardIsFighter = game.IsFighterCard(cardId);
				var targetIsLane = game.IsLane(targetEntityId);

				// Both must hold; a non-fighter aimed at a lane, or a fighter aimed at a unit,
				// uses the target signal.
				if (targetIsLane && cardIsFighter)
				{
					ValidLocationSignalDispatcher.SendBecamePlayableLocationSignal(cardId, targetEntityId);
				}
				else
				{
					ValidTargetSignalDispatcher.SendValidTargetSignal(cardId, targetEntityId);
				}
			}
		}

		private void HighlightBoard(int sourceId, GameFacade game)
		{
			var laneEntities = game.FindLaneEntities();

			foreach (var lane in laneEntities)
			{
				ValidTargetSignalDispatcher.SendValidTargetSignal(sourceId, lane.Id);
			}
		}
	}
}
