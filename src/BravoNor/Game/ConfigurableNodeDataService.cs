/*
 * In-memory node config store keyed by node id. SetNode adds an entry or overwrites the existing
 * one, and GetNode throws MissingNodeDataException when the id is absent or was stored with a null
 * config.
 */
namespace BravoNor.Game
{
    using Core.Data;
    using Core.Services;
    using System.Collections.Generic;

    public class ConfigurableNodeDataService : NodeDataService
    {
        private readonly Dictionary<string, NodeConfig> Nodes = new Dictionary<string, NodeConfig>();

        public void SetNode(string nodeId, NodeConfig nodeConfig)
        {
            Nodes[nodeId] = nodeConfig;
        }

        public NodeConfig GetNode(string nodeId)
        {
            NodeConfig nodeConfig;
            // A null id makes the dictionary throw ArgumentNullException before the missing-node
            // check is reached.
            Nodes.TryGetValue(nodeId, out nodeConfig);
            if (null == nodeConfig)
            {
                throw new MissingNodeDataException(nodeId);
            }
            return nodeConfig;
        }
    }
}
