using System.Collections.Generic;

namespace BravoNor.Common
{
  public class LanguageSupporter
  {
    private HashSet<string> LanguagesSupported;

    public LanguageSupporter()
    {
    }

    /// <summary>
    /// The set is created only in PostConstruct, so IsLanguageSupported needs injection to have
    /// run.
    /// </summary>
    [PostConstruct]
    public void PostConstruct()
    {
      this.LanguagesSupported = new HashSet<string>()
      {
        "de-de", //German (Germany)
        "en-us", //English (US)
        "es-es", //Spanish (Spain)
        "fr-ca", //French (Canada)
        "fr-fr", //French (France)
        "it-it", //Italian (Italy)
        "ja-jp", //Japanese
        "ko-kr", //Korean
        "pt-br", //Portuguese (Brazil)
        "ru-ru", //Russian
        "zh-cn", //Chinese (China)
        "zh-hk", //Chinese (Hong Kong)
        "zh-mo", //Chinese (Macau)
        "zh-sg", //Chinese (Singapore)
        "zh-tw"  //Chinese (Taiwan)
      };
    }

    /// <summary>
    /// The match ignores case but needs the full language-country code; "en" alone is not found. A
    /// null code throws.
    /// </summary>
    public virtual bool IsLanguageSupported(string languageCode)
    {
      return this.LanguagesSupported.Contains(languageCode.ToLowerInvariant());
    }
  }
}
