/*
 * Adapts the game's localization to the social library's ISocialLocalizer. Key checks and
 * translations go straight to LocalizationMapper, and dates are formatted by StringFormatter with
 * the caller's format specifier. The class keeps no state of its own.
 */
using System;
using IxlaRia;
using BravoNor.Utilities;

namespace BravoNor.Social
{
    public class HeroesSocialLocalizer : ISocialLocalizer
    {

        [Inject]
        public LocalizationMapper LocalizationMapper { get; set; }

        [Inject]
        public StringFormatter StringFormatter { private get; set; }

        public bool HasLocalizationKey(string key)
        {
            return LocalizationMapper.HasKey(key);
        }

        public string GetLocalizedString(string key)
        {
            return LocalizationMapper.TranslateString(key);
        }

        public string GetLocalizedDate(DateTime dateTime, string formatSpecifier)
        {
            return StringFormatter.FormatDate(dateTime, formatSpecifier);
        }
    }
}
