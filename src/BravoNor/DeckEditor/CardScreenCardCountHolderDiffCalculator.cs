using System;
using System.Collections.Generic;

namespace BravoNor.DeckEditor
{
    public static class CardScreenCardCountHolderDiffCalculator
    {
        /// <summary>
        /// Result per card is second minus first, for example 2 then 5 gives +3. Ids missing on one
        /// side count as 0, and zero changes are left out. Every location except Invalid must exist in
        /// both holders.
        /// </summary>
        public static CardScreenCardCountHolder CalculateDiff(CardScreenCardCountHolder firstHolder, CardScreenCardCountHolder secondHolder)
        {
            CardScreenCardCountHolder diff = new CardScreenCardCountHolder();
            foreach (CardLocation location in Enum.GetValues(typeof(CardLocation)))
            {
                if (location == CardLocation.Invalid)
                {
                    continue;
                }
                Dictionary<int, int> firstCounts = firstHolder.GetCardCounts(location);
                Dictionary<int, int> secondCounts = secondHolder.GetCardCounts(location);
                HashSet<int> cardIds = new HashSet<int>(firstCounts.Keys);
                cardIds.UnionWith(secondCounts.Keys);
                foreach (int cardId in cardIds)
                {
                    int firstCount = firstCounts.ContainsKey(cardId) ? firstCounts[cardId] : 0;
                    int secondCount = secondCounts.ContainsKey(cardId) ? secondCounts[cardId] : 0;
                    int change = secondCount - firstCount;
                    if (change != 0)
                    {
                        diff.AddCard(cardId, location, change);
                    }
                }
            }
            return diff;
        }
    }
}
