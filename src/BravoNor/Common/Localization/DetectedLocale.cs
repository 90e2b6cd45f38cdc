/*
 * Holds one locale as a language code, a country code and a combined "language-country" string,
 * and offers shared preset instances for a set of common language and country pairs.
 */
namespace BravoNor.Common.Localization
{
  public class DetectedLocale
  {
    public string Language { get; private set; }

    public string Country { get; private set; }

    public string Locale { get; private set; }

    public DetectedLocale(string language, string country)
    {
      this.Language = language;
      this.Country = country;
      // Locale is built only here, so it always matches the values passed in. For example, ("pt",
      // "br") gives "pt-br". The private setters mean only code inside this class can change the
      // three values.
      this.Locale = string.Format("{0}-{1}", language, country);
    }
    public static DetectedLocale EnglishUnitedStatesLocale = new DetectedLocale("en", "us");
    public static DetectedLocale PortugueseBrazilLocale = new DetectedLocale("pt", "br");
    public static DetectedLocale FrenchFranceLocale = new DetectedLocale("fr", "fr");
    public static DetectedLocale FrenchCanadaLocale = new DetectedLocale("fr", "ca");
    public static DetectedLocale JapaneseJapanLocale = new DetectedLocale("ja", "jp");
    public static DetectedLocale ItalianItalyLocale = new DetectedLocale("it", "it");
    public static DetectedLocale KoreanKoreaLocale = new DetectedLocale("ko", "kr");
    public static DetectedLocale GermanGermanyLocale = new DetectedLocale("de", "de");
    public static DetectedLocale ChineseChinaLocale = new DetectedLocale("zh", "cn");
    public static DetectedLocale ChineseTaiwanLocale = new DetectedLocale("zh", "tw");
    public static DetectedLocale RussianRussiaLocale = new DetectedLocale("ru", "ru");
    public static DetectedLocale SpanishSpainLocale = new DetectedLocale("es", "es");

    public override string ToString()
    {
      // Locale is not included here, only its two parts.
      return string.Format("[DetectedLocale: Language={0}, Country={1}]", Language, Country);
    }
  }
}
