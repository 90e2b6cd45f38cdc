/*
 * Contract converting its source into a NodeConfig.
 */
using BravoNor.Core.Data;

namespace BravoNor.Game
{
	public interface NodeDataConverter
	{
		NodeConfig ToNodeConfig();
	}
}
