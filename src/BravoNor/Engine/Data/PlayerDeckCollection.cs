/*
 * Holds a player's decks and a batch identifier that FullSerializer skips.
 */
using FullSerializer;
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    public class PlayerDeckCollection
    {
        public List<PlayerDeck> Decks = new List<PlayerDeck>();
        /// <summary>
        /// Excluded from JSON, so this value is neither written nor read.
        /// </summary>
        [fsIgnore]
        public string BatchIdentifier;

        public PlayerDeckCollection Clone()
        {
            // Each deck is cloned into a new list; the clone's BatchIdentifier is left null.
            List<PlayerDeck> decks = new List<PlayerDeck>();

            for (int i = 0; i < Decks.Count; i++)
            {
                decks.Add(Decks[i].Clone());
            }

            return new PlayerDeckCollection()
            {
                Decks = decks
            };
        }
    }
}
