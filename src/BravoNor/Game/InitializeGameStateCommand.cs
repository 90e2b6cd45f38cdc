/*
 * Asks the game initializer service to start a game from the configured player, opponent and node.
 * On the service's callback it records each returned player's entity id in the game model and
 * binds a behavior to that id. The command is retained until the service answers and is released
 * from either handler, and both handlers detach themselves first. Failure marks the game model and
 * the gameplay event holder as Failed.
 */
namespace BravoNor.Game {

	using BravoNor.Core.Data;
	using BravoNor.Application;
	using BravoNor.Core.Services;
	using BravoNor.Core.Utilities;
	using BravoNor.Engine.Components;
	using BravoNor.Quests;
	using BravoNor.CopernicusEvents;

	using strange.extensions.injector.api;

	public class InitializeGameStateCommand : TimedCommand {

		[Inject]
		public GameInitializerService GameInitializer { private get; set; }

		[Inject]
		public GameConfig GameConfig { private get; set; }

		[Inject]
		public CurrentNodeConfigGrabber Graboid { private get; set; }

		[Inject]
		public GameModel GameModel { private get; set; }

		[Inject]
		public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }

		[Inject]
		public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }

		private NodeConfig CachedNodeConfig;
		private PlayerBehaviorBinder PlayerBehaviorBinder;

		protected override void OnExecute() {

			// Keeps the command alive past OnExecute until HandleServiceSuccess or
			// HandleServiceFailure calls Release.
			Retain();

			PlayerBehaviorBinder = new PlayerBehaviorBinder(injectionBinder);

			// Handlers are attached before InitializeGame, so a callback raised during that call
			// is still received.
			GameInitializer.OnSuccess += HandleServiceSuccess;
			GameInitializer.OnFailure += HandleServiceFailure;

			// The node config is grabbed now and reused when players are set up in the success
			// callback.
			CachedNodeConfig = Graboid.GrabCurrentConfig();

			// Must be set before InitializeGame, which receives this selection data.
			GameConfig.PlayerSelectionData.CanMulligan = FeatureUnlockUtils.IsMulliganUnlocked();

			GameInitializer.InitializeGame(GameConfig.PlayerSelectionData, GameConfig.OpponentSelectionData, GameConfig.ProgressionNode.NodeId);
		}

		private void HandleServiceSuccess( GameInitializationData gameData ) {
			// Detaching first keeps a later answer from the shared service from reaching this
			// finished command.
			RemoveServiceHandlers();

			SetupPlayers(gameData);

			Release();
		}

		private void HandleServiceFailure() {
			RemoveServiceHandlers();

			GameModel.GameState = GameState.Failed;
			CopernicusGameplayEventDataHolder.GameState = GameState.Failed;

			Release();
		}

		private void RemoveServiceHandlers() {
			GameInitializer.OnSuccess -= HandleServiceSuccess;
			GameInitializer.OnFailure -= HandleServiceFailure;
		}

		private void SetupPlayers( GameInitializationData gameData ) {
			foreach (var playerIdData in gameData.PlayerIds) {
				SetupPlayer(playerIdData, CachedNodeConfig);
			}
		}

		private void SetupPlayer( PlayerIdData playerIdData, NodeConfig node ) {
			// Matches against the local selection's player id; every other id in the list is
			// treated as the opponent.
			if (playerIdData.PlayerId == GameConfig.PlayerSelectionData.PlayerId) {
				SetupLocalPlayer(node, playerIdData);
			} else {
				SetupOpponentPlayer(node, playerIdData);
			}
		}

		private void SetupLocalPlayer( NodeConfig node, PlayerIdData playerIdData ) {
			GameModel.LocalPlayerId = playerIdData.EntityId;

			PlayerBehaviorBinder.SetPlayerBehavior(node.PlayerConfig.Parameters.Faction, GameConfig.LocalPlayerAIStrategy, GameModel.LocalPlayerId);
		}

		private void SetupOpponentPlayer( NodeConfig node, PlayerIdData playerIdData ) {
			GameModel.OpponentPlayerId = playerIdData.EntityId;

			// The opponent always uses PvpAIStrategy.Normal, while the local player takes
			// GameConfig.LocalPlayerAIStrategy.
			PlayerBehaviorBinder.SetPlayerBehavior(node.OpponentConfig.Parameters.Faction, PvpAIStrategy.Normal, GameModel.OpponentPlayerId);
		}
	}
}
