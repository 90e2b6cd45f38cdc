/*
 * Deck response holding an id string and an integer card list, excluded from code coverage.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Dtos
{
    [ExcludeFromCodeCoverage]
    public struct DeckResponseDto
    {
        public string Id;
        public List<int> Cards;
    }
}
