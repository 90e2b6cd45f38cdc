/*
 * Collects attribute providers, then returns attributes as a string-to-string dictionary.
 */
using System.Collections.Generic;

namespace BravoNor.Draper
{
    public interface DraperAttributesAggregatorInterface
    {
        void AddProvider(DraperAttributesProviderInterface draperAttributesProvider);
        Dictionary<string, string> GetAttributes();
    }
}
