/*
 * Contract returning the NodeConfig for the current node.
 */
using BravoNor.Core.Data;

namespace BravoNor.Game
{
	public interface CurrentNodeConfigGrabber
	{
		NodeConfig GrabCurrentConfig();
	}
}
