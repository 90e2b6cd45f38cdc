/*
 * Localization contract that accepts a pluggable ISocialLocalizer and answers lookups by string
 * key or by LocalizationConfigKey. It also formats numbers and dates and updates the strings under
 * a GameObject.
 */
using UnityEngine;
using System;

namespace IxlaRia
{
    /// <summary>
    /// Provides services for social features localization
    /// </summary>
    public interface ILocalizer
    {
        void SetSocialLocalizerInterface(ISocialLocalizer localizer);
        
        /// <summary>
        /// The string-key overloads carry Obsolete without the error flag, so calling them still
        /// compiles but raises a warning.
        /// </summary>
        [Obsolete("Use HasLocalization(LocalizationConfigKey key) instead.")]
        bool HasLocalization(string key);
        bool HasLocalization(LocalizationConfigKey key);
        
        [Obsolete("Use GetLocalizedString(LocalizationConfigKey key) instead.")]
        string GetLocalizedString(string key);
        string GetLocalizedString(LocalizationConfigKey key);

        string GetLocalizedStringSafe(string key);
        string GetLocalizedStringSafe(LocalizationConfigKey key);

        string GetLocalizedNumber(int value);
        string GetLocalizedDate(DateTime date, string dateTimeFormatParameter);

        void UpdateLocalizedStrings(GameObject rootObject);
    }
}
