/*
 * Extension methods that join a DetectedLocale's language and country with a hyphen and turn the
 * result into a CultureInfo.
 */
using System.Globalization;
using BravoNor.Common.Localization;

namespace BravoNor.Common.Localization
{
	public static class DetectedLocaleExtensions
	{
		public static CultureInfo ToCultureInfo(this DetectedLocale locale)
		{
			var cultureCode = locale.GetCultureCode();
			// Language "en" and Country "us" give "en-us". Passing false ignores user overrides of
			// the culture settings. A code the platform does not recognise makes the constructor
			// throw CultureNotFoundException.
			return new CultureInfo(cultureCode, false);
		}

		public static string GetCultureCode(this DetectedLocale locale)
		{
			return locale.Language + "-" + locale.Country;
		}
	}
}
