/*
 * Derives the locale from the current culture: the two-letter language, plus the part of the
 * culture name after the first dash.
 */
using System.Globalization;

namespace BravoNor.Common.Localization
{
	public class EditorSystemLanguageQuerier : ILanguageQuerier
	{
		public DetectedLocale GetDetectedLocale()
		{
			CultureInfo localeCulture = CultureInfo.CurrentCulture;
			string language = localeCulture.TwoLetterISOLanguageName;
			// For "en-US", IndexOf gives 2 and the substring starts at 3, giving "US". With no
			// dash, IndexOf gives -1, so the whole name is used, for example "en".
			string country = localeCulture.Name.Substring(localeCulture.Name.IndexOf("-", System.StringComparison.OrdinalIgnoreCase) + 1);
			return new DetectedLocale(language, country);
		}
	}
}
