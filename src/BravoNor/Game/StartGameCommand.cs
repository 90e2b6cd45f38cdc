using BravoNor.Application;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
	/// <summary>
	/// Starts the match in the rules through the start game service; the sequence waits on its
	/// answer. On success the board takes the new state, on failure the chain stops.
	/// </summary>
	public class StartGameCommand : HeroesCommand
	{
		[Inject]
		public StartGameService StartGameService { private get; set; }

		[Inject]
		public GameModel GameModel { private get; set; }

		[Inject]
		public GameStateUpdatedSignal GameStateUpdatedSignal { private get; set; }

		[Inject]
		public GameStateDataFactory GameStateDataFactory { private get; set; }

		public override void Execute()
		{
			Retain();
			// Subscribed before Process, so a service answering at once still reaches the handlers.
			new ServiceSubscription().Subscribe(StartGameService, HandleServiceSuccess, HandleServiceFailure);
			StartGameService.Process(new Play
			{
				Type = PlayType.StartGame,
				PlayerId = GameModel.LocalPlayerId
			});
		}

		private void HandleServiceSuccess()
		{
			// The model takes the state the rules report for the started game (playing).
			GameModel.GameState = GameStateDataFactory.CreateGameStateData().CurrentState;
			GameStateUpdatedSignal.Dispatch();
			Release();
		}

		private void HandleServiceFailure(ServiceFailure failure)
		{
			CommandLogger.LogError("GAME", string.Format("StartGameCommand failed because {0}", failure));
			Fail();
		}
	}
}
