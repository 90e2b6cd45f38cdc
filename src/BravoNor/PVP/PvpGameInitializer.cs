/*
 * Starts a PvP game on the game initializer service with the players' selections from the PvP
 * model, falling back to the game config's. It subscribes to the service's success and failure
 * events only for this one attempt. On success it maps the returned entity IDs to the local player
 * and the opponent, then tells the game state update handler. On failure it reports a client init
 * error. Either outcome, and CancelInit, unsubscribes both handlers.
 */
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Game;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.PVP
{
	/// <summary>
	/// Sets up a PvP game from the two players' selections of the match, on the node of the game
	/// config, and reports the result through the game state update handler. A cancelled set-up
	/// reports nothing.
	/// </summary>
	public class PvpGameInitializer
	{
		[Inject]
		public GameInitializerService GameInitializerService { private get; set; }

		[Inject]
		public GameStateUpdateHandler GameStateUpdateHandler { private get; set; }

		[Inject]
		public PvpModel PvpModel { private get; set; }

		[Inject]
		public GameConfig GameConfig { private get; set; }

		[Inject]
		public GameModel GameModel { private get; set; }

		public void InitializeGame()
		{
			// The handlers are attached before InitializeGame is called, so an answer given during
			// that call is still heard.
			GameInitializerService.OnSuccess += HandleSuccess;
			GameInitializerService.OnFailure += HandleFailure;
			PlayerSelectionData player = PvpModel.PlayerSelectionData ?? GameConfig.PlayerSelectionData;
			PlayerSelectionData opponent = PvpModel.OpponentSelectionData ?? GameConfig.OpponentSelectionData;
			GameInitializerService.InitializeGame(player, opponent, GameConfig.ProgressionNode.NodeId);
		}

		public void CancelInit()
		{
			RemoveHandlers();
		}

		private void HandleSuccess(GameInitializationData gameData)
		{
			// Unsubscribing first keeps any later event from the service away from this
			// initializer.
			RemoveHandlers();
			// The local ID is resolved with the same fallback as InitializeGame. Every other entry
			// counts as the opponent: with entries for local "A" and "B", A's entity becomes
			// LocalPlayerId and B's becomes OpponentPlayerId.
			string localPlayerId = (PvpModel.PlayerSelectionData ?? GameConfig.PlayerSelectionData).PlayerId;
			foreach (var playerIdData in gameData.PlayerIds)
			{
				if (playerIdData.PlayerId == localPlayerId)
				{
					GameModel.LocalPlayerId = playerIdData.EntityId;
				}
				else
				{
					GameModel.OpponentPlayerId = playerIdData.EntityId;
				}
			}
			GameStateUpdateHandler.HandleGameInitialized();
		}

		private void HandleFailure()
		{
			RemoveHandlers();
			GameStateUpdateHandler.HandleGameInitializationError(new GameError(GameErrorCode.CLIENT_GAME_INIT_ERROR), null);
		}

		private void RemoveHandlers()
		{
			GameInitializerService.OnSuccess -= HandleSuccess;
			GameInitializerService.OnFailure -= HandleFailure;
		}
	}
}
