/*
 * In triggered-effect target selection states, reads the current blocking effect as a
 * choose-target effect. It lights that effect's source, lights each valid target, and sends a
 * tooltip hint keyed by the source. Lane targets of a move-card-to-lanes effect get a location
 * signal for the card held in TargetSelectionModel. Every other target gets a valid-target signal
 * from the effect's source.
 */
using BravoNor.Engine.Effects;
using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	public class HighlightTriggeredEffectTargetsCommand : HeroesCommand
	{
		[Inject]
		public GameInputState GameInputState { private get; set; }

		[Inject]
		public TargetSelectionModel TargetSelectionModel { private get; set; }

		[Inject]
		public GameFacadeDecider GameFacadeDecider { private get; set; }

		[Inject]
		public ValidTargetSignalDispatcher ValidTargetSignalDispatcher { private get; set;}
		
		[Inject]
		public ValidLocationSignalDispatcher ValidLocationSignalDispatcher { private get; set; }

		[Inject]
		public EntityBecameEffectSourceSignal EntityBecameEffectSourceSignal { private get; set; }

		[Inject]
		public ActivateTargetToolTipHintSignal ActivateTargetToolTipHintSignal { private get; set; }

		public override void Execute()
		{
			if (GameInputState == GameInputState.SelectTriggeredEffectPrimaryTarget || GameInputState == GameInputState.SelectTriggeredEffectSecondaryTarget)
			{
				var game = GameFacadeDecider.GetGameFacade();
				var actionableChooseTargetBlockingEffect = GetActionableChooseTargetBlockingEffect(game);
				ActivateLightsForChooseTargetEffect(actionableChooseTargetBlockingEffect, game);
				ActivateTargetToolTipHint(actionableChooseTargetBlockingEffect);
			}
		}

		private ChooseTargetBlockingEffect GetActionableChooseTargetBlockingEffect(GameFacade game)
		{
			// The as cast yields null for any other kind of blocking effect.
			return game.GetCurrentBlockingEffect() as ChooseTargetBlockingEffect;
		}

		private void ActivateLightsForChooseTargetEffect(ChooseTargetBlockingEffect blockingEffect, GameFacade game)
		{
			// The source is lit before any target.
			ActivateLightForSource(blockingEffect.SourceId);

			var effectEntity = game.GetEntityById(blockingEffect.EffectEntityId);
			var validTargetsFromEffect = game.FindValidTargetsFromEffect(blockingEffect);
			foreach (var target in validTargetsFromEffect)
			{
				ActivateLightForTarget(target, blockingEffect.SourceId, effectEntity, game);
			}

			// The target list is handed back to the facade after the loop.
			game.Return(validTargetsFromEffect);
		}

		private void ActivateTargetToolTipHint(Effect blockingEffect)
		{
			var sourceEntityId = blockingEffect.SourceId;
			ActivateTargetToolTipHintSignal.Dispatch(sourceEntityId);
		}

		private void ActivateLightForSource(int sourceEntityId)
		{
			EntityBecameEffectSourceSignal.Dispatch(sourceEntityId);
		}

		private void ActivateLightForTarget(int targetEntityId, int sourceEntityId, Entity effectEntity, GameFacade game)
		{
			// Only effect entities carrying a MoveCardToLanesEffectDescriptor turn lane targets
			// into placement locations.
			var effectIsMoveCardToLanesEffect = effectEntity.HasComponent<MoveCardToLanesEffectDescriptor>();
			if (effectIsMoveCardToLanesEffect && game.IsLane(targetEntityId))
			{
				// The location is keyed by the card being moved, not by the effect's source.
				var cardId = TargetSelectionModel.CardId;
				ValidLocationSignalDispatcher.SendBecamePlayableLocationSignal(cardId, targetEntityId);
			}
			else
			{
				ValidTargetSignalDispatcher.SendValidTargetSignal(sourceEntityId, targetEntityId);
			}
		}
	}
}
