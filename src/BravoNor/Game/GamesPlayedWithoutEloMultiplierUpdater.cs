/*
 * Tags the user with TotalPveGamesWithoutElo and value 1 after a non-PvP game whose progression
 * node has a zero Elo gain multiplier. The node is looked up in NodeDataService by the node id in
 * the injected GameConfig.
 */
using UnityEngine;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Game
{
	public class GamesPlayedWithoutEloMultiplierUpdater
	{
		[Inject]
		public MatchType MatchType { private get; set; }
		[Inject]
		public UserService UserService { private get; set; }
		[Inject]
		public GameConfig GameConfig { private get; set; }
		[Inject]
		public NodeDataService NodeService { private get; set; }

		public virtual void UpdateGamesPlayedWithoutEloMultiplier()
		{
			var shouldUpdateCounter = ShouldUpdateGamesWithoutEloMultiplier();

		    if (shouldUpdateCounter)
		    {
		        UserService.Tag(UserTag.TotalPveGamesWithoutElo, 1);
		    }
						 
		}

		private bool ShouldUpdateGamesWithoutEloMultiplier()
		{
			if (MatchType.IsPvp()) {
				return false;
			}

            NodeConfig node = NodeService.GetNode(GameConfig.ProgressionNode.NodeId);

            // Approximately absorbs tiny float noise: a multiplier of 0 counts, 0.5 does not.
            return Mathf.Approximately(node.EloGainMultiplier, 0);
		}
	}
}
