/*
 * Starts a PvP game by handing the play to the injected local start-game service. Once that
 * succeeds, it snapshots game state for prediction, reports success, and only then begins polling
 * for server messages. A local failure is passed on unchanged, and no polling starts.
 */
using System;
using BravoNor.Core;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using strange.extensions.injector.api;

namespace BravoNor.Multiplayer.Networking
{
	public class RemoteStartGameService : BaseService, StartGameService
	{
		[Inject(PvpContextKey.LocalService)]
		public StartGameService LocalStartGameService { private get; set; }

		[Inject]
		public PvpMessagePoller Poller { private get; set; }

		[Inject]
		public GamePredictor GamePredictor { private get; set; }

		public override void Process(Play play)
		{
			// Subscribes before calling Process so that a result raised while Process is still
			// running is not missed.
			new ServiceSubscription().Subscribe(LocalStartGameService, HandleServiceSuccess, HandleServiceFailure);
			LocalStartGameService.Process(play);
		}

		private void HandleServiceFailure(ServiceFailure serviceFailure)
		{
			OnFailure(serviceFailure);
		}

		private void HandleServiceSuccess()
		{
			GamePredictor.CopyCurrentGameState();
			OnSuccess();
			Poller.PollForMessages();
		}
	}
}
