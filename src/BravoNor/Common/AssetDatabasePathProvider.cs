/*
 * Answers path queries without reading any manifest: setting one, even null, only marks it ready.
 * Every path maps to the same fixed bundle name, and to itself as the usable name. Before that
 * call, each query logs a warning, yet only IsAssetBundled changes its answer, returning false.
 */
namespace BravoNor.Common
{
	public class AssetDatabasePathProvider : AssetPathProviderInterface
	{
		[Inject]
		public BravoNor.Engine.ChannelLogger Logger { private get; set; }

		bool IsManifestSet = false;

		public bool Ready
		{
			get
			{
				return IsManifestSet;
			}
		}

		public void SetAssetPathsManifest(AssetPathsManifest manifest)
		{
			IsManifestSet = true;
		}

		private string FixupPath(string asset)
		{
			return asset;
		}

		public string AssetPathToBundleName(string assetPath)
		{
		  if (!IsManifestSet)
		  {
			  Logger.LogWarning("RESOURCE_LOADING", string.Format("Called AssetPathToBundleName before AssetPathsManifest loaded for {0}", assetPath));
		  }

		  return "dummy_bungle_name";
		}

		public string AssetPathToUsableAssetName(string assetPath)
		{
		  if (!IsManifestSet)
		  {
			  Logger.LogWarning("RESOURCE_LOADING", string.Format("Called AssetPathToUsableAssetName before AssetPathsManifest loaded for {0}", assetPath));
		  }

		  return FixupPath(assetPath);
		}

		public bool IsAssetBundled(string assetPathNoExtension)
		{
			if (!IsManifestSet)
			{
			  Logger.LogWarning("RESOURCE_LOADING", string.Format("Called IsAssetBundled before AssetPathsManifest loaded for {0}", assetPathNoExtension));
			  return false;
			}

			// After the manifest call, any non-empty path counts as bundled.
			return !string.IsNullOrEmpty(FixupPath(assetPathNoExtension));
		}
	}
}
