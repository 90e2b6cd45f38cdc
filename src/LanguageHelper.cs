/*
 * Maps a Unity SystemLanguage value to a short language code string through an extension method on
 * the enum. Each listed language has its own case; Unknown and every value without a case yield
 * "en", so the method never returns null or an empty string.
 */
using UnityEngine;

public static class LanguageHelper
{
    // https://docs.unity3d.com/ScriptReference/SystemLanguage.html
    // https://dev.twitter.com/rest/public/search-by-language
    // http://download.oracle.com/otn/java/platform/10/pcm/Java_10_Platform_LocaleCodes_and_Names.xlsx
    // NOTE: These are only thought to map to the locales we have translations for! If we add a locale
    // we need to verify the mapping is correct!
    public static string Get2LetterISOCode(this SystemLanguage lang)
    {
        // This default covers every SystemLanguage value that the switch below does not list.
        string desiredLanguageCode = "en";

        // Called as an extension, SystemLanguage.German.Get2LetterISOCode() returns "de".
        switch (lang)
        {
            case SystemLanguage.Afrikaans:
                desiredLanguageCode = "af";
                break;
            case SystemLanguage.Arabic:
                desiredLanguageCode = "ar";
                break;
            case SystemLanguage.Basque:
                desiredLanguageCode = "eu";
                break;
            case SystemLanguage.Belarusian:
                desiredLanguageCode = "by";
                break;
            case SystemLanguage.Bulgarian:
                desiredLanguageCode = "bg";
                break;
            case SystemLanguage.Catalan:
                desiredLanguageCode = "ca";
                break;
            // Chinese maps to the single code zh with no script or region; LanguageCodeCorrector
            // later uses the country code to tell the variants apart.
            case SystemLanguage.Chinese:
                desiredLanguageCode = "zh";
                break;
            case SystemLanguage.Czech:
                desiredLanguageCode = "cs";
                break;
            case SystemLanguage.Danish:
                desiredLanguageCode = "da";
                break;
            case SystemLanguage.Dutch:
                desiredLanguageCode = "nl";
                break;
            case SystemLanguage.English:
                desiredLanguageCode = "en";
                break;
            case SystemLanguage.Estonian:
                desiredLanguageCode = "et";
                break;
            case SystemLanguage.Faroese:
                desiredLanguageCode = "fo";
                break;
            case SystemLanguage.Finnish:
                desiredLanguageCode = "fi";
                break;
            case SystemLanguage.French:
                desiredLanguageCode = "fr";
                break;
            case SystemLanguage.German:
                desiredLanguageCode = "de";
                break;
            case SystemLanguage.Greek:
                desiredLanguageCode = "el";
                break;
            // Hebrew yields iw, the older ISO 639 code, rather than he, so any data keyed by this
            // result must use iw.
            case SystemLanguage.Hebrew:
                desiredLanguageCode = "iw";
                break;
            case SystemLanguage.Hungarian:
                desiredLanguageCode = "hu";
                break;
            case SystemLanguage.Icelandic:
                desiredLanguageCode = "is";
                break;
            // Indonesian likewise yields the older code in rather than id.
            case SystemLanguage.Indonesian:
                desiredLanguageCode = "in";
                break;
            case SystemLanguage.Italian:
                desiredLanguageCode = "it";
                break;
            case SystemLanguage.Japanese:
                desiredLanguageCode = "ja";
                break;
            case SystemLanguage.Korean:
                desiredLanguageCode = "ko";
                break;
            case SystemLanguage.Latvian:
                desiredLanguageCode = "lv";
                break;
            case SystemLanguage.Lithuanian:
                desiredLanguageCode = "lt";
                break;
            // Norwegian yields the macrolanguage code no, which does not distinguish Bokmål from
            // Nynorsk.
            case SystemLanguage.Norwegian:
                desiredLanguageCode = "no";
                break;
            case SystemLanguage.Polish:
                desiredLanguageCode = "pl";
                break;
            // Portuguese gives pt with no region, so Brazilian and European variants share one
            // code.
            case SystemLanguage.Portuguese:
                desiredLanguageCode = "pt";
                break;
            case SystemLanguage.Romanian:
                desiredLanguageCode = "ro";
                break;
            case SystemLanguage.Russian:
                desiredLanguageCode = "ru";
                break;
            // Serbo-Croatian yields sh, a code later withdrawn from ISO 639-1.
            case SystemLanguage.SerboCroatian:
                desiredLanguageCode = "sh";
                break;
            case SystemLanguage.Slovak:
                desiredLanguageCode = "sk";
                break;
            case SystemLanguage.Slovenian:
                desiredLanguageCode = "sl";
                break;
            case SystemLanguage.Spanish:
                desiredLanguageCode = "es";
                break;
            case SystemLanguage.Swedish:
                desiredLanguageCode = "sv";
                break;
            case SystemLanguage.Thai:
                desiredLanguageCode = "th";
                break;
            case SystemLanguage.Turkish:
                desiredLanguageCode = "tr";
                break;
            case SystemLanguage.Ukrainian:
                desiredLanguageCode = "uk";
                break;
            // Unknown is mapped explicitly to the same en as the default, so a system language
            // that cannot be detected falls back to English.
            case SystemLanguage.Unknown:
                desiredLanguageCode = "en";
                break;
            case SystemLanguage.Vietnamese:
                desiredLanguageCode = "vi";
                break;
        }

        // Every case, and the default, returns exactly two lowercase letters.
        return desiredLanguageCode;
    }
}
