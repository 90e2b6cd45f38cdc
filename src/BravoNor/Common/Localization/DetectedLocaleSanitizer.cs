/*
 * Turns a detected locale into one the app can use by trying four steps in order: an OS-language
 * special case for Brazilian Portuguese or Canadian French, then the detected locale itself when
 * its culture code is supported, then a fixed per-language default, and finally English (United
 * States) with a warning. Each step reads an injected LanguageSupporter, ChannelLogger or
 * NativePlatformBridge, so all three must be set before GetSanitizedLocale is called. Only the
 * special-case step lowercases the language; the table lookup uses Language exactly as given.
 */
using Channels = BravoNor.Engine.LogChannels;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.Common.Localization
{
    public class DetectedLocaleSanitizer : IDetectedLocaleSanitizer
    {
        // Create a map of default language overrides of parent locales
        private const string ENGLISH_LANGUAGE_CODE = "en";
        private const string PORTUGUESE_LANGUAGE_CODE = "pt";
        private const string FRENCH_LANGUAGE_CODE = "fr";
        private const string JAPANESE_LANGUAGE_CODE = "ja";
        private const string ITALIAN_LANGUAGE_CODE = "it";
        private const string KOREAN_LANGUAGE_CODE = "ko";
        private const string KOREAN_LANGUAGE_WITH_SCRIPT_CODE = "ko-Kore";
        private const string GERMAN_LANGUAGE_CODE = "de";
        private const string UNSPECIFIED_CHINESE_LANGUAGE_CODE = "zh";
        private const string TRADITIONAL_CHINESE_LANGUAGE_CODE = "zh-Hant";
        private const string SIMPLIFIED_CHINESE_LANGUAGE_CODE = "zh-Hans";
        private const string RUSSIAN_LANGUAGE_CODE = "ru";
        private const string SPANISH_LANGUAGE_CODE = "es";

        /// <summary>
        /// Keys are matched against sourceLocale.Language with the default case-sensitive string
        /// comparer, so "en" matches but "EN" does not. Both "zh" and "zh-Hans" give China and
        /// "zh-Hant" gives Taiwan. Portuguese has no entry, so a "pt" locale that is neither
        /// special-cased nor supported ends at English (United States).
        /// </summary>
        private readonly Dictionary<string, DetectedLocale> DefaultLanguageLocaleMappings = new Dictionary<string, DetectedLocale>
        {
            { ENGLISH_LANGUAGE_CODE, DetectedLocale.EnglishUnitedStatesLocale },
            { FRENCH_LANGUAGE_CODE, DetectedLocale.FrenchFranceLocale },
            { JAPANESE_LANGUAGE_CODE, DetectedLocale.JapaneseJapanLocale },
            { ITALIAN_LANGUAGE_CODE, DetectedLocale.ItalianItalyLocale },
            { KOREAN_LANGUAGE_CODE, DetectedLocale.KoreanKoreaLocale },
            { KOREAN_LANGUAGE_WITH_SCRIPT_CODE, DetectedLocale.KoreanKoreaLocale },
            { GERMAN_LANGUAGE_CODE, DetectedLocale.GermanGermanyLocale },
            { UNSPECIFIED_CHINESE_LANGUAGE_CODE, DetectedLocale.ChineseChinaLocale },
            { SIMPLIFIED_CHINESE_LANGUAGE_CODE, DetectedLocale.ChineseChinaLocale },
            { TRADITIONAL_CHINESE_LANGUAGE_CODE, DetectedLocale.ChineseTaiwanLocale },
            { RUSSIAN_LANGUAGE_CODE, DetectedLocale.RussianRussiaLocale },
            { SPANISH_LANGUAGE_CODE, DetectedLocale.SpanishSpainLocale },
        };

        [Inject]
        public LanguageSupporter LanguageSupporter { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public NativePlatformBridge NativePlatformBridge { private get; set; }

        public DetectedLocale GetSanitizedLocale(DetectedLocale sourceLocale)
        {
            DetectedLocale specialCaseLocale;

            // The special case runs before the support check. A detected "fr-FR" on an OS
            // reporting "fr-CA" therefore yields Canadian French even if "fr-FR" is itself
            // supported.
            if(TryGetSpecialCaseLocaleFromOsLanguage(sourceLocale, out specialCaseLocale))
            {
                return specialCaseLocale;
            }

            // A supported locale is returned unchanged with its region intact; only unsupported
            // locales are remapped.
            if (LanguageSupporter.IsLanguageSupported(sourceLocale.GetCultureCode()))
            {
                return sourceLocale;
            }

            ChannelLogger.LogVerbose(Channels.LOC, string.Format("Finding best compatible language for detected locale of {0}.", sourceLocale.GetCultureCode()));
            // Example: an unsupported "de-AT" has Language "de" and maps to German (Germany).
            if (DefaultLanguageLocaleMappings.ContainsKey(sourceLocale.Language))
            {
                ChannelLogger.LogVerbose(Channels.LOC, string.Format("Best compatible language for detected locale {0} is {1}.", sourceLocale.GetCultureCode(), DefaultLanguageLocaleMappings[sourceLocale.Language].GetCultureCode()));
                return DefaultLanguageLocaleMappings[sourceLocale.Language];
            }

            // Reached for any language missing from the table, such as "pt" on a non-Brazilian OS,
            // or "nl".
            ChannelLogger.LogWarning(Channels.LOC, string.Format("Couldn't find default locale mapping for {0} so defaulting to en-us.", sourceLocale.GetCultureCode()));
            return DetectedLocale.EnglishUnitedStatesLocale;
        }

        /// <summary>
        /// Returns true and sets sanitizedLocale only for the two OS-suffix cases. Otherwise it
        /// sets the out value to null and returns false, so callers must check the result before
        /// using it.
        /// </summary>
        private bool TryGetSpecialCaseLocaleFromOsLanguage(DetectedLocale detectedLocale, out DetectedLocale sanitizedLocale)
        {
            string language = detectedLocale.Language.ToLower();
            // Only the ending of the OS language is tested. Any OS value ending in "-BR" or "-br"
            // qualifies, whatever its own language part is.
            string osLanguage = NativePlatformBridge.GetOSLanguage().ToLower();

            // Use portuguese-br if the local language is pt and os language is -BR
            if (language == PORTUGUESE_LANGUAGE_CODE && osLanguage.EndsWith("-br"))
            {
                sanitizedLocale = DetectedLocale.PortugueseBrazilLocale;
                return true;
            }

            // Use french-ca if the local language is fr and os language is -CA
            if(language == FRENCH_LANGUAGE_CODE && osLanguage.EndsWith("-ca"))
            {
                sanitizedLocale = DetectedLocale.FrenchCanadaLocale;
                return true;
            }

            sanitizedLocale = null;
            return false;
        }
    }
}
