/*
 * Looks up the node config for the progression node currently set in the game config. When that
 * node's id is null or empty, it returns null instead of querying the node data service.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Services;

namespace BravoNor.Game
{
    public class GameConfigCurrentNodeConfigGrabber : CurrentNodeConfigGrabber
    {
        private readonly NodeDataService NodeDataService;
        private readonly GameConfig GameConfig;

        /// <summary>
        /// Dependencies arrive through this constructor rather than through property injection.
        /// </summary>
        [Construct]
        public GameConfigCurrentNodeConfigGrabber(NodeDataService nodeDataService, GameConfig gameConfig)
        {
            this.NodeDataService = nodeDataService;
            this.GameConfig = gameConfig;
        }

        public NodeConfig GrabCurrentConfig()
        {
            string nodeId = GameConfig.ProgressionNode.NodeId;

            if (string.IsNullOrEmpty(nodeId))
            {
                return null;
            }

            return NodeDataService.GetNode(nodeId);
        }
    }
}
