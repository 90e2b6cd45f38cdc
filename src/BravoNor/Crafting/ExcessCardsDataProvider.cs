/*
 * Returns excess card counts as an integer-to-integer dictionary.
 */
using System.Collections.Generic;

namespace BravoNor.Crafting
{
    public interface ExcessCardsDataProvider
    {
        Dictionary<int, int> GetExcessCardCounts();
    }
}
