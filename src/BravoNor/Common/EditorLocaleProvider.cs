/*
 * Builds the editor's locale once at injection time. It reads an EditorSpecifiedLocale component
 * from under the context view, falls back to en/us, runs the result through the injected
 * sanitizer, and caches the sanitized DetectedLocale together with a matching CultureInfo. The
 * getters only hand back those cached values, and UpdateLocale does nothing, so the locale stays
 * fixed for the life of the object.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using System.Globalization;
using BravoNor.Common.Localization;
using BravoNor.Engine;

namespace BravoNor.Common
{
	public class EditorLocaleProvider : LocaleProvider
	{
		private CultureInfo CultureInformation;
		private DetectedLocale DetectedLocale;

		public EditorLocaleProvider ()
		{
		}

		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject ContextView { private get; set; }
		[Inject]
		public ChannelLogger Logger { private get; set; }
		[Inject]
		public IDetectedLocaleSanitizer LocaleSanitizer { private get; set; }

		[PostConstruct]
		public void Init()
		{
			var language = "en";
			var country = "us";
			var editorLocales = ContextView.GetComponentsInChildren<EditorSpecifiedLocale>(true);
			// Exactly one component is required. Zero components, or several (inactive ones count
			// because of the true argument), both fall back to en/us.
			if (editorLocales.Length == 1)
			{
				language = editorLocales[0].LanguageCode;
				country = editorLocales[0].CountryCode;
			}
			else
			{
				Logger.LogDebug("LOC", "No Editor specified locale config found. Using en_us");
			}
			DetectedLocale = new DetectedLocale(language, country);
			// The sanitized locale replaces the raw one, so every getter and the culture below
			// reflect the sanitizer's output.
			DetectedLocale = LocaleSanitizer.GetSanitizedLocale(DetectedLocale);
			Logger.LogVerbose("LOC", string.Format("Sanitized DetectedLocale is language {0} and country {1}", DetectedLocale.Language, DetectedLocale.Country));
			// The culture name is "language-country", for example "en-us". The false argument
			// makes CultureInfo ignore user overrides of the system settings.
			CultureInformation = new CultureInfo(string.Format("{0}-{1}", DetectedLocale.Language, DetectedLocale.Country), false);
			Logger.LogDebug("LOC", "Sanitized Editor specified locale is: " + CultureInformation);
		}

		public void UpdateLocale()
		{
		}

		public string GetCountryCode()
		{
			return DetectedLocale.Country;
		}

		public string GetLanguageCode()
		{
			return DetectedLocale.Language;
		}

		public string GetLocaleCode()
		{
			return DetectedLocale.Locale;
		}

		public CultureInfo GetCultureInfo()
		{
			return CultureInformation;
		}
	}
}
