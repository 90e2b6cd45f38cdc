namespace BravoNor.Common {
	/// <summary>
	/// Holds shared asset bundle name constants.
	/// </summary>
	public class AssetBundleConstants
    {
        /// <summary>
        /// Check all bundle.
        /// </summary>
        public const string ALL_BUNDLES = "all_bundles";
    }
}
