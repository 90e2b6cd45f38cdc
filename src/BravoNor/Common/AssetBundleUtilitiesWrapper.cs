/*
 * Instance facade over four AssetBundleUtilities calls. Every method is virtual and only forwards,
 * so code that receives this object can be given a subclass that overrides the file and path
 * behaviour.
 */
namespace BravoNor.Common
{
	public class AssetBundleUtilitiesWrapper
	{
		public AssetBundleUtilitiesWrapper()
		{
		}

		public virtual string GetStagingPathForBundle(string abName, int version)
		{
			return AssetBundleUtilities.GetStagingPathForBundle(abName, version);
		}

		public virtual string GetPathForBundle(string entryName, int entryVersion)
		{
			return AssetBundleUtilities.GetPathForBundle(entryName, entryVersion);
		}

		public virtual void EnsureDirectoryExists(string finalPath)
		{
			AssetBundleUtilities.EnsureDirectoryExists(finalPath);
		}

		public virtual void WriteVersionFilesPath(HeroesAssetBundleCache.CacheEntries entries)
		{
			AssetBundleUtilities.WriteVersionFilesPath(entries);
		}
	}
}
