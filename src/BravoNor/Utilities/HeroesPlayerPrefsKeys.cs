/*
 * String constants for stored preference keys; the class is abstract, so it cannot be instantiated
 * directly.
 */
namespace BravoNor.Utilities
{
	public abstract class HeroesPlayerPrefsKeys
	{
		public const string HAS_SEEN_LOGIN_PROMPT = "SeenLoginPrompt";
		/// <summary>
		/// A prefix: a group name is appended after the trailing dot to form the full key.
		/// </summary>
		public const string ASSET_BUNDLE_GROUP_VERSION_PREFIX = "AssetBundleGroupVersion."; 
		public const string USE_BATTERY_SAVER = "BatterySaverMode";
		public const string WITNESSED_END_OF_TUTORIAL = "PassedDownloadAllBundlesMark";
	}
}
