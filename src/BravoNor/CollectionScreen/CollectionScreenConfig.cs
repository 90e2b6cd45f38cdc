/*
 * Card screen settings, extended with the faction the collection screen shows.
 */
using BravoNor.Engine;
using BravoNor.DeckEditor;

namespace BravoNor.CollectionScreen
{
    public class CollectionScreenConfig : CardScreenConfig
    {
        public FactionType Faction;
    }
}
