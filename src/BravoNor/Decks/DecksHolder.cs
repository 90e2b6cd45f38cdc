/*
 * Gets, sets and clears the local player's PlayerDeckCollection, in the same shape as the delta
 * holder.
 */
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;

namespace BravoNor.Decks
{
    public interface DecksHolder
    {
        PlayerDeckCollection GetLocalPlayerDecks();
        void SetLocalDecks(PlayerDeckCollection deckCollection);
        void ClearLocalDecks();
    }
}
