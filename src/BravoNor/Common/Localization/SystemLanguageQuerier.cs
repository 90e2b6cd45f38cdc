/*
 * Builds a DetectedLocale from the raw language, script and country codes that the native platform
 * bridge reports. It logs the result on the "LOC" channel before returning it.
 */
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor.Common.Localization
{
  public class SystemLanguageQuerier : ILanguageQuerier
  {
    [Inject]
    public ChannelLogger ChannelLogger { protected get; set; }

    [Inject]
    public NativePlatformBridge NativePlatformBridge { protected get; set; }

    public DetectedLocale GetDetectedLocale()
    {
      var scriptCode = this.NativePlatformBridge.GetRawLanguageScriptCode();
      var languageCode = this.NativePlatformBridge.GetRawLanguageCode();
      // A script code is added only when the platform reports one. For example, language "zh" with
      // script "Hant" becomes "zh-Hant", and the Locale string then reads "zh-Hant-" followed by
      // the country.
      if (!string.IsNullOrEmpty(scriptCode))
      {
        languageCode += "-" + scriptCode;
      }

      var country = this.NativePlatformBridge.GetRawCountryCode();
      this.ChannelLogger.LogVerbose("LOC",
        string.Format("Detected locale: language is {0} and country is {1}.", languageCode, country));

      return new DetectedLocale(languageCode, country);
    }
  }
}
