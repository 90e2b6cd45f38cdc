/*
 * Lowercases and trims a country code, then cuts it to at most two characters: " US " and "USA"
 * both become "us", and null throws.
 */
namespace BravoNor.Common
{
    public class CountryCodeSanitizer
    {
        public CountryCodeSanitizer()
        {
        }

        public static string SanitizeCountryCode(string countryCode)
        {
            var sanitized = countryCode.ToLowerInvariant().Trim();
            return sanitized.Length > 2 ? sanitized.Substring(0, 2) : sanitized;
        }
    }
}
