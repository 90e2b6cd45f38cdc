/*
 * Targets a deck by id, then reads its name, overwrites it with a new name and an integer card
 * list, or deletes it.
 */
using System.Collections.Generic;

namespace BravoNor.DeckEditor
{
    public interface DeckEditorDeckSaver
    {
        void SetDeckId(string id);
        string GetDeckName();
        void SaveOverDeck(string name, IEnumerable<int> cards);
        void DeleteDeck();
    }
}
