/*
 * Takes the name of a missing asset for processing.
 */
namespace BravoNor.Common
{
    public interface FtueAssetBundleTracker
    {
        void ProcessForMissingAsset(string asset);
    }
}
