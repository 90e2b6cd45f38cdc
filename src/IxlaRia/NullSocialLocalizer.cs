/*
 * Fallback localizer that knows no keys: it echoes every key back and ignores the date format,
 * using the current culture's long date form instead. Localizer uses it until a real localizer is
 * set.
 */
using System;
using UnityEngine;

namespace IxlaRia
{
    /*
        =============================================
        |   NullSocialLocalizer
        =============================================
    */
    public class NullSocialLocalizer : IxlaRia.ISocialLocalizer
    {
        //
        //  Constructors
        //
        public NullSocialLocalizer()
        {
        }

        //
        //  Methods
        //
        public bool HasLocalizationKey(string key)
        {
            return (false);
        }

        public string GetLocalizedString(string key)
        {
            return (key);
        }

        public string GetLocalizedDate(DateTime dateTime, string formatSpecifier)
        {
            return (dateTime.ToLongDateString());
        }
    }
}
