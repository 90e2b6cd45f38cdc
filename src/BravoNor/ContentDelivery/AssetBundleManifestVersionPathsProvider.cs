/*
 * Builds the manifest version paths: a "manifest/" folder under the asset bundle cache directory
 * and the manifest_version file inside it. ManifestVersionDir must stay declared before
 * ManifestVersionFilePath, because static initializers run in textual order.
 */
using BravoNor.Common;

namespace BravoNor.ContentDelivery
{
	public static class AssetBundleManifestVersionPathsProvider
	{
		public const string MANIFEST_VERSION_FILENAME = "manifest_version";

		public static readonly string ManifestVersionDir = $"{AssetBundleUtilities.CacheDir}manifest/";

		public static readonly string ManifestVersionFilePath = string.Format("{0}{1}", new object[2] { ManifestVersionDir, "manifest_version" });
	}
}
