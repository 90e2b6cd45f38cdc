/*
 * Returns a corrected language code string and takes no input.
 */
namespace BravoNor.Utilities
{
    public interface ILanguageCodeCorrector
    {
        string GetCorrectedLanguageCode();
    }
}
