/*
 * Locale provider that returns fixed language, country and culture values given at construction
 * instead of reading them from the device. A shared en-US instance is exposed statically.
 */
using System.Globalization;

namespace BravoNor.Common
{
  public class HardCodedLocaleProvider : LocaleProvider
  {
    private readonly string LanguageCode;
    private readonly string CountryCode;
    private readonly CultureInfo CultureInformation;

    /// <summary>
    /// CultureInformation stays null with this constructor, so GetCultureInfo returns null.
    /// </summary>
    public HardCodedLocaleProvider(string languageCode, string countryCode)
    {
      this.LanguageCode = languageCode;
      this.CountryCode = countryCode;
    }

    public HardCodedLocaleProvider(string languageCode, string countryCode, CultureInfo cultureInfo)
    {
      this.LanguageCode = languageCode;
      this.CountryCode = countryCode;
      this.CultureInformation = cultureInfo;
    }

    private static readonly LocaleProvider EnUsLocaleProvider = new HardCodedLocaleProvider("en", "us", new CultureInfo("en-US", false));

    /// <summary>
    /// Returns the same shared instance on every call.
    /// </summary>
    public static LocaleProvider GetEnUsLocaleProvider() { return EnUsLocaleProvider; }

    /// <summary>
    /// There is nothing to update, since every value is fixed at construction.
    /// </summary>
    public void UpdateLocale()
    {
      return;
    }

    public string GetCountryCode()
    {
      return this.CountryCode;
    }

    public string GetLanguageCode()
    {
      return this.LanguageCode;
    }

    public string GetLocaleCode()
    {
      // Joins language and country with a hyphen and keeps their case, so the shared instance
      // gives "en-us".
      return string.Format("{0}-{1}", this.LanguageCode, this.CountryCode);
    }

    public CultureInfo GetCultureInfo()
    {
      return this.CultureInformation;
    }
  }
}
