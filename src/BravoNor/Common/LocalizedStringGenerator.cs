/*
 * Emits localized strings through the supplied LocalizedStringWriter.
 */
using BravoNor.Utilities;

namespace BravoNor.Common
{
    public interface LocalizedStringGenerator
    {
        void GenerateStrings(LocalizedStringWriter writer);
    }
}
