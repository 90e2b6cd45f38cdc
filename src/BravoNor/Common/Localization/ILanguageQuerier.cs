/*
 * Single query that returns the detected locale.
 */
namespace BravoNor.Common.Localization
{
	public interface ILanguageQuerier
	{
		DetectedLocale GetDetectedLocale();
	}
}
