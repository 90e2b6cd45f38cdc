namespace BravoNor.Common
{
    /// <summary>
    /// Implements the tracker interface and ignores every missing asset report.
    /// </summary>
    public class NullFtueAssetBundleTracker: FtueAssetBundleTracker
    {
        public void ProcessForMissingAsset( string asset )
        {
            //Interface legacy method - do nothing
        }
    }
}
