/*
 * Extension methods that build a config key by putting the family name before the enum member
 * name, such as General.MaxFriendsAllowed.
 */
namespace IxlaRia
{
	internal static class IxlaRiaConfigUtils
	{
		public static string ToConfigKey(this LocalizationConfigKey key)
		{
			return "Localization." + key;
		}

		public static string ToConfigKey(this PrefabPathConfigKey key)
		{
			return "PrefabPath." + key;
		}

		public static string ToConfigKey(this GeneralConfigKey key)
		{
			return "General." + key;
		}
	}
}
