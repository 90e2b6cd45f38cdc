/*
 * Loads a node config by id from a prefab under Nodes/ and throws MissingNodeDataException when
 * none is found. Results are not cached.
 */
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using System;

namespace BravoNor.Game
{
    public class MissingNodeDataException : Exception
    {
        public MissingNodeDataException(string nodeId)
            : base("No node by id: " + nodeId)
        {
        }
    }

    public class ScriptableObjectNodeDataService : NodeDataService
	{
		public const string NODE_DATA_PATH = "Nodes/";

		[Inject]
		public ResourceInstantiator ResourceInstantiator { private get; set; }

		public BravoNor.Core.Data.NodeConfig GetNode(string nodeId)
		{
			string nodePath = NODE_DATA_PATH + nodeId;
			// Uses LoadPrefab with the converter type, rather than LoadResource with an asset type
			// as the deck and hero services do.
			NodeDataConverter converter = 
				ResourceInstantiator.LoadPrefab<NodeDataConverter>(nodePath);

			if (converter == null)
			{
                throw new MissingNodeDataException(nodeId);
			}

			return converter.ToNodeConfig();
		}
	}
}
