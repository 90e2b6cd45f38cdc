/*
 * Handles an asset version map and returns a bool result.
 */
namespace BravoNor.Game
{
	public interface MapHandler
	{
		bool Handle(AssetVersionMap map);
	}
}
