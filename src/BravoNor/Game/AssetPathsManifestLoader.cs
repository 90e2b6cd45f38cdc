/*
 * Loads the asset paths manifest for a given version through the binary-or-JSON fallback data
 * service.
 */
using System;

using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Application;

namespace BravoNor.Game
{
  public class AssetPathsManifestLoader : BinaryJsonFallBackDataService<AssetPathsManifest>
  {
    [Inject] public FilePaths FilePaths {private get; set;}

    public AssetPathsManifestLoader() 
    {
    }

    private int Version;

    protected override string GetRelativePath() 
    {
      // Reads the Version that LoadManifest stored just before calling GetData.
      return FilePaths.GetAssetBundlePathsManifestLocalCachePath(Version);
    }

    public virtual AssetPathsManifest LoadManifest(int manifestVersion)
    {
      Version = manifestVersion;
      return GetData(String.Empty);
    }
  }
}
