/*
 * Reports the loaded asset-bundle version and the server's content version.
 */
namespace BravoNor.Multiplayer.Config
{
	public interface AssetBundleInfoProvider
	{
		string GetLoadedVersion();

		string GetServerContentVersion();
	}
}
