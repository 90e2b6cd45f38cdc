/*
 * Builds legal-document URLs by inserting a region code into a fixed format string for each
 * document. The code is chosen from the locale's country code, with a few countries remapped and
 * all others falling back to the language code. Any document type other than the two listed throws
 * ArgumentOutOfRangeException.
 */
using BravoNor.Common;
using System;

namespace SelviVik.SettingsScreen
{
    public class LegalUrlBuilder
    {
        private const string USERAGREEMENT = "https://terms.example/legalapp/WEBTERMS/US/{0}/PC/";
        private const string IOS_USERAGREEMENT = "https://terms.example/legalapp/WEBTERMS/US/{0}/PC/";
        private const string PRIVACY = "https://terms.example/legalapp/WEBPRIVACY/US/{0}/PC/";

        public enum LegalWebDoc
        {
            UserAgreement,
            Privacy,
        }

        /// <summary>
        /// Dispatches to the matching URL builder. An enum value outside the two cases, such as one
        /// made by casting an integer, falls through to the throw.
        /// </summary>
        public static string GetLegalDocUrl(LegalWebDoc docType, LocaleProvider localeProvider)
        {
            switch (docType)
            {
                case LegalWebDoc.UserAgreement:
                    return GetUserAgreementUrl(localeProvider);
                case LegalWebDoc.Privacy:
                    return GetPrivacyUrl(localeProvider);
            }
            throw new ArgumentOutOfRangeException("docType", docType, null);
        }

        private static string GetUserAgreementUrl(LocaleProvider localeProvider)
        {
            string formattableUrl = USERAGREEMENT;
            return string.Format(formattableUrl, GetCountryLanguageCode(localeProvider));
        }

        private static string GetIosUserAgreementUrl(LocaleProvider localeProvider)
        {
            string formattableUrl = IOS_USERAGREEMENT;
            return string.Format(formattableUrl, GetCountryLanguageCode(localeProvider));
        }

        private static string GetPrivacyUrl(LocaleProvider localeProvider)
        {
            string formattableUrl = PRIVACY;
            return string.Format(formattableUrl, GetCountryLanguageCode(localeProvider));
        }

        /// <summary>
        /// Matches country codes exactly and case-sensitively. "pt" and "br" both map to "br", "cn"
        /// maps to "sc", and "mx" stays "mx". Any other country, including "MX" in upper case,
        /// returns the language code unchanged.
        /// </summary>
        private static string GetCountryLanguageCode(LocaleProvider localeProvider)
        {
            switch (localeProvider.GetCountryCode())
            {
                case "mx":
                    return "mx";
                case "br":
                case "pt":
                    return "br";
                case "cn":
                    return "sc";

                // Default to Language Code
                default:
                    return localeProvider.GetLanguageCode();
            }
        }
    }
}
