using BravoNor.Core.Data;

namespace BravoNor.Core.Services
{
	/// <summary>
	/// Finds the config of a level node by its id.
	/// </summary>
	public interface NodeDataService
	{
		NodeConfig GetNode(string nodeId);
	}
}
