using System;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Utilities
{
	/// <summary>
	/// Sets up a game in the local rules engine from a node: the board's lanes, the one time
	/// effect zone, the board abilities, then both players with their heroes and decks. The
	/// first selection plays the node's player config, the second its opponent config.
	/// </summary>
	public class LocalGameInitializerService : GameInitializerService
	{
		[Inject]
		public NodeDataService NodeDataService { private get; set; }

		[Inject]
		public PlayerInitializationDataFactory PlayerDataFactory { private get; set; }

		[Inject]
		public PlayerInitializer PlayerInitializer { private get; set; }

		[Inject]
		public BoardAbilityInitializer BoardAbilityInitializer { private get; set; }

		[Inject]
		public EntityModel Model { private get; set; }

		[Inject]
		public History History { private get; set; }

		public Action<GameInitializationData> OnSuccess { get; set; }
		public Action OnFailure { get; set; }

		public void InitializeGame(PlayerSelectionData playerSelection, PlayerSelectionData opponentSelection, string nodeId)
		{
			NodeConfig node = NodeDataService.GetNode(nodeId);
			PlayerInitializationData playerData = PlayerDataFactory.CreatePlayerData(playerSelection, node.PlayerConfig);
			PlayerInitializationData opponentData = PlayerDataFactory.CreatePlayerData(opponentSelection, node.OpponentConfig);
			// The factory gives null when a deck or a hero cannot be found.
			if (playerData == null || opponentData == null)
			{
				DispatchFailure();
				return;
			}

			CreateBoard(node.BoardConfig);
			BoardAbilityInitializer.InitializeBoardAbilities(node);

			var gameData = new GameInitializationData();
			gameData.PlayerIds.Add(PlayerInitializer.InitializePlayer(playerData));
			gameData.PlayerIds.Add(PlayerInitializer.InitializePlayer(opponentData));

			if (OnSuccess != null)
			{
				OnSuccess(gameData);
			}
		}

		private void DispatchFailure()
		{
			if (OnFailure != null)
			{
				OnFailure();
			}
		}

		/// <summary>
		/// Lanes fight in the order the board lists them.
		/// </summary>
		private void CreateBoard(BoardConfig board)
		{
			for (int i = 0; i < board.LaneEntries.Count; i++)
			{
				CreateLane(board.LaneEntries[i], i, board.CancelEnvironmentsOnPlay);
			}
			Model.CreateEntity().AddComponent<OneTimeEffectZone>();
		}

		private void CreateLane(LaneEntry entry, int index, bool cancelsEnvironmentOnPlay)
		{
			Entity laneEntity = Model.CreateEntity();
			Lane lane = laneEntity.AddComponent<Lane>();
			lane.CombatOrderIndex = index;
			lane.CancelsEnvironmentOnPlay = cancelsEnvironmentOnPlay;
			AddTerrain(laneEntity, entry.LaneType);

			var record = History.AddRecord<CreateLaneRecord>();
			record.LaneId = laneEntity.Id;
			record.AssetId = entry.LaneType.ToString();
		}

		private static void AddTerrain(Entity laneEntity, LaneType laneType)
		{
			switch (laneType)
			{
				case LaneType.Highground:
					laneEntity.AddComponent<HighgroundTerrain>();
					break;
				case LaneType.Grass:
					laneEntity.AddComponent<GrassTerrain>();
					break;
				case LaneType.Water:
					laneEntity.AddComponent<WaterTerrain>();
					break;
			}
		}
	}
}
