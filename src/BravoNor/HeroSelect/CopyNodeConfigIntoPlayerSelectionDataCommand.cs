/*
 * Fills in the local player's hero and deck for a PvE game. It takes the progression node from
 * GameConfig, resolves the node's id to a NodeConfig through NodeDataService, and hands that
 * config to the selection-data setter.
 */
using BravoNor.Application;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Game;
using BravoNor.Progression;

namespace BravoNor.HeroSelect
{
	public class CopyNodeConfigIntoPlayerSelectionDataCommand : HeroesCommand
	{
		[Inject]
		public GameConfig GameConfig
		{
			private get;
			set;
		}

		[Inject]
		public NodeDataService NodeDataService
		{
			private get;
			set;
		}

		[Inject]
		public GameConfigPlayerSelectionDataSetter PlayerSelectionDataSetter
		{
			private get;
			set;
		}

		public override void Execute()
		{
			ProgressionNode progressionNode = GameConfig.ProgressionNode;
			NodeConfig node = NodeDataService.GetNode(progressionNode.NodeId);
			PlayerSelectionDataSetter.SetLocalPlayerHeroAndDeckForPveGame(node);
		}
	}
}
