/*
 * Lookup and date formatting contract passed into ILocalizer.SetSocialLocalizerInterface.
 */
using System;

namespace IxlaRia
{
    public interface ISocialLocalizer
    {
        bool HasLocalizationKey(string key);
        string GetLocalizedString(string key);
        string GetLocalizedDate(DateTime dateTime, string formatSpecifier);
    }
}
