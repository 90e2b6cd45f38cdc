/*
 * Maps asset paths to bundle names and usable asset names, and tells whether an extensionless path
 * is bundled; the manifest arrives through SetAssetPathsManifest, and Ready is a flag.
 */
namespace BravoNor.Common
{
	public interface AssetPathProviderInterface
	{
		bool Ready { get; }

		void SetAssetPathsManifest(AssetPathsManifest manifest);

		string AssetPathToBundleName(string assetPath);

		string AssetPathToUsableAssetName(string assetPath);

		bool IsAssetBundled(string assetPathNoExtension);
	}
}
