/*
 * Returns a sanitized DetectedLocale built from a source locale.
 */
namespace BravoNor.Common.Localization
{
    public interface IDetectedLocaleSanitizer
    {
        DetectedLocale GetSanitizedLocale(DetectedLocale sourceLocale);
    }
}
