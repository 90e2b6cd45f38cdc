/*
 * Reads a dictionary of localized strings from an asset path.
 */
using System.Collections.Generic;

namespace BravoNor.Utilities
{
    public interface LocalizedStringReader
    {
        Dictionary<string, string> ReadStrings( string assetPath );
    }
}
