/*
 * Moves the first entry whose Guid matches to index 0 of an ordered card pool, and each entry
 * before it shifts down one place; if no entry matches, the pool is unchanged.
 */
namespace BravoNor.Core.Utilities
{
    using Engine;
    using Engine.Components;

    public class OrderedCardPoolSorter
    {
        public static void MoveToTop(int cardGuid, OrderedCardPool cardPool)
        {
            // Example: guids [7, 3, 9] and MoveToTop(9) find index 2, giving [9, 7, 3]. If guids
            // repeat, only the first match is moved.
            var index = GetCardIndexToMove(cardPool, cardGuid);
            if (index > -1)
            {
                var cardPoolEntry = cardPool.Entries[index];
                cardPool.Entries.RemoveAt(index);
                cardPool.Entries.Insert(0, cardPoolEntry);
            }
        }

        private static int GetCardIndexToMove(OrderedCardPool cardPool, int searchGuid)
        {
            for (int i = 0; i < cardPool.Entries.Count; i++)
            {
                var poolEntry = cardPool.Entries[i];
                if (searchGuid == poolEntry.Guid)
                {
                    return i;
                }
            }

            // -1 means not found, and MoveToTop checks for it with index > -1.
            return -1;
        }
    }
}
