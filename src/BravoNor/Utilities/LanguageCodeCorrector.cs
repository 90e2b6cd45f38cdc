namespace BravoNor.Utilities
{
    /// <summary>
    /// Returns the device language code, with Chinese in Singapore or mainland China mapped to
    /// "cn".
    /// </summary>
    public class LanguageCodeCorrector : ILanguageCodeCorrector
    {
        [Inject] public BravoNor.Common.LocaleProvider LocaleProvider { private get; set; }

        public string GetCorrectedLanguageCode()
        {
            // The language code is returned with its original case, while only the comparison
            // against "zh" ignores case.
            var languageCode = LocaleProvider.GetLanguageCode();

            // For Mandarin, we want to find the country code as well to determine which variant to use
            if (languageCode.ToLowerInvariant() == "zh")
            {
                // Any other country, including an unknown one, keeps the original language code,
                // for example "zh" for Taiwan.
                var countryCode = LocaleProvider.GetCountryCode().ToLowerInvariant();

                // Only simplified characters used in Singapore and mainland China
                switch (countryCode)
                {
                    case "cn":
                    case "sg":
                        languageCode = "cn";
                        break;
                    default:
                        // No override needed, language code is already correct
                        break;
                }
            }
            
            return languageCode;
        }
    }
}
