/*
 * Holds one localization key whose value is its constant name without the _LOC_KEY suffix.
 */
namespace BravoNor.Common
{
	public static class CommonMessageBoxLocalizationKeys
	{
		public const string INTERNET_REQUIRED_TO_USE_FEATURE_LOC_KEY = "INTERNET_REQUIRED_TO_USE_FEATURE";
	}
}
