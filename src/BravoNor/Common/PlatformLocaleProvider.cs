/*
 * Holds the detected device locale and its CultureInfo. Init runs after injection and UpdateLocale
 * can run later. Both sanitize the locale reported by the language querier and store it, falling
 * back to en-US when no CultureInfo can be built for it. Getters read the stored values, with the
 * country code cleaned on each read.
 */
using System;
using System.Globalization;
using BravoNor.Common.Localization;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;

namespace BravoNor.Common
{
    public class PlatformLocaleProvider : LocaleProvider
    {	    
        [Inject]
        public ILanguageQuerier LanguageQuerier { private get; set; }

        [Inject]
        public IDetectedLocaleSanitizer LocaleSanitizer { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// Null until Init runs, so the getters depend on injection having finished.
        /// </summary>
        private DetectedLocale Locale;
        private CultureInfo CultureInfo;

        [PostConstruct]
        public void Init() 
        {
            this.ChannelLogger.LogVerbose("LOC", "[PlatformLocaleProvider] Init");
            this.SetValues();
        }

        private void SetDefaultValues()
        {
            // Fallback locale, reached only from the ArgumentException path below.
            this.SetValues(DetectedLocale.EnglishUnitedStatesLocale);
        }

        private void SetValues(DetectedLocale locale)
        {
            // Stored before the conversion, so if it fails the logged code is the rejected one
            // before the fallback replaces it.
            this.Locale = locale;

            try
            {
                this.ChannelLogger.LogDebug("LOC", "Creating CultureInfo from detected locale code: " + Locale.GetCultureCode());
                // An unknown culture code throws ArgumentException here, which sends the provider
                // to the en-US default.
                this.CultureInfo = this.Locale.ToCultureInfo();
            }
            catch (ArgumentException)
            {
                ChannelLogger.LogWarning("LOC", string.Format("Invalid culture code specified: {0}. Reverting to en-US", Locale.GetCultureCode()));
                this.SetDefaultValues();
            }
        }

        private void SetValues()
        {
            // The raw detected locale is always sanitized before it is stored.
            DetectedLocale sanitizedLocale = LocaleSanitizer.GetSanitizedLocale(LanguageQuerier.GetDetectedLocale());
            this.SetValues(sanitizedLocale);
        }

        public void UpdateLocale()
        {
            this.ChannelLogger.LogVerbose("LOC", "[PlatformLocaleProvider] Update");
            this.SetValues();
        }

        public string GetCountryCode() 
        {
            // Sanitized on every call rather than once when stored.
            return CountryCodeSanitizer.SanitizeCountryCode(this.Locale.Country);
        }

        public string GetLanguageCode() 
        {
            return this.Locale.Language;
        }

        public string GetLocaleCode() 
        {
            return this.Locale.Locale;
        }

	    public CultureInfo GetCultureInfo()
	    {
            return CultureInfo;
	    }
    }
}
