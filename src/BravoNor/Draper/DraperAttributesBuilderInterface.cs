/*
 * Builds a string-to-string dictionary of the current attributes.
 */
using System.Collections.Generic;

namespace BravoNor.Draper
{
    public interface DraperAttributesBuilderInterface
    {
        Dictionary<string, string> BuildCurrentAttributes();
    }
}
