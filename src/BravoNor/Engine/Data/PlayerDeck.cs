/*
 * A deck with an id, name, hero id, theme and integer card list, plus a Clone method.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    public class PlayerDeck
    {
        public string Id;
        public string Name;
        public string HeroId;
        public string Theme;
        public List<int> Cards = new List<int>();

        public PlayerDeck Clone()
        {
            // The card list is copied into a new list, so editing the clone's cards leaves the
            // original untouched; the strings are shared, which is harmless because they are
            // immutable.
            List<int> cards = new List<int>();
            cards.AddRange(Cards);

            return new PlayerDeck()
            {
                Id = Id,
                Name = Name,
                HeroId = HeroId,
                Theme = Theme,
                Cards = cards
            };
        }
    }
}
