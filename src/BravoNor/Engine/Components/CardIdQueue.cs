/*
 * First-in, first-out queue of card ids backed by a List: AddCardId appends at the end and
 * NextCardId takes from the front, returning -1 once the queue is empty.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Components
{
    public class CardIdQueue : Component, Poolable, DeepCopyable
    {
        public readonly List<int> CardIds = new List<int>();

        public void AddCardId(int cardId)
        {
            CardIds.Add(cardId);
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            CardIds.Clear();
        }

        public void DeepCopyFrom(object source, InstanceManager instances)
        {
            CardIds.Clear();
            var sourceIds = ((CardIdQueue)source).CardIds;
            CardIds.AddRange(sourceIds);
        }

        public int NextCardId()
        {
            if(CardIds.Count == 0)
            {
                return -1;
            }

            int cardId = CardIds[0];
            // Removing index 0 shifts each remaining id down one place, so with ids [7, 3] the
            // call returns 7 and leaves [3].
            CardIds.RemoveAt(0);
            return cardId;
        }
    }
}
