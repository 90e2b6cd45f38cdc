/*
 * Sends a KeepSuperBlock play for the gestured card to the end-superblock service and waits for
 * its answer. The command stays retained until a handler runs. Success dispatches a game-state
 * update, and failure sends the card back to its current location. Both handlers detach themselves
 * before releasing.
 */
namespace BravoNor.Game {

	using BravoNor.Application;
	using BravoNor.Core.Utilities;
	using BravoNor.Engine;
	using BravoNor.Engine.Dtos;

	using strange.extensions.injector.api;
	using BravoNor.Core.Services;

	public class KeepSuperblockCardCommand : HeroesCommand {

		[Inject]
		public EntityGestureData EntityGestureData { private get; set; }

		[Inject]
		public GameModel GameModel { private get; set; }

		[Inject]
		public InstanceManager Instances { private get; set; }

		[Inject]
		public EndSuperblockService EndSuperblockService { private get; set; }

		[Inject]
		public GameStateUpdatedSignal GameStateUpdatedSignal { private get; set; }

		[Inject]
		public ReturnCardToCurrentLocationSignal ReturnCardToHandSignal { private get; set; }

		public override void Execute() {
			Retain();

			// Handlers are attached before Process, so a callback raised during processing is
			// still handled.
			EndSuperblockService.OnSuccess += HandleEndTurnSuccess;
			EndSuperblockService.OnFailure += HandleEndTurnFailure;

			KeepSuperBlock();
		}

		private void KeepSuperBlock() {

			var keepSuperblock = Instances.Acquire<Play>();
			keepSuperblock.Type = PlayType.KeepSuperBlock;
			keepSuperblock.PlayerId = GameModel.LocalPlayerId;
			// SourceEntity is read again in the failure handler, so it must still name this card
			// when the answer arrives.
			keepSuperblock.CardId = EntityGestureData.SourceEntity;

			EndSuperblockService.Process(keepSuperblock);

			// The pooled play goes back to the instance manager as soon as Process returns.
			Instances.Return(keepSuperblock);
		}

		private void HandleEndTurnFailure(ServiceFailure serviceFailure) {
			RemoveEndTurnServiceHandlers();

			ReturnCardToHandSignal.Dispatch(EntityGestureData.SourceEntity);

			Release();
		}

		private void HandleEndTurnSuccess() {
			RemoveEndTurnServiceHandlers();

			GameStateUpdatedSignal.Dispatch();

			Release();
		}

		private void RemoveEndTurnServiceHandlers() {
			EndSuperblockService.OnSuccess -= HandleEndTurnSuccess;
			EndSuperblockService.OnFailure -= HandleEndTurnFailure;
		}
	}
}
