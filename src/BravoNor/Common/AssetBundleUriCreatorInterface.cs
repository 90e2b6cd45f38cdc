/*
 * Maps an asset bundle name to a URI string for that file.
 */
namespace BravoNor.Common
{
    public interface AssetBundleUriCreatorInterface
    {
        string CreateUriForFile(string assetBundleName);
    }
}
