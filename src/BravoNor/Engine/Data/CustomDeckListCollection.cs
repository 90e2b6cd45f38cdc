/*
 * Groups lists of custom decks under string keys; the map starts empty rather than null.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Data
{
    [ExcludeFromCodeCoverage]
    public class CustomDeckListCollection
    {
        public Dictionary<string, List<CustomDeckList>> CustomDecks = new Dictionary<string, List<CustomDeckList>>();
    }
}
